/*
 * Panel view that previews a single element in an ElementPreviewControl. Each constructor builds
 * the control with a white background, docked to the top. The element is then loaded either from a
 * cell in a cell library or from a native edit element handle, and UpdatePreview reloads it later
 * and forces a repaint. Load failures are passed to the application's thread-exception handler and
 * shown in the title instead of being thrown. View holds the view index used when loading, and
 * ViewByName maps it to and from a name.
 */
using System;
using Bentley.ModelingFramework.Resources;
using Bentley.ECObjects.UI;
using Bentley.ECObjects.Schema;
using Bentley.ECObjects.Instance;
using Bentley.ECObjects.XML;
using Bentley.ECPlatformNET;
using Bentley.MicroStationECObjects;
using Actions = Bentley.MstnPlatformNET.Actions;
using Bentley.MstnPlatformNET.WinForms;
using Bentley.ModelingFramework.Interfaces;
using Bentley.ModelingFramework.System;
using Bentley.ModelingFramework.MicroStationTools;
using System.Drawing;
using System.Windows.Forms;
using Bentley.MstnPlatformNET;
using Bentley.DgnPlatformNET.Elements;
using Bentley.ECPointerNET;
using Bentley.DgnPlatformNET;
using Bentley.GeometryNET;
using Bentley.ECInterop;
using Bentley.MstnPlatformNET.InteropServices;
using Bentley.DgnPlatformNET.DgnEC;
using Bentley.EC.Persistence.Query;
using Bentley.ECClient;


namespace Bentley.ModelingFramework.UI
    {
    using System = global::System;

    public partial class ElementPreviewView : AbstractGroupPanelView
        {

        private int m_priority;
        private ElementPreviewControl m_elementPreview;
        /// <summary>
        /// Passed to SetElmDscr on every load, so a change takes effect on the next SetupPreview;
        /// it defaults to 0, which ViewByName reports as TOP.
        /// </summary>
        private int m_view;

      protected void SetupPreview(IntPtr editElemHandle)
			{
        try
          {
          
          // Set Preview Size and Default Style
          System.Drawing.Size previewSize = new Size (320,300);
          m_elementPreview.Size = previewSize;
          // Get Element Descr from handle
          unsafe
            {
            // The handle must point to a live native EditElementHandle for this call; IntPtr.Zero
            // yields a null pointer, so loading is skipped but the control is still installed.
            DgnPlatform.EditElementHandle* editElement = (DgnPlatform.EditElementHandle*)editElemHandle.ToPointer();
            if (editElement != null)
              {
              DgnPlatform.MSElementDescr* elementDescr = editElement->getElementDescrCP();
              IntPtr elementDescrPtr = new IntPtr(elementDescr);
              m_elementPreview.SetElmDscr(elementDescrPtr, m_view);
              }
            }
          // Assigned after the element is loaded, so a failure on first setup leaves the view's
          // empty control in place.
          InnerControl = m_elementPreview;
          this.Title = CentralLocalized.ELEMENT_PREVIEW;
          }
        catch (Exception e)
          {
          // Routes the exception to the WinForms thread-exception handler rather than rethrowing,
          // so construction and UpdatePreview still return normally.
          System.Windows.Forms.Application.OnThreadException (e);
          this.Title = "!!! Error getting preview !!!";
          }
        }

        public ElementPreviewView(string cellFile, string cellName) : base(null, "Element Preview")
        {
        // Initialize Preview
        m_elementPreview = new ElementPreviewControl();
        m_elementPreview.Top = 0;
        m_elementPreview.BackColor = System.Drawing.Color.White;
        // Set Preview Size and Default Style
        System.Drawing.Size previewSize = new Size (200,300);
        m_elementPreview.Size = previewSize;
        m_elementPreview.Dock = DockStyle.Top;
        try
          {
          // Get Element From MS Cell Library
          SetupPreview(cellFile,cellName);
          // Reached only if the cell loads; on failure the control is not installed and the title
          // shows the error text.
          InnerControl = m_elementPreview;
          this.Title = CentralLocalized.ELEMENT_PREVIEW;
          }
        catch (Exception e)
          {
          System.Windows.Forms.Application.OnThreadException (e);
          this.Title = "!!! Error getting preview !!!";
          }
        }

        public ElementPreviewView(IntPtr editElemHandle) : base(null, CentralLocalized.ELEMENT_PREVIEW)
        {
        
        // Initialize Preview
        m_elementPreview = new ElementPreviewControl();
        m_elementPreview.Top = 0;
        m_elementPreview.BackColor = System.Drawing.Color.White;
        // Set Preview Size and Default Style
        System.Drawing.Size previewSize = new Size (320,300);
        m_elementPreview.Size = previewSize;
        m_elementPreview.Dock = DockStyle.Top;
        
        // SetupPreview catches its own exceptions, so this constructor needs no try block.
        SetupPreview(editElemHandle);
        }


        public ElementPreviewView() : base(null, CentralLocalized.ELEMENT_PREVIEW)
        {
        // Initialize Preview
        m_elementPreview = new ElementPreviewControl();
        m_elementPreview.Top = 0;
        m_elementPreview.BackColor = System.Drawing.Color.White;
        // Set Preview Size and Default Style
        System.Drawing.Size previewSize = new Size (320,300);
        m_elementPreview.Size = previewSize;
        m_elementPreview.Dock = DockStyle.Top;
        try
          {
          InnerControl = m_elementPreview;
          this.Title = "Element Preview";
          }
        catch (Exception e)
          {
          System.Windows.Forms.Application.OnThreadException (e);
          this.Title = "!!! Error getting preview !!!";
          }
        }

        public void UpdatePreview (IntPtr editElemHandle)
          {
          SetupPreview ( editElemHandle);
          // Repaints at once after the new element is handed over, rather than waiting for the
          // control's next redraw.
          m_elementPreview.ForcePaint();   
          }

        public void UpdatePreview(string cellFile, string cellName) 
          {
          SetupPreview(cellFile,cellName);
          m_elementPreview.ForcePaint();
          } 
 		
		  public virtual int View
		    {
      get { return m_view; }
      set { m_view = value; }
      } 

		public virtual String ViewByName
      {
      get 
        {
        string viewName = "";
        // Indexes 4 and 5, and any other unlisted value, have no name and give an empty string.
        switch (m_view) 
          {
          case 0:  viewName = "TOP"; break;
          case 1:  viewName = "ISOMETRIC"; break;
          case 2:  viewName = "FRONT"; break;
          case 3:  viewName = "RIGHT"; break;
          case 6:  viewName = "BACK"; break;
          case 7:  viewName = "LEFT"; break;
          }
        return viewName;
        }
      set
        {

        // Comparison is exact and case-sensitive, and an unknown name leaves m_view unchanged.
        // Example: "FRONT" sets 2, while "front" keeps the old value.
        if (value == "TOP") m_view = 0;
        else if (value == "ISOMETRIC") m_view = 1;
        else if (value == "FRONT") m_view = 2;
        else if (value == "RIGHT") m_view = 3;
        else if (value == "BACK") m_view = 6;
        else if (value == "LEFT") m_view = 7;
        } 
      }
      
		} // end class

	} // end namespace
