/*
 * Designer-built user control that holds a tool strip with three image-only buttons, for saving an
 * instance, loading an instance and applying changes. The strip and buttons are public fields so a
 * wrapping view can expose them and attach click handlers; the control itself wires up no
 * behavior. Button images come from this type's resources and their text comes from localized
 * strings.
 */
using Bentley.ModelingFramework.Resources;

using Bentley.MstnPlatformNET.WinForms;
using Bentley.ModelingFramework.Interfaces;
using Bentley.ModelingFramework.System;
using Bentley.ModelingFramework.MicroStationTools;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Bentley.MstnPlatformNET;
using Bentley.DgnPlatformNET.Elements;
using Bentley.ECObjects.Instance;
using Bentley.ECObjects.Schema;
using Bentley.ECPointerNET;
using Bentley.DgnPlatformNET;
using Bentley.ECObjects.XML;
using Bentley.GeometryNET;
using Bentley.ECInterop;
using Bentley.DgnPlatformNET.DgnEC;
using Bentley.ECObjects.UI;
using Bentley.ECPlatformNET;
using Bentley.MicroStationECObjects;
using Bentley.EC.Persistence.Query;
using Bentley.ECClient;

namespace Bentley.ModelingFramework.UI
  {
  using System = global::System;

  /// <summary>
  /// Toolbar holding the save instance, load instance and apply buttons.
  /// </summary>
  public class PlacementToolbar : System.Windows.Forms.UserControl
    {

    #region Data Members

    /// <summary>
    /// Created in InitializeComponent; a host can take the strip itself as the control it displays.
    /// </summary>
    public System.Windows.Forms.ToolStrip toolStrip;
    public System.Windows.Forms.ToolStripButton saveInstanceBtn;
    public System.Windows.Forms.ToolStripButton loadInstanceBtn;
    public System.Windows.Forms.ToolStripButton applyBtn;
    /// <summary>
    /// Designer container for components, disposed with the control when not null.
    /// </summary>
    private System.ComponentModel.Container components = null;

    #endregion

    #region Constructor, Destructor

    //========================================================================================
    // Method......:  PlacementToolbar
    // Description.:  Constructor
    //========================================================================================

    public PlacementToolbar()
    {
        //
        // Required for Windows Form Designer support
        //
        InitializeComponent();

        }

    //========================================================================================
    // Method......:  Dispose
    // Description.:  Clean up any resources being used.
    //========================================================================================

    protected override void Dispose(bool disposing)
      {

      // True when called through Dispose(); false from a finalizer, where other managed objects
      // must not be touched.
      if (disposing)
        {
        if (components != null)
          components.Dispose();
        }

      // Runs in both cases so the UserControl and its child controls release their resources.
      base.Dispose(disposing);
      }
    #endregion

    #region Windows Form Designer generated code
    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
        System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PlacementToolbar));
        this.toolStrip = new System.Windows.Forms.ToolStrip();
        saveInstanceBtn = new System.Windows.Forms.ToolStripButton();
        loadInstanceBtn = new System.Windows.Forms.ToolStripButton();
        applyBtn = new System.Windows.Forms.ToolStripButton();
        this.toolStrip.SuspendLayout();
        this.SuspendLayout();
        // 
        // toolStrip
        // 
        this.toolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.saveInstanceBtn,
            this.loadInstanceBtn,
            this.applyBtn});
        this.toolStrip.Location = new System.Drawing.Point(0, 0);
        this.toolStrip.Name = "toolStrip";
        this.toolStrip.Size = new System.Drawing.Size(283, 25);
        this.toolStrip.TabIndex = 0;
        this.toolStrip.Text = "toolStrip";
        // 
        // saveInstanceBtn
        // 
        saveInstanceBtn.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
        saveInstanceBtn.Image = ((System.Drawing.Image)(resources.GetObject("saveInstanceBtn.Image")));
        saveInstanceBtn.ImageTransparentColor = System.Drawing.Color.Magenta;
        saveInstanceBtn.Name = "saveInstanceBtn";
        saveInstanceBtn.Size = new System.Drawing.Size(23, 22);
        saveInstanceBtn.Text = CentralLocalized.SAVE_INSTANCE;
        // 
        // loadInstanceBtn
        // 
        loadInstanceBtn.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
        loadInstanceBtn.Image = ((System.Drawing.Image)(resources.GetObject("loadInstanceBtn.Image")));
        loadInstanceBtn.ImageTransparentColor = System.Drawing.Color.Magenta;
        loadInstanceBtn.Name = "loadInstanceBtn";
        loadInstanceBtn.Size = new System.Drawing.Size(23, 22);
        loadInstanceBtn.Text = CentralLocalized.LOAD_INSTANCE;
        // 
        // applyBtn
        // 
        applyBtn.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
        applyBtn.Image = ((System.Drawing.Image)(resources.GetObject("apply.Image")));
        applyBtn.ImageTransparentColor = System.Drawing.Color.Magenta;
        applyBtn.Name = "applyBtn";
        applyBtn.Size = new System.Drawing.Size(23, 22);
        applyBtn.Text = CentralLocalized.APPLY;
        // 
        // PlacementToolbar
        // 
        this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.Controls.Add(this.toolStrip);
        this.Name = "PlacementToolbar";
        this.Size = new System.Drawing.Size(283, 31);
        this.toolStrip.ResumeLayout(false);
        this.toolStrip.PerformLayout();
        this.ResumeLayout(false);
        this.PerformLayout();
    }
    #endregion

    }
  }
