// Stand-in for the CAD host's elements: the managed Element, and the native element descriptor
// and edit element handle as unmanaged structs. Plain: an element is known by its name, which a
// descriptor holds as a native string.
using System;
using System.Runtime.InteropServices;

namespace Bentley.DgnPlatformNET.Elements
{
    public class Element : IDisposable
    {
        public Element(string name)
        {
            Name = name;
        }

        public string Name { get; private set; }

        public bool IsDisposed { get; private set; }

        public void Dispose()
        {
            IsDisposed = true;
        }
    }
}

namespace Bentley.DgnPlatform
{
    /// <summary>
    /// A native element descriptor; the host owns its memory, which this stand-in never frees.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public unsafe struct MSElementDescr
    {
        /// <summary>
        /// The element's name, a native UTF-16 string.
        /// </summary>
        public IntPtr Name;

        public static MSElementDescr* Create(string name)
        {
            MSElementDescr* elementDescr = (MSElementDescr*)Marshal.AllocHGlobal(sizeof(MSElementDescr));
            elementDescr->Name = Marshal.StringToHGlobalUni(name);
            return elementDescr;
        }
    }

    /// <summary>
    /// A native handle to an element being edited.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public unsafe struct EditElementHandle
    {
        private MSElementDescr* m_elementDescr;

        public EditElementHandle(MSElementDescr* elementDescr)
        {
            m_elementDescr = elementDescr;
        }

        public MSElementDescr* getElementDescrCP()
        {
            return m_elementDescr;
        }
    }
}
