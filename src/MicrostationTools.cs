using System;

namespace Bentley.ModelingFramework.MicrostationTools
{
    /// <summary>
    /// The host's event hook codes that a property container answers.
    /// </summary>
    public enum MicrostationEvents
    {
        NewDesignFileEvent,
    }

    /// <summary>
    /// The arguments of the new design file hook.
    /// </summary>
    public class NewDesignFileEvent : EventArgs
    {
    }
}
