using System;
using Bentley.MstnPlatformNET;
using Bentley.MstnPlatformNET.WinForms.Controls;
using Bentley.DgnPlatformNET.Elements;
using System.Runtime.ExceptionServices;

namespace Bentley.ModelingFramework.UI
    {
    using System = global::System;

    public class CellDiagramPreviewControl : ElementPreview
        {
        private Element m_elementToDisplay;

        #region Private Members

        //************************************************************************
        private void DisposeInternal()
            {
            // The control owns the element it displays and disposes it once, so later calls do not
            // act on a released element.
            if (null != m_elementToDisplay)
                {
                m_elementToDisplay.Dispose();
                m_elementToDisplay = null;
                }
            }

        #endregion

        #region Protected Members

        //************************************************************************
        [HandleProcessCorruptedStateExceptions]
        protected override void Dispose(bool shouldDispose)
            {
            if (shouldDispose)
                {
                try
                    {
                    DisposeInternal();
                    }
                finally
                    {
                    base.Dispose(true);
                    }
                }
            else
                {
                base.Dispose(false);
                }
            }

        //************************************************************************
        protected override void OnPaint(System.Windows.Forms.PaintEventArgs e)
            {
            // The base paint runs first, so the element is drawn over the background rather than
            // being erased by it.
            base.OnPaint(e);

            DrawElement();
            }

        //************************************************************************
        /// <summary>
        /// On certain conditions, parent will not be set. For example if 
        ///   the parent is SUB_VIEW then this control will be set before
        ///   the parent is set. Handle this event to properly link to parent.
        /// </summary>
        protected override void OnParentChanged(EventArgs e)
            {
            base.OnParentChanged(e);
            }

        //************************************************************************
        /// <summary>
        /// If the client-area size changed, we need to rebuild the bitmap
        /// </summary>
        protected override void OnClientSizeChanged(EventArgs e)
            {
            base.OnClientSizeChanged(e);

            // Update runs any pending paint on the parent straight away, so the resized area is
            // redrawn without waiting for the message queue.
            if (null != Parent) // Force the client window to redraw
                Parent.Update();
            }

        //************************************************************************
        /// <summary>
        /// Handle messages from the window handle that are specific to this control.
        /// </summary>
        protected override void WndProc(ref System.Windows.Forms.Message m)
            {
            // The base handles the message first, then the element is drawn over whatever that
            // handler painted. The values are the Win32 message numbers named beside them.
            base.WndProc(ref m);

            if (m.Msg == 15 /*WM_PAINT*/ 
                || m.Msg == 641 /*WM_IME_SETCONTEXT*/
                || m.Msg == 71 /*WM_WINDOWPOSCHANGED*/)
                {
                DrawElement();
                }
            }

        //************************************************************************
        protected override void OnResize(EventArgs e)
            {
            base.OnResize(e);
            DrawElement();
            }

        //************************************************************************
        /// <summary>
        /// Has the host draw the element on display; nothing while there is none.
        /// </summary>
        private void DrawElement()
            {
            if (null != m_elementToDisplay)
                Render(m_elementToDisplay);
            }

        #endregion

        #region Public Members
        //************************************************************************
        public CellDiagramPreviewControl()
            {
            // If the body throws, the base control is disposed, so a half-built control keeps no
            // window resources.
            bool shouldDisposeOnThrow = true;
            try
                {
                m_elementToDisplay = null;
                shouldDisposeOnThrow = false;
                }
            finally
                {
                if (shouldDisposeOnThrow)
                    base.Dispose(true);
                }            
            }

        //************************************************************************
        public void SetElement(Element element)
        {
        if (null != m_elementToDisplay && element != m_elementToDisplay)
        {
        m_elementToDisplay.Dispose();
        m_elementToDisplay = null;
        }

        m_elementToDisplay = element;

        DrawElement();
        
        }

      #endregion

        } // end class

	} // end namespace
