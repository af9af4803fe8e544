/*
 * Shows the property views of one EC instance in a window hosted by the MicroStation add-in, and
 * saves and restores the state of their controls. The constructor builds a nested control tree,
 * stores the instance, lets the subclass fill the view list and subscribes to the instance's
 * property changes. ShowTool sorts the views, adds group panel views to the group panel container,
 * hooks them to ECInstanceChanged, attaches to the host and shows the window. Each property change
 * is relayed as PropertyValueChanged and then ECInstanceChanged. Load restores control state
 * through the serialization object, CloseTool saves it before closing, and Dispose unsubscribes
 * before releasing the controls.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Runtime.ExceptionServices;
using Bentley.Internal.MicroStation.Mdl;
using Bentley.ECObjects.Instance;
using Bentley.ECObjects.Schema;
using Bentley.ECObjects.Performance;
using Bentley.MicroStation.InteropServices;
using Bentley.MstnPlatformNET;
using Bentley.ECObjects.XML;
using Bentley.ECObjects.Schema.ClassSchema;
using Bentley.DgnPlatformNET;
using Bentley.DgnPlatformNET.DgnEC;
using Bentley.Interop.MicroStationDGN;
using Bentley.DgnPlatformNET.Elements;
using Bentley.ModelingFramework.Interfaces;
using PowerPlatform;


using Bentley.UI.Controls.WinForms;
using Bentley.UI.Controls.WinForms.GroupPanel;
using Bentley.ECSystem.Extensibility;

namespace Bentley.ModelingFramework.UI
{
    using System = global::System;

    /// <summary>
    /// Subclasses supply the views through CreatePropertyViews; the rest of the window, event relay
    /// and serialization flow is shared here.
    /// </summary>
    public abstract class AbstractPropertyContainer :
        Bentley.MstnPlatformNET.WinForms.Adapter, 
        Bentley.ModelingFramework.Interfaces.IPropertyContainer,
        Bentley.ECSystem.Extensibility.IEventHookHandler
    {
        #region Member Variables

        /// <summary>
        /// May be null; ClassName, EcInstance and ECSchema then fall back to m_toolObject if it is
        /// an IECInstance.
        /// </summary>
        Bentley.ModelingFramework.Interfaces.IDgnECInstance m_dgnECInstance;
         
        /// <summary>
        /// Sits inside the tool strip container's content panel and holds the group panel
        /// container, each filling its parent.
        /// </summary>
        System.Windows.Forms.Panel m_mainPanel;
        System.Windows.Forms.ToolStripContainer m_toolStripContainer;
        /// <summary>
        /// When null, OnLoad and OnClosing skip restoring and saving control state.
        /// </summary>
        Bentley.ModelingFramework.Interfaces.IPropertyContainerSerialization m_propertyContainerSerialization;

        /// <summary>
        /// Static, so one flag covers every container in the process: while it is set, ShowTool on
        /// any instance adds no Load or Shown handlers.
        /// </summary>
        static bool s_eventsRegistered = false;

        protected string m_title;
        protected System.Drawing.Icon m_icon;
        protected Bentley.MstnPlatformNET.AddIn m_currAddin;

        /// <summary>
        /// The constructor sets this to the same object as m_dgnECInstance; subclasses may set it
        /// on its own, since it is protected.
        /// </summary>
        protected Object m_toolObject;

        protected GroupPanelContainer m_grpPanelContainer;
        /// <summary>
        /// Filled by CreatePropertyViews during construction and sorted in place by ShowTool.
        /// </summary>
        protected List<IPropertyView> m_propertyViews;
        #endregion

        /// <summary>
        /// Orders views by ascending Priority, so priorities 3, 1, 2 come out as 1, 2, 3; equal
        /// priorities return 0 and List.Sort is unstable, so their order is not fixed.
        /// </summary>
        private int ViewSorter(IPropertyView x, IPropertyView y)
        {
            if (x.Priority < y.Priority)
                return -1;
            else if (x.Priority > y.Priority)
                return 1;
            else
                return 0;
        }

        /// <summary>
        /// Called from the base constructor, so an override runs before the subclass constructor
        /// body and can rely only on base fields and field initializers.
        /// </summary>
        public abstract void CreatePropertyViews(IList<IPropertyView> propertyViews);

        /// <summary>
        /// Nests group panel container in main panel in the tool strip container's content panel,
        /// all docked to fill; layout stays suspended while the children are added.
        /// </summary>
        private void InitializeComponent()
        {
            
            {
                m_grpPanelContainer = new Bentley.UI.Controls.WinForms.GroupPanel.GroupPanelContainer();            
                // _grpPanel                
                this.m_grpPanelContainer.Visible = true;
                this.m_grpPanelContainer.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
                this.m_grpPanelContainer.Dock = System.Windows.Forms.DockStyle.Fill;
                this.m_grpPanelContainer.Location = new System.Drawing.Point(0, 0);
                this.m_grpPanelContainer.AllowGroupHeaderContextMenuManagement = true;
                this.m_grpPanelContainer.AllowGroupPanelReordering = true;
                this.m_grpPanelContainer.AllowGroupPanelShowHide = true;
                this.m_grpPanelContainer.AllowMultipleOpenGroups = true;                
                this.m_grpPanelContainer.Name = "_grpPanel";

                // 
                // _panelMain
                // 
                m_mainPanel = new System.Windows.Forms.Panel();
                m_mainPanel.Dock = System.Windows.Forms.DockStyle.Fill;
                m_mainPanel.Location = new System.Drawing.Point(0, 0);
                m_mainPanel.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
                m_mainPanel.Dock = System.Windows.Forms.DockStyle.Fill;
                m_mainPanel.Margin = new System.Windows.Forms.Padding(4);
                m_mainPanel.Name = "_panelMain";
                m_mainPanel.Size = new System.Drawing.Size(500, 620);
                m_mainPanel.TabIndex = 0;
                // 
                // _toolStripContainer
                // 
                m_toolStripContainer = new System.Windows.Forms.ToolStripContainer();
                // 
                // _toolStripContainer.ContentPanel
                // 
                m_toolStripContainer.ContentPanel.Margin = new System.Windows.Forms.Padding(4);
                m_toolStripContainer.ContentPanel.Size = new System.Drawing.Size(389, 296);
                m_toolStripContainer.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
                m_toolStripContainer.Dock = System.Windows.Forms.DockStyle.Fill;
                m_toolStripContainer.Location = new System.Drawing.Point(0, 0);
                m_toolStripContainer.Margin = new System.Windows.Forms.Padding(4);
                m_toolStripContainer.Name = "_toolStripContainer";
                m_toolStripContainer.Size = new System.Drawing.Size(320, 650);
                m_toolStripContainer.TabIndex = 0;
                m_toolStripContainer.Text = "toolStripContainer1";
                m_toolStripContainer.AutoScroll = true;
                m_toolStripContainer.ContentPanel.SuspendLayout();
                m_toolStripContainer.SuspendLayout();
                
                // 
                // _panel
                // 
                this.m_mainPanel.Controls.Add(this.m_grpPanelContainer);
                // 
                // _toolStripContainerToolMain.ContentPanel
                // 
                this.m_toolStripContainer.ContentPanel.Controls.Add(this.m_mainPanel);
                this.m_toolStripContainer.ContentPanel.ResumeLayout(false);
                this.m_toolStripContainer.ResumeLayout(false);
                this.m_toolStripContainer.PerformLayout();
                this.Controls.Add(this.m_toolStripContainer);
            }
        }

        /// <summary>
        /// The DgnEC instance is stored both as m_dgnECInstance and as m_toolObject; if any step
        /// throws, the finally block disposes the base and the exception still propagates.
        /// </summary>
        public AbstractPropertyContainer(Bentley.ModelingFramework.Interfaces.IDgnECInstance toolDgnECObject, Bentley.MstnPlatformNET.AddIn msApp, string title, System.Drawing.Icon icon, ModelingFramework.Interfaces.IPropertyContainerSerialization propContainerSerialization)
        {
            bool constructOK = false;
            try
            {
                // Runs first so that m_grpPanelContainer and the other controls exist before the
                // subclass builds its views.
                InitializeComponent();

                m_title = title;
                m_icon = icon;
                
                m_propertyViews = new List<IPropertyView>();

                m_currAddin = msApp;

                m_dgnECInstance = toolDgnECObject;
                m_toolObject = toolDgnECObject;

                m_propertyContainerSerialization = propContainerSerialization;

                CreatePropertyViews(m_propertyViews);

                // An empty title leaves the window text unchanged; a null title throws here and
                // the finally block disposes the window.
                if (title.Length > 0)
                {
                    this.Text = title;
                }

                // without a valid instance there are no property changes to listen to
                if (m_dgnECInstance != null)
                {
                    m_dgnECInstance.EcInstance.ECPropertyValueChanged += new Bentley.ECObjects.Instance.ECPropertyValueChangedHandler(OnECPropertyValueChanged);
                }

                constructOK = true;
            }
            finally
            {
                if (! constructOK)
                {
                    // Calls the base directly because subscribing is the last step that can fail,
                    // so on failure there is no handler for the override's Dispose to remove.
                    base.Dispose(true);
                }
            }
        }

        /// <summary>
        /// Builds no controls and leaves every field at its default without calling
        /// CreatePropertyViews; ShowTool and GetControls use m_propertyViews and
        /// m_grpPanelContainer, which stay null here.
        /// </summary>
        protected AbstractPropertyContainer()
        {
        }
        
        [HandleProcessCorruptedStateExceptions]
        protected override void Dispose(bool disposing)
        {
            if (true == disposing)
            {
                try
                {
                    // The instance outlives the window, so it stops calling into it first.
                    if (m_dgnECInstance != null)
                    {
                        // Removing a fresh delegate works because delegates compare equal when
                        // target and method match.
                        m_dgnECInstance.EcInstance.ECPropertyValueChanged -= new Bentley.ECObjects.Instance.ECPropertyValueChangedHandler(OnECPropertyValueChanged);
                    }

                    // The tool strip container goes next, and the base call sits in finally so it
                    // runs even if that teardown throws.
                    this.DisposeToolStripContainer();
                }
                finally
                {
                    // Call the base dispose now
                    base.Dispose(true);
                }
            }
            else
            {
                // Finalizer path: only base cleanup runs, since other managed objects may already
                // be finalized.
                base.Dispose(false);
            }
        }
        
        /// <summary>
        /// Disposing the tool strip container also disposes its child controls, including the main
        /// panel and group panel container; the null check covers the parameterless constructor.
        /// </summary>
        private void DisposeToolStripContainer()
        {
            if (null != m_toolStripContainer)
            {
                m_toolStripContainer.Dispose();
            }
        }
        
        #region IPropertyContainer Methods

        /// <summary>
        /// Shows the views in Priority order, each group panel view's control under its title,
        /// hands instance changes on to those views, and attaches the window to the host.
        /// </summary>
        public virtual void ShowTool()
        {
            // Sorting here, not at construction, lets views added after construction still appear
            // in Priority order.
            m_propertyViews.Sort(ViewSorter);

            foreach (IPropertyView propertyView in m_propertyViews)
            {
                // Views that are not AbstractGroupPanelView stay in the list but get no panel and
                // no ECInstanceChanged handler.
                AbstractGroupPanelView groupPanelView = propertyView as AbstractGroupPanelView;
                if (null != groupPanelView)
                {
                    m_grpPanelContainer.AddGroupPanel(groupPanelView.Title, groupPanelView.InnerControl);
                    this.ECInstanceChanged += new EventHandler<ECInstanceChangedEventArgs>(groupPanelView.OnECInstanceChanged);
                }
            }

            // CloseTool removes the load and shown handlers and clears the flag.
            if (false == s_eventsRegistered)
            {
                this.Load += new System.EventHandler(this.OnLoad);
                this.Shown += new System.EventHandler(this.OnShown);
                s_eventsRegistered = true;
            }

            // The icon is set before attaching so the hosted window shows it from the start.
            this.Icon = m_icon;
            this.AttachToHost(m_currAddin);
            this.Show();
        }

        /// <summary>
        /// Uses the DgnEC instance's class name, else the tool object's class definition name, else
        /// throws NullReferenceException; OnLoad and OnClosing use this value as the serialization
        /// key.
        /// </summary>
        public virtual String ClassName
        {
            get
            {
                    if (null != m_dgnECInstance)
                    {
                        return m_dgnECInstance.ClassName;
                    }
                    else
                    {
                        Bentley.ECObjects.Instance.IECInstance toolObject = ToolObject as Bentley.ECObjects.Instance.IECInstance;
                        if (null != toolObject)
                        {
                            return toolObject.ClassDefinition.Name;
                        }
                        else
                        {
                            throw new NullReferenceException("ClassName");
                        }
                    }
            }
        }

        public virtual Bentley.ModelingFramework.Interfaces.IDgnECInstance DgnECObject
        {
            get
            {
                return m_dgnECInstance;
            }
        }

        /// <summary>
        /// Same fallback order as ClassName: DgnEC instance, then tool object as IECInstance, then
        /// NullReferenceException.
        /// </summary>
        public virtual Bentley.ECObjects.Instance.IECInstance EcInstance
        {
            get
            {
                    if (null != m_dgnECInstance)
                    {
                        return m_dgnECInstance.EcInstance;
                    }
                    else
                    {
                        Bentley.ECObjects.Instance.IECInstance toolObject = ToolObject as Bentley.ECObjects.Instance.IECInstance;
                        if (null != toolObject)
                        {
                            return toolObject;
                        }
                        else
                        {
                            throw new NullReferenceException("EcInstance");
                        }
                    }

            }
        }

        /// <summary>
        /// Same fallback as ClassName, returning the schema of whichever instance is found.
        /// </summary>
        public virtual Bentley.ECObjects.Schema.IECSchema ECSchema
        {
            get
            {
                    if (null != m_dgnECInstance)
                    {
                        return m_dgnECInstance.Schema;
                    }
                    else
                    {
                        Bentley.ECObjects.Instance.IECInstance toolObject = ToolObject as Bentley.ECObjects.Instance.IECInstance;
                        if (null != toolObject)
                        {
                            return toolObject.ClassDefinition.Schema;
                        }
                        else
                        {
                            throw new NullReferenceException("ECSchema");
                        }
                    }
            }
        }

        public virtual Bentley.ModelingFramework.Interfaces.IPropertyContainerSerialization Serialization
        {
            get
            {
                return m_propertyContainerSerialization;
            }
            set
            {
                m_propertyContainerSerialization = value;
            }
        }
        
            
        /// <summary>
        /// Neither reading nor writing is supported; both throw NotSupportedException.
        /// </summary>
        public virtual ModelingFramework.Interfaces.IToolStateInstanceContainer ToolStateInstanceContainer
        {
            get
            {
                throw (new NotSupportedException());
            }
            set
            {
                throw (new NotSupportedException());
            }
        }

        /// <summary>
        /// Call after the instance has been changed, so we listen to new property change events
        /// </summary>
        public virtual void ResetECInstance()
        {
            // Subscribes to whatever EcInstance the stored DgnEC instance returns now; it does
            // nothing when there is no DgnEC instance.
            if (m_dgnECInstance != null)
                m_dgnECInstance.EcInstance.ECPropertyValueChanged += new Bentley.ECObjects.Instance.ECPropertyValueChangedHandler(OnECPropertyValueChanged);
        }

        /// <summary>
        /// ShowTool subscribes each group panel view's OnECInstanceChanged to this event.
        /// </summary>
        public virtual event EventHandler<Bentley.ModelingFramework.Interfaces.ECInstanceChangedEventArgs> ECInstanceChanged;
        
        protected virtual void raise_ECInstanceChanged(object sender, Bentley.ModelingFramework.Interfaces.ECInstanceChangedEventArgs e)
        {
            // Copying the delegate to a local keeps it from becoming null between the check and
            // the call if a handler is removed meanwhile.
            EventHandler<Bentley.ModelingFramework.Interfaces.ECInstanceChangedEventArgs> handler = this.ECInstanceChanged;

            if (handler != null)
            {
                handler(sender, e);
            }
        }

        public virtual event EventHandler<Bentley.ModelingFramework.Interfaces.ECSchemaChangedEventArgs> ECSchemaChanged;

        protected virtual void raise_ECSchemaChanged(object sender, Bentley.ModelingFramework.Interfaces.ECSchemaChangedEventArgs e)
        {
            EventHandler<Bentley.ModelingFramework.Interfaces.ECSchemaChangedEventArgs> handler = this.ECSchemaChanged;

            if (handler != null)
            {
                handler(sender, e);
            }
        }

        public virtual event EventHandler<Bentley.ECObjects.Instance.ECPropertyValueChangedEventArgs> PropertyValueChanged;
        
        protected virtual void raise_PropertyValueChanged(object sender, Bentley.ECObjects.Instance.ECPropertyValueChangedEventArgs e)
        {
            EventHandler<Bentley.ECObjects.Instance.ECPropertyValueChangedEventArgs> handler = this.PropertyValueChanged;

            if (handler != null)
            {
                handler(sender, e);
            }
        }
        /// <summary>
        /// Raises PropertyValueChanged first, then ECInstanceChanged built from the changed value's
        /// owning instance; both pass on the original sender, not this window.
        /// </summary>
        public virtual void OnECPropertyValueChanged(object sender, Bentley.ECObjects.Instance.ECPropertyValueChangedEventArgs args)
        {
            // notify all of our clients about what has happened.. so they can resert themselves..
            raise_PropertyValueChanged(sender, args);

            ECInstanceChangedEventArgs ecInstanceChangedEventArgs = new ECInstanceChangedEventArgs(args.PropertyValue.Instance);
            raise_ECInstanceChanged(sender, ecInstanceChangedEventArgs);
        }

        /// <summary>
        /// Returns the inner control of each group panel view in list order, which after ShowTool
        /// is Priority order; it returns an empty list when there are none.
        /// </summary>
        public virtual List<Control> GetControls(List<IPropertyView> propertyViews)
        {
            List<Control> allSubControls = new List<Control>();

            foreach (IPropertyView propertyView in propertyViews)
            {
                if (propertyView is AbstractGroupPanelView)
                {
                    AbstractGroupPanelView groupPanelView = (AbstractGroupPanelView)propertyView;
                    allSubControls.Add(groupPanelView.InnerControl);
                }
            }

            return allSubControls;
        }
        /// <summary>
        /// Runs this class's OnClosing with UserClosing arguments whose Cancel starts false; an
        /// override that sets Cancel leaves the window open, with state already saved.
        /// </summary>
        public virtual void CloseTool()
        {
            System.Windows.Forms.FormClosingEventArgs formClosingEventArgs = new FormClosingEventArgs(CloseReason.UserClosing, false);
            this.OnClosing(this, formClosingEventArgs);

            if (false == formClosingEventArgs.Cancel)
            {
                this.Close();
                this.DetachFromMicroStation();
                this.Shown -= new System.EventHandler(this.OnShown);
                this.Load -= new System.EventHandler(this.OnLoad);
                // Clearing the flag lets the next ShowTool, on any instance, add the load and
                // shown handlers again.
                s_eventsRegistered = false;
                System.Windows.Forms.FormClosedEventArgs formClosedEventArgs = new FormClosedEventArgs(CloseReason.UserClosing);
                this.OnClosed(this, formClosedEventArgs);
            }
        }
        #endregion
        #region IPropertyContainer Event Handlers        

        // Accesor for our ToolObject, set at construction, and provides a simple class to tell what component this is used for
        public virtual Object ToolObject
        {
            get
            {
                return m_toolObject;
            }
        }

        /// <summary>
        /// Restores saved control state for the group panel views, keyed by ClassName, which throws
        /// if there is neither a DgnEC instance nor an IECInstance tool object.
        /// </summary>
        public virtual void OnLoad(Object sender, EventArgs e)
        {
            if (null != Serialization)
            {
                Serialization.Deserialize(GetControls(m_propertyViews), ClassName);
            }
        }

        /// <summary>
        /// Empty hook that subclasses may override.
        /// </summary>
        public virtual void OnShown(Object sender, EventArgs e)
        {
        }


        /// <summary>
        /// Saves control state keyed by ClassName; CloseTool calls it before closing.
        /// </summary>
        public virtual void OnClosing(object sender, FormClosingEventArgs e)
        {
            if (null != Serialization)
            {
                Serialization.Serialize(GetControls(m_propertyViews), ClassName);
            }

        }

        /// <summary>
        /// Empty hook that CloseTool calls after closing and detaching.
        /// </summary>
        public virtual void OnClosed(object sender, FormClosedEventArgs e)
        {
        }
        #endregion

        #region IEventHookHandler Members

        /// <summary>
        /// Returns the single application type "MicrostationEvents".
        /// </summary>
        public virtual string[] ApplicationTypes
        {
            get
            {
                return new string[] { "MicrostationEvents" };
            }
        }

        /// <summary>
        /// Returns false in every case and leaves returnCode untouched; for the new design file
        /// hook it only checks that args has the expected type.
        /// </summary>
        public virtual bool EventCallback(string application, int hookCode, object args, ref int returnCode)
        {
            if (hookCode == (int)MicrostationTools.MicrostationEvents.NewDesignFileEvent)
            {
                MicrostationTools.NewDesignFileEvent newDesignFileEvent = args as MicrostationTools.NewDesignFileEvent;

                if (null == newDesignFileEvent)
                    return false;
            }

            return false;
        }

        #endregion

        /// <summary>
        /// Empty in the base; subclasses may override it to refresh their views.
        /// </summary>
        public virtual void RefreshPropertyViews()
        {
        }
    }
}
