// Stand-in for the CAD host's WinForms adapter and event hooks. Plain: attaching a form to the
// host records the add-in that it belongs to; detaching forgets it.
using System.Windows.Forms;
using Bentley.MstnPlatformNET;

namespace Bentley.MstnPlatformNET.WinForms
{
    /// <summary>
    /// A form that the host can hold among its own windows.
    /// </summary>
    public class Adapter : Form
    {
        private AddIn m_addIn;

        public bool IsAttached { get; private set; }

        public AddIn AttachedAddIn
        {
            get { return m_addIn; }
        }

        public void AttachToHost(AddIn addIn)
        {
            m_addIn = addIn;
            IsAttached = true;
        }

        public void DetachFromMicroStation()
        {
            m_addIn = null;
            IsAttached = false;
        }
    }
}

namespace Bentley.ECSystem.Extensibility
{
    /// <summary>
    /// Answers the host's event hooks of the application types it names.
    /// </summary>
    public interface IEventHookHandler
    {
        string[] ApplicationTypes { get; }

        bool EventCallback(string application, int hookCode, object args, ref int returnCode);
    }
}
