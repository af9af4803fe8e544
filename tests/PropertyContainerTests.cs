using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Bentley.ModelingFramework.Interfaces;
using Bentley.ModelingFramework.MicrostationTools;
using Bentley.MstnPlatformNET;
using Xunit;

namespace Bentley.ModelingFramework.Tests
{
    public class PropertyContainerTests
    {
        [Fact]
        public void ShowsViewsByPriorityRelaysChangesAndKeepsTheLayoutAcrossWindows()
        {
            string folder = Prefs.UseNewFolder();
            BeamInstance beam = new BeamInstance("Beam");
            AddIn addIn = new AddIn();
            BeamContainer container = new BeamContainer(beam, addIn);

            container.ShowTool();
            Assert.True(container.Visible);
            Assert.Same(addIn, container.AttachedAddIn);
            Assert.Equal(new[] { "Tools", "Properties" }, container.GroupPanels.Select(panel => panel.HeaderText));

            List<string> heard = new List<string>();
            ECInstanceChangedEventArgs instanceChanged = null;
            container.PropertyValueChanged += (sender, e) => heard.Add("property " + e.PropertyValue.Name);
            container.ECInstanceChanged += (sender, e) => { heard.Add("instance"); instanceChanged = e; };
            beam.EcInstance.SetValue("Width", 0.4);
            Assert.Equal(new[] { "property Width", "instance" }, heard);
            Assert.Same(beam.EcInstance, instanceChanged.Instance);

            container.Toolbar.InnerControl.Text = "Beam tools";
            container.CloseTool();
            Assert.False(container.IsAttached);
            Assert.True(container.IsDisposed);
            Assert.True(File.Exists(folder + "Beam.m.pref.xml"));

            BeamContainer reopened = new BeamContainer(new BeamInstance("Beam"), addIn);
            try
            {
                reopened.ShowTool();
                Assert.Equal("Beam tools", reopened.Toolbar.InnerControl.Text);
            }
            finally
            {
                reopened.CloseTool();
            }
        }

        [Fact]
        public void WithoutAnInstanceTheNamesThrowAndTheNewDesignFileHookAnswersFalse()
        {
            using (BeamContainer container = new BeamContainer(null, new AddIn()))
            {
                Assert.Throws<NullReferenceException>(() => container.ClassName);
                Assert.Throws<NullReferenceException>(() => container.EcInstance);
                Assert.Throws<NullReferenceException>(() => container.ECSchema);

                int returnCode = 0;
                Assert.False(container.EventCallback("MicrostationEvents", (int)MicrostationEvents.NewDesignFileEvent, new NewDesignFileEvent(), ref returnCode));
            }
        }
    }
}
