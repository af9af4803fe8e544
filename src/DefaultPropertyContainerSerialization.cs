/*
 * Saves and restores the state of WinForms property controls as an XML preference file, one file
 * for each class name and master unit label of the active model. Writing walks each control tree
 * depth-first. It descends into any control with children except a ComboBoxTree, and writes one
 * flat Control element for each named leaf under a single Controls root. Each element has Name,
 * Type and Text attributes, plus the combo items and selected index, or the check state. Reading
 * walks the live controls the same way, looks each one up by name in the loaded document and takes
 * its attributes back by position. The order in which the writer adds attributes is therefore part
 * of the format. The file-level overloads build the path, open the stream and hand off to the
 * reader or writer overloads.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Xml;

using Bentley.ModelingFramework.Interfaces;
using Bentley.DgnPlatformNET;
using Bentley.MstnPlatformNET;

using System.IO;

namespace Bentley.ModelingFramework.UI
{
    using System = global::System;

    /// <summary>
    /// Custom implementation of the serialization for the list of UI elements
    ///   in charge of showing the properties in the application UIs.
    /// </summary>
    public class DefaultPropertyContainerSerialization : IPropertyContainerSerialization
    {
        //the main action for serialization
        public void Serialize(XmlWriter xmlWriter, List<Control> controls)
        {
            // Controls from every list entry are written as siblings under this one root, however
            // they are nested on screen.
            xmlWriter.WriteStartElement("Controls", "");

            for (int i = 0; i < controls.Count; i++)
            {
                Serialize(xmlWriter, controls[i]);
            }

            xmlWriter.WriteEndElement();
            xmlWriter.Flush();
        }

        public void Serialize(XmlWriter xmlWriter, List<IPropertyView> propertyViews)
        {
            xmlWriter.WriteStartElement("Controls", "");
            foreach (IPropertyView propertyView in propertyViews)
            {
                // Views that are not an AbstractGroupPanelView are left out of the file without
                // error.
                AbstractGroupPanelView groupPanelView = propertyView as AbstractGroupPanelView;
                if (groupPanelView != null)
                {
                    Serialize(xmlWriter, groupPanelView.InnerControl);
                }
            }
            xmlWriter.WriteEndElement();
            xmlWriter.Flush();
        }

        //main action to save to file
        public virtual bool Serialize(List<Control> controls, string className)
        {
            // The path depends on the active model, so the same class saves to a different file
            // when the master unit label differs.
            String strFilePath = GetXmlFileName(className);
            if (System.String.IsNullOrEmpty(strFilePath))
            {
                return false;
            }
            else if ((strFilePath == null) || (strFilePath.Length == 0))
            {
                return false;
            }

            // This constructor creates or overwrites the file, replacing any earlier preferences
            // for this class and unit.
            XmlTextWriter xmlWriter = new XmlTextWriter(strFilePath, Encoding.UTF8);
            if (xmlWriter == null)
            {
                return false;
            }

            xmlWriter.Indentation = 4;
            xmlWriter.IndentChar = ' ';
            // The output is indented with four spaces; the reader does not depend on the layout.
            xmlWriter.Formatting = System.Xml.Formatting.Indented;

            this.Serialize(xmlWriter,controls);
            xmlWriter.Flush();
            xmlWriter.Close();
            return true;
        }

        public virtual bool Serialize(List<IPropertyView> propertyViews, string className)
        {
            String xmlFileName = GetXmlFileName(className);
            if (System.String.IsNullOrEmpty(xmlFileName))
            {
                return false;
            }
            else if ((xmlFileName == null) || (xmlFileName.Length == 0))
            {
                return false;
            }

            XmlTextWriter xmlWriter = new XmlTextWriter(xmlFileName, Encoding.UTF8);
            if (xmlWriter == null)
            {
                return false;
            }

            xmlWriter.Indentation = 4;
            xmlWriter.IndentChar = ' ';
            xmlWriter.Formatting = System.Xml.Formatting.Indented;

            this.Serialize(xmlWriter, propertyViews);
            xmlWriter.Flush();
            xmlWriter.Close();
            return true;
        }

        private void Serialize(XmlWriter xmlWriter, Control cntrl)
        {
            // The branch below is chosen by the full type name string, not by type tests, so a
            // ComboBox or CheckBox subclass with another name gets only the three basic
            // attributes.
            string controlType = cntrl.GetType().ToString();

            if (ProcessChildren(cntrl))
            {
                Serialize(xmlWriter, cntrl.Controls);
            }
            else
            {
                // Unnamed leaves are skipped, because reading finds each control only by its Name.
                if (cntrl.Name != "")
                {
                    xmlWriter.WriteStartElement("Control", "");
                    xmlWriter.WriteAttributeString("Name", cntrl.Name);
                    xmlWriter.WriteAttributeString("Type", controlType);
                    // Name, Type and Text must stay at positions 0 to 2, because the reader takes
                    // Text, and then Values, Checked and SelectedIndex, by index.
                    xmlWriter.WriteAttributeString("Text", GetControlSelectedValue(cntrl));

                    if (controlType.Equals("System.Windows.Forms.ComboBox") || controlType.Equals("Bentley.StructuralModelingComponents.UI.WorkingUnitsComboBox"))
                    {
                        string valueItems = "";

                        // Each non-empty item is followed by a semicolon, so items "mm" and "in"
                        // give "mm;in;". Item texts must not contain ';', because the reader
                        // splits on it.
                        for (int i = 0; i < ((ComboBox)cntrl).Items.Count; i++)
                        {
                            string value = ((ComboBox)cntrl).Items[i].ToString();
                            if (value != "")
                                valueItems = valueItems + value + ";";
                        }
                        xmlWriter.WriteAttributeString("Values", valueItems);

                        // SelectedIndex is -1 when nothing is selected, and that value is written
                        // and restored as it is.
                        xmlWriter.WriteAttributeString("SelectedIndex", ((ComboBox)cntrl).SelectedIndex.ToString());
                    }
                    else if (controlType.Equals("Bentley.UI.Controls.WinForms.ComboBoxTree"))
                    {
                    }
                    else if (controlType.Equals("System.Windows.Forms.CheckBox"))
                    {
                        // bool.ToString gives "True" or "False", and the reader compares against
                        // "True".
                        xmlWriter.WriteAttributeString("Checked", ((CheckBox)cntrl).Checked.ToString());
                    }

                    xmlWriter.WriteEndElement();
                }
            }
        }

        private void Serialize(XmlWriter xmlWriter, Control.ControlCollection cntrl)
        {
            for (int i = 0; i < cntrl.Count; i++)
            {
                Serialize(xmlWriter, cntrl[i]);
            }
        }

        private void Serialize(XmlWriter xmlWriter, Panel panel)
        {
            Serialize(xmlWriter, panel.Controls);
        }

        private bool ProcessChildren(Control cntrl)
        {
            // A control with children counts as a container and is never written itself, so only
            // its descendants' state is saved.
            if (cntrl.Controls.Count > 0)
            {
                // we need to add checking of ComboBoxTree, as this control has childs ;
                string controlType = cntrl.GetType().ToString();
                // A ComboBoxTree has child controls of its own but is saved as one leaf so that
                // its selected path is kept.
                if (controlType.Equals("Bentley.UI.Controls.WinForms.ComboBoxTree"))
                {
                    return false;
                }

                return true;
            }

            return false;
        }

        private string GetControlSelectedValue(Control cntrl)
        {
            if (cntrl.GetType().ToString().Equals("Bentley.UI.Controls.WinForms.ComboBoxTree"))
            {
                TreeNode tn = ((Bentley.UI.Controls.WinForms.ComboBoxTree)cntrl).SelectedNode;

                if (tn != null)
                {
                    // FullPath joins the node texts from the root with the tree's path separator,
                    // for example "Group\Item.txt".
                    return tn.FullPath;
                }
                else
                {
                    return "";
                }
            }

            return cntrl.Text;
        }

        private void SetControlSelectedValue(Control cntrl, string selectedValue)
        {
            if (cntrl.GetType().ToString().Equals("Bentley.UI.Controls.WinForms.ComboBoxTree"))
            {
                Bentley.UI.Controls.WinForms.ComboBoxTree cb = (Bentley.UI.Controls.WinForms.ComboBoxTree)cntrl;
                // The stored value is the FullPath written by GetControlSelectedValue; if no node
                // matches, the control is left unchanged.
                TreeNode tn = cb.FindNodeByPath(selectedValue);

                if (null != tn) // deserialize
                {
                    String fName = tn.FullPath;
                    cb.SelectedNode = tn;

                   //remove invalid characters from the resulting string
                   String temp = fName;
                   // Invalid file-name characters, including the path separator, become spaces in
                   // a copy, so that GetExtension sees one plain name.
                   Char[] chars = System.IO.Path.GetInvalidFileNameChars();
                   for (int i = 0; i < chars.Length; i++)
                       temp = temp.Replace(chars[i], ' ');


                    String ext = System.IO.Path.GetExtension(temp);
                    // For "Group\Item.txt" the copy is "Group Item.txt" and ext is ".txt", so the
                    // box shows "Group\Item".
                    if (ext != "")
                    {
                        // Only the trailing extension is removed; the copy has the same length.
                        cb.Text = fName.Substring(0, fName.Length - ext.Length);
                    }
                    else
                    {
                        cb.Text = fName;
                    }

                }
            }
            else
            {
                cntrl.Text = selectedValue;
            }
        }


        private DgnModel ActiveModel
        {
            // The model is read on every access, so results follow whichever model is active when
            // the call is made.
            get { return Bentley.MstnPlatformNET.Session.Instance.GetActiveDgnModel(); }
        }

        private bool ActiveModelIsMetric()
        {
            // Returns true when the master unit of the active model belongs to the metric system.
            return ActiveModel.GetModelInfo().GetMasterUnit().UnitSystem == UnitSystem.Metric;
        }

        private string GetXmlFileName(string className)
        {
            string unitLabel = ActiveModel.GetModelInfo().GetMasterUnit().Label;
            // For class name "Beam" and unit label "m", the result is the value of _USTN_HOMEPREFS
            // followed directly by "Beam.m.pref.xml"; no separator is added between them.
            return ConfigurationManager.GetVariable("_USTN_HOMEPREFS") + className + "." + unitLabel + ".pref.xml";
        }

        public bool Deserialize(XmlReader xmlReader, List<Control> controls)
        {
            XmlDocument doc = null;
            if (xmlReader != null)
            {
                doc = new XmlDocument();
                // The whole document is loaded before any control is touched, so a malformed file
                // throws before anything changes.
                doc.Load(xmlReader);
            }

            // Controls are restored in list order, and the result is true whenever no exception
            // escapes.
            for (int i = 0; i < controls.Count; i++)
            {
                Deserialize(doc, controls[i]);
            }
            return true;
        }

        public bool Deserialize(XmlReader xmlReader, List<IPropertyView> propertyViews)
        {
            XmlDocument doc = null;
            if (xmlReader != null)
            {
                doc = new XmlDocument();
                doc.Load(xmlReader);
            }
            for (int i = 0; i < propertyViews.Count; i++)
            {
                // Each entry is cast to AbstractGroupPanelView, so any other view type throws
                // InvalidCastException here, whereas the writer skips such views.
                Deserialize(doc, ((AbstractGroupPanelView)propertyViews[i]).InnerControl);
            }
            return true;
        }

        public virtual bool Deserialize(List<Control> controls, string className)
        {
            string path = GetXmlFileName(className);
            if ((path == null) || (path.Length == 0))
            {
                return false;
            }

            // A missing file is the normal case before the first save; it returns false and leaves
            // the controls untouched.
            if (!System.IO.File.Exists(path))
            {
                return false;
            }

            StreamReader readStream = new StreamReader(path);
            if (null == readStream)
            {
                return false;
            }


            XmlTextReader xmlStream = new XmlTextReader(path, readStream);
            if (null == xmlStream)
            {
                return false;
            }
            // With no resolver, DTDs and external entities that the file refers to are not
            // fetched.
            xmlStream.XmlResolver = null;

            try
            {
                this.Deserialize(xmlStream, controls);
            }
            finally
            {
                // Both readers are closed even when parsing throws, and the exception still
                // reaches the caller.
                readStream.Close();
                xmlStream.Close();
            }
            return true;
        }

        public virtual bool Deserialize(List<IPropertyView> propertyViews, string className)
        {
            string xmlFileName = GetXmlFileName(className);
            if ((xmlFileName == null) || (xmlFileName.Length == 0))
            {
                return false;
            }

            if (!System.IO.File.Exists(xmlFileName))
            {
                return false;
            }

            StreamReader readStream = new StreamReader(xmlFileName);
            if (null == readStream)
            {
                return false;
            }


            XmlTextReader xmlStream = new XmlTextReader(xmlFileName, readStream);
            if (null == xmlStream)
            {
                return false;
            }
            xmlStream.XmlResolver = null;

            try
            {
                this.Deserialize(xmlStream, propertyViews);
            }
            finally
            {
                readStream.Close();
                xmlStream.Close();
            }
            return true;
        }

        private void Deserialize(XmlDocument doc, Control cntrl)
        {
            if (ProcessChildren(cntrl))
                Deserialize(doc, cntrl.Controls);
            else
            {
                string controlType = cntrl.GetType().ToString();

                // The search spans the whole document, so when two panels share a control name,
                // the first Control element with that name is used for both.
                XmlNode controlNode = doc.SelectSingleNode("//Control[@Name='" + cntrl.Name + "']");

                if (controlNode != null)
                {
                    // Attribute 2 is the saved Text. For a combo box, the SelectedIndex set below
                    // then decides the final selection.
                    SetControlSelectedValue(cntrl, controlNode.Attributes.Item(2).Value);

                    if (controlType.Equals("System.Windows.Forms.ComboBox") || controlType.Equals("Bentley.StructuralModelingComponents.UI.WorkingUnitsComboBox"))
                    {
                        string values = controlNode.Attributes.Item(3).Value;

                        string val = "";

                        ComboBox comboBox = (ComboBox)cntrl;

                        // Items are rebuilt by splitting on ';', so "mm;in;" yields "mm" and "in".
                        // Items already in the list are not added again, and existing items are
                        // never removed.
                        for (int i = 0; i < values.Length; i++)
                        {
                            if (values[i] == ';')
                            {
                                if (val != "" && !comboBox.Items.Contains(val)) comboBox.Items.Add(val);
                                val = "";
                            }
                            else
                                val = val + values[i];
                        }

                        // Attribute 4 is SelectedIndex. An index outside the rebuilt item list
                        // makes the ComboBox throw ArgumentOutOfRangeException.
                        comboBox.SelectedIndex = Convert.ToInt32(controlNode.Attributes.Item(4).Value);

                    }
                    else if (controlType.Equals("Bentley.UI.Controls.WinForms.ComboBoxTree"))
                    {
                        //all deserilization via SetControlSelectedValue
                    }
                    else if (controlType.Equals("System.Windows.Forms.CheckBox"))
                    {
                        ((CheckBox)cntrl).Checked = controlNode.Attributes.Item(3).Value.Equals("True");
                    }
                }
            }
        }

        private void Deserialize(XmlDocument doc, Control.ControlCollection cntrl)
        {
            for (int i = 0; i < cntrl.Count; i++)
            {
                Deserialize(doc, cntrl[i]);
            }
        }

        private void Deserialize(XmlDocument doc, Panel panel)
        {
            Deserialize(doc, panel.Controls);
        }

        private XmlDocument DocFromStream(XmlReader serializationStream)
        {
            // A null reader gives null rather than an empty document.
            if (serializationStream != null)
            {
                XmlDocument doc = new XmlDocument();
                doc.Load(serializationStream);
                return doc;
            }
            return null;
        }
    }
}
