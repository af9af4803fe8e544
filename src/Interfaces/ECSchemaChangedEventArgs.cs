using System;

namespace Bentley.ModelingFramework.Interfaces
{
    /// <summary>
    /// Tells that the schema of a panel's instance has changed.
    /// </summary>
    public class ECSchemaChangedEventArgs : EventArgs
    {
    }
}
