using System;
using Bentley.ModelingFramework.System;
using Bentley.ModelingFramework.Interfaces;
using Bentley.ModelingFramework.MicroStationTools;
using Microsoft.Win32;
using System.Windows.Forms;
using Bentley.MstnPlatformNET;
using Bentley.GeometryNET;
using Bentley.DgnPlatformNET.Elements;
using Bentley.ECObjects.IO;
using Bentley.ECObjects.Helpers;
using Bentley.ECObjects.Instance;
using Bentley.ECObjects.Schema;

using Bentley.DgnPlatformNET;
using Bentley.ECPointerNET;
using Bentley.ECObjects.XML;
using Bentley.DgnPlatformNET.DgnEC;
using Bentley.MstnPlatformNET.WinForms;
using Bentley.EC.Persistence.Query;
using Bentley.ECClient;
using Bentley.EC.Persistence.Operations;
using Bentley.ECObjects.DataAccess;
using Bentley.ECObjects.Query;
using Actions = Bentley.MstnPlatformNET.Actions;
using Keyin = Bentley.MstnPlatformNET.KeyinAction;
using TF = Bentley.MstnPlatformNET.TextInformationField;
using Bentley.ModelingFramework.Resources;
using Bentley.ECObjects.UI;
using Bentley.Properties;

namespace Bentley.ModelingFramework.UI
{
    /// <summary>
    /// Base placement tool. The property panel is built on install and closed on reset or cleanup.
    /// </summary>
    public abstract class AbstractControlPlacementTool : DgnPrimitiveTool, IPlacementTool
    {
 
        private IDgnECInstance m_dgnInstance;
		private AddIn m_toolAddin;


        protected bool m_creationCalled;
        protected IPropertyContainer m_propertyContainer;

        

        /// <summary>
        /// Called on every install. A null result means no property panel is shown.
        /// </summary>
        protected abstract IPropertyContainer DefinePropertyViews();
        public abstract void Rebuild();

		/// <summary>
		/// Exit runs before the panel is closed. The later null check still applies if an Exit
		/// handler has already cleared the container.
		/// </summary>
		protected internal override bool OnResetButton(DgnButtonEvent ev)
			{
			Exit();
			if (null != m_propertyContainer) {
				m_propertyContainer.CloseTool();
				m_propertyContainer = null; 
				}

                       
			return true;
			}

        /// <summary>
        /// The property container is replaced each time, so a panel from an earlier install that
        /// was never closed is dropped without CloseTool.
        /// </summary>
        protected internal override bool OnInstall()
        {
			
			PropertyViewsContainer = DefinePropertyViews();
			
			if (null != m_propertyContainer) m_propertyContainer.ShowTool();
            
			    
			return base.OnInstall();
			}

		
        /// <summary>
        /// Clears the container after closing it, so a later reset or cleanup does not close the
        /// same panel twice.
        /// </summary>
        protected internal override void OnCleanup() 
        {
			if (null != m_propertyContainer) {
				m_propertyContainer.CloseTool();
				m_propertyContainer = null; 
				}
 			
            // 
            // Base tools should call this to do anything that MicroStation needs
            // to do. NOTE: Do not change tools or switch commands from within a
            // call back !
            //
            EndDynamics();
        }

        
        /// <summary>
        /// The prompt argument is ignored. If the body throws, the base tool is disposed.
        /// </summary>
        public AbstractControlPlacementTool(int cmdNumber, int cmdName, int prompt) : base(cmdNumber, cmdName)
		{
				bool shouldDisposeOnThrow = true;
          try
                      {
                      m_creationCalled = false;
                      m_propertyContainer = null;
                      shouldDisposeOnThrow = false;
                      }
          finally
                      {
                      if (shouldDisposeOnThrow)
                                  base.Dispose(true);
                      }        
            }

  
		public AbstractControlPlacementTool(int cmdNumber) : base(cmdNumber, 0) { }

		 

        
		/// <summary>
		/// baseTool is ignored, and command number and name are both 0.
		/// </summary>
		public AbstractControlPlacementTool(AbstractControlPlacementTool baseTool) : base(0, 0) { }
		public AbstractControlPlacementTool() : base(0, 0) { }
	

        /// <summary>
		/// IPlacementTool
		/// </summary>

		public virtual IPropertyContainer PropertyViewsContainer
            {
            get { return m_propertyContainer; }
            set 
                {
                m_propertyContainer = value;
                }
            }

		public virtual IDgnECInstance DgnECObject
		{
		  get {
			  	return m_dgnInstance;
      			}
		}

		public virtual AddIn MicroStationApp
			{
				get { return m_toolAddin; }
			}


        /// <summary>
        /// Installs the placement tool for the given instance, begins dynamics and raises OnStartPlacementEvent.
        /// </summary>
        /// <param name="baseObject">The instance to place; must not be null.</param>
        /// <param name="msApp">The add-in that owns the tool.</param>
		public virtual void Start(IDgnECInstance baseObject, AddIn msApp)
			{
			// The exception's parameter name is set to a whole sentence, not to the argument name.
			if (null ==baseObject) {
				throw new ArgumentNullException("baseObject, cannot proceed with Placement");
				}

				// State is stored before InstallTool, because OnInstall calls DefinePropertyViews,
				// which can read DgnECObject and MicroStationApp.
				m_toolAddin = msApp;
                m_creationCalled = true;
                m_dgnInstance = baseObject;

				InstallTool();
				BeginDynamics();

 			// Handlers receive null for both sender and args.
 			raise_OnStartPlacementEvent(null,null);
			}


        /// <summary>
        /// This invocation should be called to end the placement mode. 
        /// </summary>
        public virtual void Exit() {
			// Dynamics end before the tool exits. The end event is raised even when no placement
			// was started.
			EndDynamics();
			ExitTool();

 			raise_OnEndPlacementEvent(null, null);
			}

        /// <summary>
        /// Raised when the placement mode ends.
        /// </summary>
	public virtual event PlacementEventDelegate OnEndPlacementEvent;

        protected virtual void raise_OnEndPlacementEvent(object sender, PlacementEventArgs e)
            {
            PlacementEventDelegate handler = OnEndPlacementEvent;
            if (null != handler)
                handler(sender, e);
            }

        /// <summary>
        /// hook into this when the placement tool is installed meaning placement mode is initiated
        /// so that it can do any event processing it needs to get ready to place
        /// </summary>
	public virtual event PlacementEventDelegate OnStartPlacementEvent;

        protected virtual void raise_OnStartPlacementEvent(object sender, PlacementEventArgs e)
            {
            PlacementEventDelegate handler = OnStartPlacementEvent;
            if (null != handler)
                handler(sender, e);
            }


        /// <summary>
        /// Shows the command name in the status bar.
        /// </summary>
        /// <param name="cmdName">command name to show</param>
		public virtual void ShowCommand(string cmdName ) 
			{
                    MessageCenter.Instance.StatusCommand = cmdName;
			}
            /// <summary>
            /// Shows the prompt in the status bar.
            /// </summary>
            /// <param name="cmdPrompt">prompt to show</param>
        public virtual void ShowPrompt(string cmdPrompt) 
			{
                        MessageCenter.Instance.StatusPrompt = cmdPrompt;
			}
    }
}
