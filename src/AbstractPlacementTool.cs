/*
 * Provides a base for interactive placement tools, and reports the start and end of placement
 * through events. Start stores the instance and add-in, installs the tool, begins dynamics and
 * then raises OnStartPlacementEvent. Exit ends dynamics, leaves the tool and then raises
 * OnEndPlacementEvent. On install, DefinePropertyViews supplies a property panel that is shown and
 * kept in m_propertyContainer until cleanup closes it. A reset click simply calls Exit, so a reset
 * both stops placement and fires the end event.
 */
using System;
using System.Linq;
using System.Runtime.InteropServices;
//mf
using Bentley.ModelingFramework.Interfaces;
//mstn
using Bentley.DgnPlatformNET;
using Bentley.MstnPlatformNET;

namespace Bentley.ModelingFramework.UI
{
    public abstract class AbstractPlacementTool : DgnPrimitiveTool, IPlacementTool

    {
        private IDgnECInstance                      m_dgnInstance;
        private Bentley.MstnPlatformNET.AddIn       m_toolAddin;

    
        //definitions
        protected bool                              m_creationCalled;

        protected IPropertyContainer                m_propertyContainer;

        protected abstract IPropertyContainer DefinePropertyViews();
       
        public abstract void Rebuild();

        //tool life-cycle action, protected internal as should be used only from derived classes
        [return: MarshalAs(UnmanagedType.U1)]
        protected internal override bool OnResetButton(DgnButtonEvent ev)
        {
            // The panel is not closed here; OnCleanup closes it.
            Exit();
            return true;
        }

       

        [return: MarshalAs(UnmanagedType.U1)]
        protected internal override bool OnInstall()
        {
            PropertyViewsContainer = DefinePropertyViews();
            // If DefinePropertyViews returns null, placement runs with no panel.
            if( null != PropertyViewsContainer) PropertyViewsContainer.ShowTool();
            return base.OnInstall();
        }

       
       

        protected internal override void OnCleanup()
        {
            if(null != m_propertyContainer)
            {
                m_propertyContainer.CloseTool();
                // Setting the field to null after closing means a later cleanup finds nothing to
                // close.
                m_propertyContainer = null;
            }
        }

        public AbstractPlacementTool(Int32 cmdNumber, Int32 cmdName, Int32 prompt)
            : base(cmdNumber, cmdName)
        {
            bool succeeded = false;
            try
            {
                m_creationCalled       = false;
                m_propertyContainer    = null;
                succeeded              = true;
            }
            finally
            {
                if (!succeeded)
                {
                    base.Dispose(true);
                }
            }
        }

        public AbstractPlacementTool(Int32 cmdNumber)
            : base(cmdNumber, 0)
        {
        }

        public AbstractPlacementTool(AbstractPlacementTool baseTool)
            : base(0, 0)
        {
        }

        public AbstractPlacementTool()
            : base(0, 0)
        {
        }

        public virtual IPropertyContainer PropertyViewsContainer
        {
            get { return m_propertyContainer; }
            set { m_propertyContainer = value ; }
        }

        public virtual IDgnECInstance DgnECObject
        {
            get { return m_dgnInstance; }
        }

        public virtual AddIn MicroStationApp
        {
            get { return m_toolAddin; }
        }

        public virtual void Start(IDgnECInstance baseObject, AddIn msApp)
        {
            if (null == baseObject)
            {
                throw new ArgumentNullException("baseObject, cannot proceed with Placement");
            }

            // These are stored before InstallTool so that code run during installation can already
            // read DgnECObject and MicroStationApp.
            m_toolAddin = msApp;
            m_creationCalled = true;
            m_dgnInstance = baseObject;

            base.InstallTool();

            // Dynamics begin after the tool is installed and before listeners are told, so start
            // handlers run with dynamics already on.
            base.BeginDynamics();

            // Both events are raised with a null sender and null arguments, so handlers must not
            // rely on either.
            raise_OnStartPlacementEvent(null, null);
        }

        public virtual void Exit()
        {
            base.EndDynamics();
            ExitTool();

            // The end event fires after the tool has exited, whether Exit came from a reset click
            // or from a direct call.
            raise_OnEndPlacementEvent(null, null);
        }

        public virtual event PlacementEventDelegate OnEndPlacementEvent;

        protected virtual void raise_OnEndPlacementEvent(Object sender, PlacementEventArgs e)
        {
            // Copying the delegate first means that a handler removed between the null check and
            // the call cannot cause a null invocation.
            PlacementEventDelegate evt = this.OnEndPlacementEvent;
            if (evt != null)
            {
                evt(sender, e);
            }
        }

        public virtual event PlacementEventDelegate OnStartPlacementEvent;

        protected virtual void raise_OnStartPlacementEvent(Object sender, PlacementEventArgs e)
        {
            // This uses the same copy-then-check pattern as the end event.
            PlacementEventDelegate evt = this.OnStartPlacementEvent;
            if (evt != null)
            {
                evt(sender, e);
            }
        }


        public virtual void ShowCommand(String cmdName)
        {
            MessageCenter.Instance.StatusCommand = cmdName;
        }

        public virtual void ShowPrompt(String cmdPrompt)
        {
            MessageCenter.Instance.StatusPrompt = cmdPrompt;
        }
    }
}
