// Stand-in for the CAD host's element preview renderer. Plain: it paints what it was handed, the
// element's name and the view code, as text.
using System;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Bentley.DgnPlatform;
using Bentley.DgnPlatformNET.Elements;

namespace Bentley.MstnPlatformNET.WinForms.Controls
{
    public class ElementPreview : UserControl
    {
        private string m_drawnText = "";

        /// <summary>
        /// What the preview drew last: the element's name, then the view code where one was given.
        /// </summary>
        public string DrawnText
        {
            get { return m_drawnText; }
        }

        /// <summary>
        /// Draws the element from the default view.
        /// </summary>
        protected void Render(Element element)
        {
            Draw(element.Name);
        }

        /// <summary>
        /// Draws the element behind a native descriptor from the given view.
        /// </summary>
        protected unsafe void Render(IntPtr elementDescr, int view)
        {
            MSElementDescr* descr = (MSElementDescr*)elementDescr.ToPointer();
            Draw(Marshal.PtrToStringUni(descr->Name) + " (view " + view + ")");
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            e.Graphics.DrawString(m_drawnText, Font, Brushes.Black, 2, 2);
        }

        private void Draw(string text)
        {
            m_drawnText = text;
            if (IsHandleCreated)
            {
                using (Graphics graphics = CreateGraphics())
                {
                    graphics.Clear(BackColor);
                    graphics.DrawString(m_drawnText, Font, Brushes.Black, 2, 2);
                }
            }
        }
    }
}
