/*
 * Panel view that shows one EC instance in a property pane. The instance is wrapped in an instance
 * list inside a list set, which is what the pane takes. SetInstance later empties and refills
 * those same two objects and passes them back to the pane. On resize the pane is kept 12 pixels
 * smaller than its parent each way, with a static flag blocking reentry.
 */
using System;
using Bentley.ModelingFramework.Interfaces;
using Bentley.ModelingFramework.Resources;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Bentley.MstnPlatformNET;
using Bentley.ECObjects.Schema;
using Bentley.ECObjects.Instance;
using Bentley.ECPointerNET;
using Bentley.DgnPlatformNET;
using Bentley.ECObjects.XML;
using Bentley.GeometryNET;
using Bentley.ECInterop;
using Bentley.DgnPlatformNET.DgnEC;
using Bentley.ECObjects.UI;
using Bentley.Properties;
using StdEC = Bentley.EC.Persistence;

namespace Bentley.ModelingFramework.UI
    {
    using System = global::System;

    public class ECPropertyView : AbstractGroupPanelView
    {
		
		private Bentley.ECObjects.UI.ECPropertyPane _propertyPane;

		// Temporary instance list and list set to handle ec structs internally within uia property grid
       	private Bentley.ECObjects.Instance.ECInstanceList instanceList;
       	private Bentley.ECObjects.Instance.ECInstanceListSet listSet;


        /// <summary>
        /// Setting propertyPane.Size raises Resize again, which would call back into this handler;
        /// the flag makes that nested call return at once. Example: a 332 by 612 parent gives a 320
        /// by 600 pane.
        /// </summary>
        public void OnResize (object obj, EventArgs args) 
          {
          if (inResize == true)
              return;

          inResize = true;

          Bentley.ECObjects.UI.ECPropertyPane propertyPane = obj as Bentley.ECObjects.UI.ECPropertyPane;
          if (null != propertyPane) 
                {
                if ( null != propertyPane.Parent) 
                  {
                  System.Drawing.Size parentSize = propertyPane.Parent.Size;
                  propertyPane.Size = new Size( parentSize.Width-12,  parentSize.Height-12);
                  }
                }
          inResize = false;
          }
          
        public ECPropertyView(Bentley.ECObjects.Instance.IECInstance instance) : base(null, "ECProperty")
        {
				instanceList = new Bentley.ECObjects.Instance.ECInstanceList();
				instanceList.Add(instance);
				instanceList.Has2DData = false;

				listSet = new Bentley.ECObjects.Instance.ECInstanceListSet();
        
				listSet.Add(instanceList);

				// Filters and menu providers come from the shared PropertyManager instance, so
				// every view uses the same ones.
				_propertyPane = new Bentley.ECObjects.UI.ECPropertyPane(listSet, PropertyManager.Instance.PropertyFilters, PropertyManager.Instance.MenuProviders, "ECPropertyView", true, true, true, null, 200);
				
				_propertyPane.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
        _propertyPane.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        _propertyPane.Margin = new System.Windows.Forms.Padding(4);
				_propertyPane.Size = new System.Drawing.Size(320, 600);
				_propertyPane.Name = "ECPropertyDailog";
				_propertyPane.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right;
				_propertyPane.Dock = DockStyle.Top;
				_propertyPane.Enabled = true;
				// The pane's own Resize drives the refit, so it is fitted to its parent whenever
				// its size changes.
				_propertyPane.Resize += new EventHandler(OnResize);
        
			InnerControl = _propertyPane;
      Title = CentralLocalized.PROPERTIES_TITLE;
			}

      #region Flickering line at top of ECPropertyPane.
      /// <summary>
      /// Static, so the guard is shared by all views: while one view is resizing, every other view
      /// ignores its resizes.
      /// </summary>
      public static bool inResize = false;
      #endregion

		public void SetInstance (Bentley.ECObjects.Instance.IECInstance instance)
				{
				// Both containers are cleared before refilling, so the pane holds only the newest
				// instance rather than a growing list.
				instanceList.Clear();
		        listSet.Clear();

				instanceList.Add(instance);
				
				listSet.Add(instanceList);

				_propertyPane.SetInstanceListSet(this.listSet);
                _propertyPane.Refresh();

               

				// After the new list set is given, properties and every property grid are
				// refreshed so the pane shows the new instance's values.
				_propertyPane.RefreshProperties();
				_propertyPane.RefreshAllPropertyGrids();
				}

        /// <summary>
        /// Refreshes the properties that are displayed in the property pane.
        /// </summary>
        public void RefreshProperties ()
            {
                if (null != _propertyPane)
                    _propertyPane.RefreshProperties ();
            }
    }
    }
