// Stand-in for the EC object library's property pane and property manager. Plain: a grid of the
// list set's instances' property names and values; an edited value is written back to its
// instance. Filters hide properties, and menu providers add items to a row's context menu.
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Bentley.ECObjects.Instance;

namespace Bentley
{
    // In the enclosing namespace of the library's own, so that it takes precedence over
    // System.Windows.Forms.PropertyManager where a file imports both.
    /// <summary>
    /// The filters and menu providers that every property pane is built with.
    /// </summary>
    public class PropertyManager
    {
        private static readonly PropertyManager s_instance = new PropertyManager();

        public static PropertyManager Instance
        {
            get { return s_instance; }
        }

        /// <summary>
        /// A pane shows only the properties that every filter accepts.
        /// </summary>
        public List<Predicate<ECPropertyValue>> PropertyFilters { get; } = new List<Predicate<ECPropertyValue>>();

        /// <summary>
        /// Each provider gives an item for a property's context menu, or null.
        /// </summary>
        public List<Func<ECPropertyValue, ToolStripItem>> MenuProviders { get; } = new List<Func<ECPropertyValue, ToolStripItem>>();
    }
}

namespace Bentley.ECObjects.UI
{
    /// <summary>
    /// A grid of property names and values, one row a property of each instance in the list set.
    /// </summary>
    public class ECPropertyPane : UserControl
    {
        private readonly DataGridView m_grid;
        private readonly List<Predicate<ECPropertyValue>> m_propertyFilters;
        private readonly List<Func<ECPropertyValue, ToolStripItem>> m_menuProviders;
        private readonly List<ECPropertyValue> m_shownValues = new List<ECPropertyValue>();
        private ECInstanceListSet m_listSet;
        private bool m_filling;

        /// <summary>
        /// The three flags and the context are the host's display options, which this stand-in
        /// does not draw; the name column is nameColumnWidth pixels wide.
        /// </summary>
        public ECPropertyPane(ECInstanceListSet listSet, List<Predicate<ECPropertyValue>> propertyFilters, List<Func<ECPropertyValue, ToolStripItem>> menuProviders, string settingsName, bool option1, bool option2, bool option3, object context, int nameColumnWidth)
        {
            m_propertyFilters = propertyFilters;
            m_menuProviders = menuProviders;

            m_grid = new DataGridView();
            m_grid.Dock = DockStyle.Fill;
            m_grid.AllowUserToAddRows = false;
            m_grid.RowHeadersVisible = false;
            m_grid.Columns.Add("Name", "Name");
            m_grid.Columns.Add("Value", "Value");
            m_grid.Columns[0].ReadOnly = true;
            m_grid.Columns[0].Width = nameColumnWidth;
            m_grid.CellValueChanged += new DataGridViewCellEventHandler(OnCellValueChanged);
            m_grid.ContextMenuStrip = new ContextMenuStrip();
            m_grid.ContextMenuStrip.Opening += new System.ComponentModel.CancelEventHandler(OnContextMenuOpening);
            Controls.Add(m_grid);

            SetInstanceListSet(listSet);
        }

        public void SetInstanceListSet(ECInstanceListSet listSet)
        {
            m_listSet = listSet;
            RefreshProperties();
        }

        /// <summary>
        /// Fills the grid again from the instances' current values.
        /// </summary>
        public void RefreshProperties()
        {
            m_shownValues.Clear();
            foreach (ECInstanceList instanceList in m_listSet)
            {
                foreach (IECInstance instance in instanceList)
                {
                    foreach (ECPropertyValue propertyValue in instance.GetPropertyValues())
                    {
                        if (m_propertyFilters.TrueForAll(delegate (Predicate<ECPropertyValue> filter) { return filter(propertyValue); }))
                        {
                            m_shownValues.Add(propertyValue);
                        }
                    }
                }
            }

            // Filling the rows raises CellValueChanged, which is not an edit.
            m_filling = true;
            try
            {
                m_grid.Rows.Clear();
                foreach (ECPropertyValue propertyValue in m_shownValues)
                {
                    m_grid.Rows.Add(propertyValue.Name, propertyValue.Value);
                }
            }
            finally
            {
                m_filling = false;
            }
        }

        public void RefreshAllPropertyGrids()
        {
            m_grid.Refresh();
        }

        /// <summary>
        /// Writes an edited text back to the instance as a value of the property's type.
        /// </summary>
        private void OnCellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            if (m_filling || e.RowIndex < 0 || e.RowIndex >= m_shownValues.Count || e.ColumnIndex != 1)
            {
                return;
            }

            ECPropertyValue propertyValue = m_shownValues[e.RowIndex];
            object edited = m_grid.Rows[e.RowIndex].Cells[1].Value;
            if (null != propertyValue.Value && null != edited)
            {
                edited = Convert.ChangeType(edited, propertyValue.Value.GetType());
            }
            propertyValue.Instance.SetValue(propertyValue.Name, edited);
        }

        private void OnContextMenuOpening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            ContextMenuStrip menu = (ContextMenuStrip)sender;
            menu.Items.Clear();
            DataGridViewCell cell = m_grid.CurrentCell;
            if (null != cell && cell.RowIndex < m_shownValues.Count)
            {
                foreach (Func<ECPropertyValue, ToolStripItem> menuProvider in m_menuProviders)
                {
                    ToolStripItem item = menuProvider(m_shownValues[cell.RowIndex]);
                    if (null != item)
                    {
                        menu.Items.Add(item);
                    }
                }
            }
            e.Cancel = menu.Items.Count == 0;
        }
    }
}
