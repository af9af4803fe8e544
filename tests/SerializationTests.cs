/*
 * Checks the default serialization of a container's controls. Serialize writes the text box text,
 * the combo box items and selection, the check box state and the combo box tree selection to a
 * preference file named after the class and the master unit. Deserialize reads them into a freshly
 * built copy of the same named controls. A missing file makes Deserialize return false and leave
 * the controls untouched.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Bentley.DgnPlatformNET;
using Bentley.ModelingFramework.UI;
using Bentley.MstnPlatformNET;
using Bentley.UI.Controls.WinForms;
using Xunit;

namespace Bentley.ModelingFramework.Tests
{
    public class SerializationTests
    {
        /// <summary>
        /// A panel holding a text box, a combo box, a check box and a combo box tree of
        /// Steel\Profiles\HEA.cel.
        /// </summary>
        private static Panel BuildLayout()
        {
            // The saved and the restored layout both come from this builder, so they hold controls
            // with the same names and types, and an empty tree of the same shape.
            Panel panel = new Panel { Name = "layout" };
            panel.Controls.Add(new TextBox { Name = "mark" });
            panel.Controls.Add(new ComboBox { Name = "grade" });
            panel.Controls.Add(new CheckBox { Name = "fixedEnd" });
            ComboBoxTree profile = new ComboBoxTree { Name = "profile" };
            // The tree holds one path three levels deep. Its FullPath uses the default backslash
            // separator, which matches the path searched for later.
            profile.Nodes.Add("Steel").Nodes.Add("Profiles").Nodes.Add("HEA.cel");
            panel.Controls.Add(profile);
            return panel;
        }

        [Fact]
        public void LayoutIsSavedToThePreferenceFileOfClassAndUnitAndRestoredIntoFreshControls()
        {
            string folder = Prefs.UseNewFolder();
            ModelInfo modelInfo = Session.Instance.GetActiveDgnModel().GetModelInfo();
            // With the master unit set to mm, the file must be Beam.mm.pref.xml. The finally block
            // sets the unit back to m, the unit the other tests' file names expect.
            modelInfo.SetMasterUnit(new UnitDefinition(UnitSystem.Metric, "mm"));
            try
            {
                Panel saved = BuildLayout();
                saved.Controls["mark"].Text = "B-12";
                ComboBox grade = (ComboBox)saved.Controls["grade"];
                // Only the saved combo box gets items. The restored one starts empty, so both its
                // items and index 1 must come from the file.
                grade.Items.AddRange(new object[] { "S235", "S355" });
                grade.SelectedIndex = 1;
                ((CheckBox)saved.Controls["fixedEnd"]).Checked = true;
                ComboBoxTree profile = (ComboBoxTree)saved.Controls["profile"];
                // Selecting the node raises AfterSelect in ComboBoxTree, which sets Text to the
                // node's FullPath, so the saved tree has both a selection and a text.
                profile.SelectedNode = profile.FindNodeByPath(@"Steel\Profiles\HEA.cel");

                DefaultPropertyContainerSerialization serialization = new DefaultPropertyContainerSerialization();
                Assert.True(serialization.Serialize(new List<Control> { saved }, "Beam"));
                Assert.True(File.Exists(folder + "Beam.mm.pref.xml"));

                // A new layout built by the same method shows the values come from the file, not
                // from controls shared with the saved layout.
                Panel restored = BuildLayout();
                Assert.True(serialization.Deserialize(new List<Control> { restored }, "Beam"));

                Assert.Equal("B-12", restored.Controls["mark"].Text);
                ComboBox restoredGrade = (ComboBox)restored.Controls["grade"];
                Assert.Equal(new object[] { "S235", "S355" }, restoredGrade.Items.Cast<object>());
                Assert.Equal(1, restoredGrade.SelectedIndex);
                Assert.True(((CheckBox)restored.Controls["fixedEnd"]).Checked);
                ComboBoxTree restoredProfile = (ComboBoxTree)restored.Controls["profile"];
                Assert.Equal(@"Steel\Profiles\HEA.cel", restoredProfile.SelectedNode.FullPath);
                // The restored text is expected without the .cel extension, while the selected
                // node's full path keeps it, so the two are checked separately.
                Assert.Equal(@"Steel\Profiles\HEA", restoredProfile.Text);
            }
            finally
            {
                modelInfo.SetMasterUnit(new UnitDefinition(UnitSystem.Metric, "m"));
            }
        }

        [Fact]
        public void AMissingPreferenceFileReturnsFalseAndLeavesTheControls()
        {
            // The new empty folder ensures that no Beam preference file exists for either master
            // unit.
            Prefs.UseNewFolder();
            Panel layout = BuildLayout();
            layout.Controls["mark"].Text = "B-7";

            // False means nothing was read. The text typed beforehand must survive, so a failed
            // read does not reset controls.
            Assert.False(new DefaultPropertyContainerSerialization().Deserialize(new List<Control> { layout }, "Beam"));
            Assert.Equal("B-7", layout.Controls["mark"].Text);
        }
    }
}
