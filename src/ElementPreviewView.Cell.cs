using System;
using Bentley.MstnPlatformNET;

namespace Bentley.ModelingFramework.UI
{
    using System = global::System;

    public partial class ElementPreviewView
    {
        /// <summary>
        /// Points the preview at a cell of a cell library, drawn from m_view; the control keeps the
        /// size it has. A missing library or cell throws the host's exception.
        /// </summary>
        protected void SetupPreview(string cellFile, string cellName)
        {
            IntPtr elementDescr = CellLibrary.FindCell(cellFile, cellName);
            m_elementPreview.SetElmDscr(elementDescr, m_view);
        }
    }
}
