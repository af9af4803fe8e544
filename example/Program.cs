// Plays the host's part once: places a beam with the library's placement tool, shows its
// property panel until it is closed, which ends the tool as a reset click does.
// Arguments: [cell library file] [cell name] [seconds until the panel closes itself, 0: never]
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using Bentley.DgnPlatformNET;
using Bentley.ECObjects.Instance;
using Bentley.ECObjects.Schema;
using Bentley.ModelingFramework.Interfaces;
using Bentley.ModelingFramework.UI;
using Bentley.MstnPlatformNET;

namespace Bentley.ModelingFramework.Example
{
    /// <summary>
    /// The beam being placed, over the EC object library's instance.
    /// </summary>
    public class BeamInstance : IDgnECInstance
    {
        private readonly ECInstance m_instance = new ECInstance(new ECClass("Beam", new ECSchema("Structural")));

        public BeamInstance()
        {
            m_instance.SetValue("Width", 200.0);
            m_instance.SetValue("Depth", 400.0);
            m_instance.SetValue("Material", "S355");
        }

        public IECInstance EcInstance { get { return m_instance; } }

        public string ClassName { get { return m_instance.ClassDefinition.Name; } }

        public IECSchema Schema { get { return m_instance.ClassDefinition.Schema; } }
    }

    /// <summary>
    /// The beam's panel: toolbar, properties and the cell's preview, in that order.
    /// </summary>
    public class BeamPropertyContainer : AbstractPropertyContainer
    {
        // CreatePropertyViews runs in the base constructor, so the cell comes from here.
        public static string s_cellFile;
        public static string s_cellName;

        public BeamPropertyContainer(IDgnECInstance beam, AddIn addIn)
            : base(beam, addIn, "Place Beam", null, new DefaultPropertyContainerSerialization())
        {
        }

        public override void CreatePropertyViews(IList<IPropertyView> propertyViews)
        {
            propertyViews.Add(new ECPropertyView(DgnECObject.EcInstance) { Priority = 1 });
            propertyViews.Add(new BaseToolbarView("Beam"));
            propertyViews.Add(new ElementPreviewView(s_cellFile, s_cellName) { Priority = 2 });
        }
    }

    public class PlaceBeamTool : AbstractPlacementTool
    {
        protected override IPropertyContainer DefinePropertyViews()
        {
            return new BeamPropertyContainer(DgnECObject, MicroStationApp);
        }

        public override void Rebuild()
        {
        }
    }

    public static class Program
    {
        [STAThread]
        public static void Main(string[] args)
        {
            BeamPropertyContainer.s_cellFile = args.Length > 0 ? args[0] : Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Structural.cel");
            BeamPropertyContainer.s_cellName = args.Length > 1 ? args[1] : "Beam";
            int secondsOpen = args.Length > 2 ? int.Parse(args[2]) : 0;

            Session.Instance.GetActiveDgnModel().GetModelInfo().SetMasterUnit(new UnitDefinition(UnitSystem.Metric, "mm"));
            if ("" == ConfigurationManager.GetVariable("_USTN_HOMEPREFS"))
            {
                Environment.SetEnvironmentVariable("_USTN_HOMEPREFS", Path.GetTempPath());
            }
            Application.ThreadException += (sender, e) => Console.WriteLine("Error: " + e.Exception.Message);

            PlaceBeamTool tool = new PlaceBeamTool();
            tool.OnStartPlacementEvent += (sender, e) => Console.WriteLine("Placement started");
            tool.OnEndPlacementEvent += (sender, e) => Console.WriteLine("Placement ended");
            tool.Start(new BeamInstance(), new AddIn());
            tool.ShowPrompt("Enter the beam's start point");

            BeamPropertyContainer panel = (BeamPropertyContainer)tool.PropertyViewsContainer;
            panel.PropertyValueChanged += (sender, e) => Console.WriteLine(e.PropertyValue.Name + " = " + e.PropertyValue.Value);
            if (secondsOpen > 0)
            {
                Timer timer = new Timer { Interval = secondsOpen * 1000 };
                timer.Tick += (sender, e) => panel.Close();
                timer.Start();
            }
            // Closing the panel is the user's reset click: the tool ends, which saves the layout and
            // closes the panel for good.
            panel.FormClosing += (sender, e) =>
            {
                if (tool == DgnPrimitiveTool.ActiveTool)
                {
                    e.Cancel = true;
                    panel.BeginInvoke(new Action(() => DgnPrimitiveTool.SendResetButton(new DgnButtonEvent())));
                }
            };
            Application.Run(panel);

            Console.WriteLine("Layout saved to " + ConfigurationManager.GetVariable("_USTN_HOMEPREFS") + "Beam.mm.pref.xml");
        }
    }
}
