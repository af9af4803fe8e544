using System;
using System.Windows.Forms;
using Bentley.ModelingFramework.Interfaces;

namespace Bentley.ModelingFramework.UI
{
    using System = global::System;

    /// <summary>
    /// A view that the property panel shows as a group panel: its InnerControl under its Title.
    /// </summary>
    public abstract class AbstractGroupPanelView : IPropertyView
    {
        /// <summary>
        /// An empty control until a view sets its own, so a view whose setup failed still gives the
        /// panel and the layout file a control.
        /// </summary>
        private Control m_innerControl = new Control();
        private string m_title;
        private int m_priority;

        /// <summary>
        /// The panel text is the first Title. Every caller passes null for owner, and nothing
        /// reads it.
        /// </summary>
        protected AbstractGroupPanelView(Object owner, string panelText)
        {
            m_title = panelText;
        }

        public virtual Control InnerControl
        {
            get { return m_innerControl; }
            set { m_innerControl = value; }
        }

        public virtual string Title
        {
            get { return m_title; }
            set { m_title = value; }
        }

        public virtual int Priority
        {
            get { return m_priority; }
            set { m_priority = value; }
        }

        /// <summary>
        /// Called when the panel's instance has changed; a view that shows it overrides this.
        /// </summary>
        public virtual void OnECInstanceChanged(object sender, ECInstanceChangedEventArgs e)
        {
        }
    }
}
