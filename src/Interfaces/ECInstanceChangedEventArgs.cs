using System;
using Bentley.ECObjects.Instance;

namespace Bentley.ModelingFramework.Interfaces
{
    /// <summary>
    /// Tells that an instance has changed, and carries that instance.
    /// </summary>
    public class ECInstanceChangedEventArgs : EventArgs
    {
        private readonly IECInstance m_instance;

        public ECInstanceChangedEventArgs(IECInstance instance)
        {
            m_instance = instance;
        }

        public IECInstance Instance
        {
            get { return m_instance; }
        }
    }
}
