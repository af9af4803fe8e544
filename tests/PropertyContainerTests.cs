/*
 * Drives a beam property container through show, change and close. The views must come out in
 * priority order, not in the order CreatePropertyViews adds them. One instance edit must reach
 * both container events. Closing must write a preference file that a new container for the same
 * class reads back. A subclass adds a preview of a cell missing from its library, and a container
 * with no instance is checked for null-reference behaviour. The first two tests point the
 * preference folder at a new empty folder, so no earlier layout can be restored.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Bentley.ModelingFramework.Interfaces;
using Bentley.ModelingFramework.UI;
using Bentley.MstnPlatformNET;
using Xunit;

namespace Bentley.ModelingFramework.Tests
{
    public class PropertyContainerTests
    {
        [Fact]
        public void ShowsViewsByPriorityRelaysChangesAndKeepsTheLayoutAcrossWindows()
        {
            // The new folder is where the layout file must appear after closing, and it keeps
            // layouts from other tests out of the reopened container.
            string folder = Prefs.UseNewFolder();
            BeamInstance beam = new BeamInstance("Beam");
            AddIn addIn = new AddIn();
            BeamContainer container = new BeamContainer(beam, addIn);

            container.ShowTool();
            Assert.True(container.Visible);
            Assert.Same(addIn, container.AttachedAddIn);
            // BeamContainer adds Properties (Priority 2) before Tools (Priority 1), so this order
            // shows the panels are sorted by priority, lowest first, and not by insertion.
            Assert.Equal(new[] { "Tools", "Properties" }, container.GroupPanels.Select(panel => panel.HeaderText));

            List<string> heard = new List<string>();
            ECInstanceChangedEventArgs instanceChanged = null;
            // Both handlers append to one list, so the list records which event fired first as
            // well as that both fired.
            container.PropertyValueChanged += (sender, e) => heard.Add("property " + e.PropertyValue.Name);
            container.ECInstanceChanged += (sender, e) => { heard.Add("instance"); instanceChanged = e; };
            // One SetValue is expected to raise PropertyValueChanged first and then
            // ECInstanceChanged, whose Instance is the beam's own instance.
            beam.EcInstance.SetValue("Width", 0.4);
            Assert.Equal(new[] { "property Width", "instance" }, heard);
            Assert.Same(beam.EcInstance, instanceChanged.Instance);

            // This text is the piece of layout the reopened container must bring back.
            container.Toolbar.InnerControl.Text = "Beam tools";
            // Closing is expected to detach and dispose the container and save its layout under
            // the class name and master unit: Beam and m give Beam.m.pref.xml.
            container.CloseTool();
            Assert.False(container.IsAttached);
            Assert.True(container.IsDisposed);
            Assert.True(File.Exists(folder + "Beam.m.pref.xml"));

            // A new instance of the same class finds the same file. The finally block closes the
            // container even when the assertion fails, so it is not left shown.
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
        public void APreviewOfACellThatIsNotInTheLibraryOpensUnderTheErrorTitleAndTheLayoutIsSaved()
        {
            string folder = Prefs.UseNewFolder();
            // The library lists only Beam, so the Girder preview added by MissingCellContainer
            // cannot be found.
            MissingCellContainer.s_cellFile = folder + "Structural.cel";
            File.WriteAllLines(MissingCellContainer.s_cellFile, new[] { "Beam" });
            // The failing preview reports its exception through Application.ThreadException. This
            // empty handler absorbs it and is removed in finally so it does not stay attached.
            ThreadExceptionEventHandler handler = (sender, e) => { };
            Application.ThreadException += handler;
            try
            {
                MissingCellContainer container = new MissingCellContainer();
                container.ShowTool();
                // Contains is used because only the error title matters here, not where the
                // preview sits among the three panels.
                Assert.Contains("!!! Error getting preview !!!", container.GroupPanels.Select(panel => panel.HeaderText));

                container.CloseTool();
                // A failed preview must not stop the layout from being saved on close.
                Assert.True(File.Exists(folder + "Beam.m.pref.xml"));
            }
            finally
            {
                Application.ThreadException -= handler;
            }
        }

        [Fact]
        public void WithoutAnInstanceTheNamesThrowAndTheNewDesignFileHookAnswersFalse()
        {
            using (BeamContainer container = new BeamContainer(null, new AddIn()))
            {
                // With a null instance these getters throw NullReferenceException instead of
                // returning null. The lambdas return the value so that Assert.Throws calls each
                // getter.
                Assert.Throws<NullReferenceException>(() => container.ClassName);
                Assert.Throws<NullReferenceException>(() => container.EcInstance);
                Assert.Throws<NullReferenceException>(() => container.ECSchema);

                int returnCode = 0;
                // The new design file event is expected to be answered with false. returnCode goes
                // by ref, but its value afterwards is not checked.
                Assert.False(container.EventCallback("MicrostationEvents", (int)MicrostationTools.MicrostationEvents.NewDesignFileEvent, new MicrostationTools.NewDesignFileEvent(), ref returnCode));
            }
        }

        /// <summary>
        /// The beam's panel with a preview of the cell Girder, which its library does not hold.
        /// </summary>
        private class MissingCellContainer : BeamContainer
        {
            // CreatePropertyViews runs in the base constructor, so the library comes from here.
            public static string s_cellFile;

            public MissingCellContainer() : base(new BeamInstance("Beam"), new AddIn())
            {
            }

            public override void CreatePropertyViews(IList<IPropertyView> propertyViews)
            {
                base.CreatePropertyViews(propertyViews);
                // Priority 3 places the preview after Tools (1) and Properties (2) in the priority
                // order the first test checks.
                propertyViews.Add(new ElementPreviewView(s_cellFile, "Girder") { Priority = 3 });
            }
        }
    }
}
