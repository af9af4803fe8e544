/*
 * Base for an interactive modify tool that edits one DgnEC instance. A caller passes the instance
 * and add-in to Start, which stores them and installs the tool. On install, the subclass's
 * DefinePropertyViews supplies the property container, which is shown at once. A reset click or
 * cleanup closes that container and drops the reference, and a reset then exits the tool.
 */
using Bentley.Geometry;
using Bentley.ModelingFramework.Interfaces;
using Bentley.MstnPlatformNET;
using System;
using System.Windows.Forms;
using Bentley.MstnPlatformNET.MathUtilities;
using Bentley.DgnPlatformNET.Elements;
using Bentley.ECObjects.Schema;
using Bentley.ECPointerNET;
using Bentley.ModelingFramework.MicroStationTools;
using Bentley.ECObjects.Instance;
using Bentley.ModelingFramework.UI;
using Bentley.GeometryNET;
using Bentley.ModelingFramework.System;

using Bentley.DgnPlatformNET;
using Bentley.ECObjects.XML;
using Bentley.DgnPlatformNET.DgnEC;
using Bentley.ECPlatformNET;

namespace Bentley.ModelingFramework.UI
    {
    public abstract class AbstractControlModifyTool : DgnPrimitiveTool, IModifyTool
        {
     
     /// <summary>
     /// Set only by Start and null until then, so DgnECObject returns null on a tool that was never
     /// started.
     /// </summary>
     private IDgnECInstance m_dgnInstance;
		private AddIn m_toolAddin;

   
    protected bool m_creationCalled;
    protected IPropertyContainer m_propertyContainer;
    


    protected abstract IPropertyContainer DefinePropertyViews();
    public abstract void Rebuild();
          

protected internal override bool OnInstall()
        {

		// Goes through the virtual property setter, so an override of PropertyViewsContainer sees
		// the new container; a null result means no views are shown.
		PropertyViewsContainer = DefinePropertyViews();
			
		if (null != PropertyViewsContainer) PropertyViewsContainer.ShowTool();
        
			
		return base.OnInstall();
        }


		protected internal override bool OnResetButton (DgnButtonEvent ev)
			{
			// The field is nulled after closing so a later OnCleanup finds nothing and does not
			// call CloseTool a second time.
			if (null != m_propertyContainer) {
				m_propertyContainer.CloseTool();
				m_propertyContainer = null; 
				}

			Exit();
			return true;  
			}

		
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
      
        public AbstractControlModifyTool(int cmdNumber, int cmdName, int prompt) : base(cmdNumber, cmdName)
		{
				// Stays true only if an assignment throws; the finally block then disposes the
				// base tool instead of leaving it half built.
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

		/// <summary>
		/// These overloads pass 0 for any numbers not given and set no fields, so m_creationCalled
		/// and m_propertyContainer keep their default false and null; the baseTool argument is not
		/// read.
		/// </summary>
		public AbstractControlModifyTool(int cmdNumber) : base(cmdNumber, 0) { }
		public AbstractControlModifyTool(AbstractControlModifyTool baseTool) : base(0, 0) { }
		public AbstractControlModifyTool() : base(0, 0) { }

        /// <summary>
		/// IModifyTool
		/// </summary>

		public virtual IPropertyContainer PropertyViewsContainer
            {
            get { return m_propertyContainer; }
            set 
                {
                m_propertyContainer = value;
                }
            }

        /// <summary>
        /// IModifyTool
        /// </summary>

        public virtual IDgnECInstance DgnECObject
		{
		  get {
			  	return m_dgnInstance;
      			}
		}

        /// <summary>
        /// IModifyTool
        /// </summary>

		public virtual AddIn MicroStationApp
			{
				get { return m_toolAddin; }
			}

        
        /// <summary>
        /// IModifyTool
        /// </summary>
		public virtual void Start( IDgnECInstance baseObject , AddIn msApp)
			{
			
			// Checked before any field is set, so a null instance leaves the tool's stored state
			// untouched and nothing is installed.
			if (null ==baseObject) {
				throw new ArgumentNullException("baseObject, cannot proceed with Placement");
				}

				m_toolAddin = msApp;
                m_creationCalled = true;
                m_dgnInstance = baseObject;

				// Fields are stored first so DgnECObject and MicroStationApp already hold the new
				// values when installation calls OnInstall and DefinePropertyViews.
				InstallTool();

            
			
			}

        /// <summary>
        /// IModifyTool
        /// </summary>
        public virtual void Exit() 
			{
			ExitTool();

			}


        /// <summary>
        /// IModifyTool
        /// </summary>
        public virtual void ShowCommand(string cmdName ) 
			{
                    MessageCenter.Instance.StatusCommand = cmdName;

			}
        /// <summary>
        /// IModifyTool
        /// </summary>
        public virtual void ShowPrompt(string cmdPrompt) 
			{
            MessageCenter.Instance.StatusPrompt = cmdPrompt;
			}
    }
}
