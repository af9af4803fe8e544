using System;
using Bentley.MstnPlatformNET;

namespace Bentley.ModelingFramework.Interfaces
{
    /// <summary>
    /// A tool that modifies an instance while its property panel is shown.
    /// </summary>
    public interface IModifyTool
    {
        IPropertyContainer PropertyViewsContainer { get; set; }

        IDgnECInstance DgnECObject { get; }

        AddIn MicroStationApp { get; }

        void Start(IDgnECInstance baseObject, AddIn msApp);

        void Exit();

        void ShowCommand(String cmdName);

        void ShowPrompt(String cmdPrompt);
    }
}
