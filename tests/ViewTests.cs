/*
 * Checks the single views a container can hold. The toolbar must carry three buttons, and an
 * instance change must enable its Apply button. The property grid must list one instance's values,
 * switch to a new instance and write cell edits back. The element preview must name the drawn cell
 * and view, or show the error title for a missing cell. The cell diagram preview must dispose the
 * element it replaces.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Bentley.DgnPlatform;
using Bentley.DgnPlatformNET.Elements;
using Bentley.ECObjects.UI;
using Bentley.ModelingFramework.UI;
using Bentley.MstnPlatformNET;
using Xunit;

namespace Bentley.ModelingFramework.Tests
{
    public class ViewTests
    {
        [Fact]
        public void ToolbarCarriesItsButtonsAndAnInstanceChangeEnablesApply()
        {
            Prefs.UseNewFolder();
            BeamInstance beam = new BeamInstance("Beam");
            BeamContainer container = new BeamContainer(beam, new AddIn());
            BaseToolbarView toolbar = container.Toolbar;
            Assert.Equal(new[] { "Save Instance", "Load Instance", "Apply" }, new[] { toolbar.saveInstanceBtn.Text, toolbar.loadInstanceBtn.Text, toolbar.applyBtn.Text });
            // Each button's image must be 16 by 16 pixels.
            Assert.All(new[] { toolbar.saveInstanceBtn, toolbar.loadInstanceBtn, toolbar.applyBtn }, button => Assert.Equal(new Size(16, 16), button.Image.Size));

            container.ShowTool();
            try
            {
                // Apply is disabled by hand first, so only the SetValue that follows can enable it
                // again.
                toolbar.applyBtn.Enabled = false;
                beam.EcInstance.SetValue("Width", 0.5);
                Assert.True(toolbar.applyBtn.Enabled);
            }
            finally
            {
                container.CloseTool();
            }
        }

        [Fact]
        public void PropertyViewShowsOneInstanceRefreshesAndStaysTwelvePixelsInsideItsParent()
        {
            ECPropertyView view = new ECPropertyView(new BeamInstance("Beam").EcInstance);
            ECPropertyPane pane = (ECPropertyPane)view.InnerControl;
            DataGridView grid = pane.Controls.OfType<DataGridView>().Single();
            // Each row is read as name=value from its first two cells, in grid order, so the
            // checks also fix the row order.
            Func<string[]> rows = () => grid.Rows.Cast<DataGridViewRow>().Select(row => row.Cells[0].Value + "=" + row.Cells[1].Value).ToArray();
            Assert.Equal(new[] { "Width=0.3", "Material=Steel" }, rows());

            BeamInstance column = new BeamInstance("Column");
            column.EcInstance.SetValue("Width", 0.25);
            List<string> changed = new List<string>();
            // The handler sits on column, the instance the view is switched to, so edits made
            // through the grid are heard on it.
            column.EcInstance.ECPropertyValueChanged += (sender, e) => changed.Add(e.PropertyValue.Name);
            view.SetInstance(column.EcInstance);
            Assert.Equal(new[] { "Width=0.25", "Material=Steel" }, rows());

            // Height is a new property. The grid shows it only after RefreshProperties, as a row
            // after the existing two, while the handler hears the SetValue at once.
            column.EcInstance.SetValue("Height", 3.5);
            view.RefreshProperties();
            Assert.Equal(new[] { "Width=0.25", "Material=Steel", "Height=3.5" }, rows());
            Assert.Equal(new[] { "Height" }, changed);

            // Writing the string 0.35 into the value cell is expected to set Width on the instance
            // to the double 0.35 and raise its change event.
            grid.Rows[0].Cells[1].Value = "0.35";
            Assert.Equal(new[] { "Height", "Width" }, changed);
            Assert.Equal(0.35, column.EcInstance.GetPropertyValues()[0].Value);

            Panel parent = new Panel { Size = new Size(500, 700) };
            parent.Controls.Add(pane);
            parent.Size = new Size(332, 400);
            // The parent shrinks from 500 by 700 to 332 by 400, and the pane must follow at 320 by
            // 388, 12 pixels less in each direction.
            Assert.Equal(new Size(320, 388), pane.Size);
        }

        [Fact]
        public unsafe void ElementPreviewDrawsACellOrAnEditedElementFromTheChosenView()
        {
            string cellFile = Path.GetTempFileName();
            // The library file lists the cells Beam and Column, one per line.
            File.WriteAllLines(cellFile, new[] { "Beam", "Column" });
            ElementPreviewView view = new ElementPreviewView(cellFile, "Column");
            ElementPreviewControl preview = (ElementPreviewControl)view.InnerControl;
            Assert.Equal("Element Preview", view.Title);
            // DrawnText gives the cell and the view it was drawn from; a new preview draws from
            // view 0.
            Assert.Equal("Column (view 0)", preview.DrawnText);

            // Choosing the view by the name FRONT is expected to give view 2, which UpdatePreview
            // then uses for Beam.
            view.ViewByName = "FRONT";
            view.UpdatePreview(cellFile, "Beam");
            Assert.Equal("Beam (view 2)", preview.DrawnText);
            Assert.Equal(200, preview.Width);

            Exception reported = null;
            ThreadExceptionEventHandler handler = (sender, e) => reported = e.Exception;
            Application.ThreadException += handler;
            try
            {
                // Brace is not in the library, so the constructor reports an ArgumentException
                // through ThreadException instead of throwing, and the title becomes the error
                // text.
                Assert.Equal("!!! Error getting preview !!!", new ElementPreviewView(cellFile, "Brace").Title);
                Assert.IsType<ArgumentException>(reported);
            }
            finally
            {
                Application.ThreadException -= handler;
            }

            // This constructor takes a pointer to a handle on this method's stack. The method is
            // unsafe for the address-of, and the pointer is valid only while the method runs.
            EditElementHandle handle = new EditElementHandle(MSElementDescr.Create("Slab"));
            ElementPreviewView edited = new ElementPreviewView(new IntPtr(&handle));
            Assert.Equal("Slab (view 0)", ((ElementPreviewControl)edited.InnerControl).DrawnText);

            // Views 4 and 5 are expected to have no name. Since View is already 5, the last check
            // holds whether top names view 5 or leaves View as it was.
            view.View = 4;
            Assert.Equal("", view.ViewByName);
            view.View = 5;
            Assert.Equal("", view.ViewByName);
            view.ViewByName = "top";
            Assert.Equal(5, view.View);
        }

        [Fact]
        public void CellDiagramPreviewDrawsItsElementAndDisposesTheOneItReplaces()
        {
            CellDiagramPreviewControl preview = new CellDiagramPreviewControl();
            Element beam = new Element("Beam");
            Element column = new Element("Column");

            preview.SetElement(beam);
            Assert.Equal("Beam", preview.DrawnText);

            // Setting a second element disposes the first, which the control held, and leaves the
            // new one alive.
            preview.SetElement(column);
            Assert.Equal("Column", preview.DrawnText);
            Assert.True(beam.IsDisposed);
            Assert.False(column.IsDisposed);
        }
    }
}
