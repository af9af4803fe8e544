// Stand-in for the CAD host's tool framework: the primitive tool base as the host runs one, the
// button event, the status bar's message center and the add-in handle. Plain: the host keeps one
// active tool, and its part (a test, the example) delivers the reset click that a user would.
using System;
using System.Runtime.CompilerServices;

[assembly: InternalsVisibleTo("Bentley.ModelingFramework.UI")]

namespace Bentley.DgnPlatformNET
{
    /// <summary>
    /// A click in a view, as the host hands it to the active tool.
    /// </summary>
    public class DgnButtonEvent
    {
    }

    /// <summary>
    /// Base of an interactive tool. Installing a tool makes it the active one and cleans up the
    /// tool it replaces; a reset click goes to the active tool.
    /// </summary>
    public class DgnPrimitiveTool : IDisposable
    {
        private static DgnPrimitiveTool s_activeTool;

        private bool m_dynamicsStarted;

        public DgnPrimitiveTool(int toolId, int toolPrompt)
        {
        }

        /// <summary>
        /// The tool that receives the host's clicks, or null when none is installed.
        /// </summary>
        public static DgnPrimitiveTool ActiveTool
        {
            get { return s_activeTool; }
        }

        /// <summary>
        /// True between BeginDynamics and EndDynamics.
        /// </summary>
        public bool DynamicsStarted
        {
            get { return m_dynamicsStarted; }
        }

        /// <summary>
        /// The host's part: hands a reset click to the active tool; false when no tool is active.
        /// </summary>
        public static bool SendResetButton(DgnButtonEvent ev)
        {
            DgnPrimitiveTool tool = s_activeTool;
            if (null == tool)
            {
                return false;
            }
            return tool.OnResetButton(ev);
        }

        protected internal virtual bool OnInstall()
        {
            return true;
        }

        protected internal virtual bool OnResetButton(DgnButtonEvent ev)
        {
            return false;
        }

        protected internal virtual void OnCleanup()
        {
        }

        /// <summary>
        /// OnInstall may refuse the tool; otherwise it becomes the active tool and the tool it
        /// replaces gets OnCleanup.
        /// </summary>
        protected void InstallTool()
        {
            if (!OnInstall())
            {
                return;
            }

            DgnPrimitiveTool previous = s_activeTool;
            s_activeTool = this;
            if (null != previous && previous != this)
            {
                previous.OnCleanup();
            }
        }

        /// <summary>
        /// Leaves the active tool: it is no longer active and gets OnCleanup.
        /// </summary>
        protected void ExitTool()
        {
            DgnPrimitiveTool tool = s_activeTool;
            s_activeTool = null;
            if (null != tool)
            {
                tool.OnCleanup();
            }
        }

        protected void BeginDynamics()
        {
            m_dynamicsStarted = true;
        }

        protected void EndDynamics()
        {
            m_dynamicsStarted = false;
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// A disposed tool stops being the active one.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (s_activeTool == this)
            {
                s_activeTool = null;
            }
        }
    }
}

namespace Bentley.MstnPlatformNET
{
    /// <summary>
    /// The add-in that the host loaded and that owns the tools and windows.
    /// </summary>
    public class AddIn
    {
    }

    /// <summary>
    /// The host's status bar: the command name and the prompt shown last.
    /// </summary>
    public class MessageCenter
    {
        private static readonly MessageCenter s_instance = new MessageCenter();

        public static MessageCenter Instance
        {
            get { return s_instance; }
        }

        public string StatusCommand { get; set; }

        public string StatusPrompt { get; set; }
    }
}
