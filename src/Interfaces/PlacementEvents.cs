using System;

namespace Bentley.ModelingFramework.Interfaces
{
    /// <summary>
    /// Handles the start or the end of a placement.
    /// </summary>
    public delegate void PlacementEventDelegate(Object sender, PlacementEventArgs e);

    /// <summary>
    /// Arguments of a placement event; the tools raise theirs with null.
    /// </summary>
    public class PlacementEventArgs : EventArgs
    {
    }
}
