/*
 * Provides a base for interactive modify tools that work on one existing instance. A caller passes
 * the instance and the add-in to Start, which stores them and installs the tool. On install,
 * DefinePropertyViews supplies a property panel, which is shown at once and kept in
 * m_propertyContainer. A reset click or the tool's cleanup closes that panel and clears the field,
 * and cleanup also ends dynamics. Exit itself only leaves the tool, so closing the panel depends
 * on those two paths.
 */
using System;
using System.Runtime.InteropServices;
//mf
using Bentley.ModelingFramework.Interfaces;
//mstn
using Bentley.DgnPlatformNET;
using Bentley.MstnPlatformNET;


namespace Bentley.ModelingFramework.UI
{
    public abstract class AbstractModifyTool : DgnPrimitiveTool, IModifyTool

    {
        /// <summary>
        /// Only Start sets this field, so it stays null until Start has run.
        /// </summary>
        private IDgnECInstance              m_dgnInstance;
        private Bentley.MstnPlatformNET.AddIn       m_toolAddin;

        //definitions
        protected bool                                      m_creationCalled;
        /// <summary>
        /// Holds the panel shown on install; reset and cleanup close it and set it to null, so a
        /// second close is skipped.
        /// </summary>
        protected IPropertyContainer                        m_propertyContainer;

        protected abstract IPropertyContainer DefinePropertyViews();
        public abstract void Rebuild();

        /// <summary>
        /// The bool is returned to the native tool host as a one-byte value.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        protected internal override bool OnInstall()
        {
            // If DefinePropertyViews returns null, the tool runs with no panel.
            PropertyViewsContainer = DefinePropertyViews();
            if (null != PropertyViewsContainer) PropertyViewsContainer.ShowTool();
            return base.OnInstall();
        }

        [return: MarshalAs(UnmanagedType.U1)]
        protected internal override bool OnResetButton(DgnButtonEvent ev)
        {
            if (null != m_propertyContainer)
            {
                // Clearing the field after closing keeps OnCleanup from closing the same panel
                // again.
                m_propertyContainer.CloseTool();
                m_propertyContainer = null;
            }
            Exit();
            // Returning true marks the reset click as handled.
            return true;
        }

        protected internal override void OnCleanup()
        {
            if (null != m_propertyContainer)
            {
                m_propertyContainer.CloseTool();
                m_propertyContainer = null;
            }
            // Cleanup ends dynamics as well as closing the panel, even if the panel was already
            // closed by a reset.
            EndDynamics();

        }

        public AbstractModifyTool(Int32 cmdNumber, Int32 cmdName, Int32 prompt) :
            base(cmdNumber, cmdName)
        {
            bool succeeded = false;
            try
            {
                m_creationCalled    = false;
                m_propertyContainer = null;
                succeeded = true;
            }
            finally
            {
                if (!succeeded)
                {
                    Dispose(true);
                }
            }
        }

        public AbstractModifyTool(Int32 cmdNumber) :
            base(cmdNumber, 0)
        {
        }

        public AbstractModifyTool(AbstractModifyTool baseTool) :
            base(0, 0)
        {
        }

        public AbstractModifyTool() :
            base(0, 0)
        {
        }

        public virtual IPropertyContainer PropertyViewsContainer
        {
            get { return m_propertyContainer; }
            set { m_propertyContainer = value; }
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

            // The fields are stored before InstallTool so that code run during installation, such
            // as a DefinePropertyViews override, can already read DgnECObject and MicroStationApp.
            m_toolAddin      = msApp;
            m_creationCalled = true;
            m_dgnInstance    = baseObject;

            base.InstallTool();
        }


        public virtual void Exit()
        {
            ExitTool();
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
