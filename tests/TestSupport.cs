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
using Bentley.UI.Controls.WinForms.GroupPanel;

namespace Bentley.ModelingFramework.Tests
{
    /// <summary>
    /// The caller's instance: a beam of a structural schema over a stand-in EC instance.
    /// </summary>
    public class BeamInstance : IDgnECInstance
    {
        private readonly ECInstance m_instance;

        public BeamInstance(string className)
        {
            m_instance = new ECInstance(new ECClass(className, new ECSchema("Structural")));
            m_instance.SetValue("Width", 0.3);
            m_instance.SetValue("Material", "Steel");
        }

        public IECInstance EcInstance { get { return m_instance; } }

        public string ClassName { get { return m_instance.ClassDefinition.Name; } }

        public IECSchema Schema { get { return m_instance.ClassDefinition.Schema; } }
    }

    /// <summary>
    /// The caller's panel: the toolbar first (Priority 1), then the instance's properties
    /// (Priority 2) when there is an instance, added in the other order.
    /// </summary>
    public class BeamContainer : AbstractPropertyContainer
    {
        public BaseToolbarView Toolbar;

        /// <summary>
        /// Whether a tool was still active when the panel closed.
        /// </summary>
        public bool? ClosedWhileToolActive;

        public BeamContainer(IDgnECInstance instance, AddIn addIn)
            : base(instance, addIn, "Beam", null, new DefaultPropertyContainerSerialization())
        {
        }

        public List<GroupPanelControl> GroupPanels { get { return m_grpPanelContainer.GroupPanels; } }

        public override void CreatePropertyViews(IList<IPropertyView> propertyViews)
        {
            if (null != DgnECObject)
            {
                propertyViews.Add(new ECPropertyView(DgnECObject.EcInstance) { Priority = 2 });
            }
            Toolbar = new BaseToolbarView("Tools") { Priority = 1 };
            propertyViews.Add(Toolbar);
        }

        public override void OnClosed(object sender, FormClosedEventArgs e)
        {
            ClosedWhileToolActive = null != DgnPrimitiveTool.ActiveTool;
        }
    }

    public static class Prefs
    {
        /// <summary>
        /// Points the preference folder variable at a new empty folder and gives its path, which
        /// ends with a separator as the host's does.
        /// </summary>
        public static string UseNewFolder()
        {
            string folder = Path.Combine(Path.GetTempPath(), "mf-prefs-" + Guid.NewGuid().ToString("N")) + Path.DirectorySeparatorChar;
            Directory.CreateDirectory(folder);
            Environment.SetEnvironmentVariable("_USTN_HOMEPREFS", folder);
            return folder;
        }
    }
}
