using System;

namespace Bentley.ModelingFramework.UI
{
    /// <summary>
    /// The host's event hooks that a property container answers.
    /// </summary>
    public static class MicrostationTools
    {
        /// <summary>
        /// The host's event hook codes.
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
}
