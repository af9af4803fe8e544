using System;
using Bentley.MstnPlatformNET.WinForms.Controls;

namespace Bentley.ModelingFramework.UI
{
    using System = global::System;

    /// <summary>
    /// Preview of the element behind a native element descriptor, drawn by the host from a view.
    /// </summary>
    public class ElementPreviewControl : ElementPreview
    {
        private IntPtr m_elementDescr;
        private int m_view;

        /// <summary>
        /// Keeps the descriptor and the view code, and has the host draw that element from that
        /// view.
        /// </summary>
        public void SetElmDscr(IntPtr elementDescr, int view)
        {
            m_elementDescr = elementDescr;
            m_view = view;
            Render(m_elementDescr, m_view);
        }

        /// <summary>
        /// Repaints the control at once.
        /// </summary>
        public void ForcePaint()
        {
            Refresh();
        }
    }
}
