/*
 * Panel view that hosts a PlacementToolbar's tool strip and republishes its save, load and apply
 * buttons so owners can attach handlers; any change to the shown EC instance enables the apply
 * button.
 */
using Bentley.ModelingFramework.Interfaces;
using EC = Bentley.ECObjects;
using Bentley.ECObjects.Schema;
using System.Windows.Forms;
using Bentley.ModelingFramework.Resources;


namespace Bentley.ModelingFramework.UI
{
    public class BaseToolbarView : AbstractGroupPanelView
    {
        
        private PlacementToolbar bar;
        
        public ToolStripButton saveInstanceBtn;
        public ToolStripButton loadInstanceBtn;
        public ToolStripButton applyBtn;

        public BaseToolbarView(string panelText) : base(null, panelText)
        {
            bar = new PlacementToolbar();
            
            saveInstanceBtn = bar.saveInstanceBtn;
            loadInstanceBtn = bar.loadInstanceBtn;
           
            applyBtn = bar.applyBtn;
                
            InnerControl = bar.toolStrip;
        }

		public override void OnECInstanceChanged(object sender, ECInstanceChangedEventArgs e)
			{
			// Nothing in this class disables the button again.
			applyBtn.Enabled = true;
			}

        }
    }
