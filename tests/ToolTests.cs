/*
 * Four tool subclasses each build a BeamContainer as their panel and keep it in Panel, so the
 * tests can inspect it. RunTool drives each tool through the same sequence. A null instance must
 * throw before anything is installed. A real instance installs the tool and shows the panel, and
 * the status bar takes the command and the prompt. The host's reset click then ends the tool, with
 * the panel disposed and detached. The placement tools are also watched for their start and end
 * events. The modify tools must close their panel while still active, and the placement tools only
 * after leaving.
 */
using System;
using System.Collections.Generic;
using Bentley.DgnPlatformNET;
using Bentley.ModelingFramework.Interfaces;
using Bentley.ModelingFramework.UI;
using Bentley.MstnPlatformNET;
using Xunit;

namespace Bentley.ModelingFramework.Tests
{
    public class PlacementTool : AbstractPlacementTool
    {
        public BeamContainer Panel;

        /// <summary>
        /// Panel is assigned in the return, so it holds the very container the base class receives.
        /// It stays null until DefinePropertyViews runs, which RunTool checks after the refused
        /// start.
        /// </summary>
        protected override IPropertyContainer DefinePropertyViews()
        {
            return Panel = new BeamContainer(DgnECObject, MicroStationApp);
        }

        public override void Rebuild()
        {
        }
    }

    public class ControlPlacementTool : AbstractControlPlacementTool
    {
        public BeamContainer Panel;

        protected override IPropertyContainer DefinePropertyViews()
        {
            return Panel = new BeamContainer(DgnECObject, MicroStationApp);
        }

        public override void Rebuild()
        {
        }
    }

    public class ModifyTool : AbstractModifyTool
    {
        public BeamContainer Panel;

        protected override IPropertyContainer DefinePropertyViews()
        {
            return Panel = new BeamContainer(DgnECObject, MicroStationApp);
        }

        public override void Rebuild()
        {
        }
    }

    public class ControlModifyTool : AbstractControlModifyTool
    {
        public BeamContainer Panel;

        protected override IPropertyContainer DefinePropertyViews()
        {
            return Panel = new BeamContainer(DgnECObject, MicroStationApp);
        }

        public override void Rebuild()
        {
        }
    }

    public class ToolTests
    {
        /// <summary>
        /// Refuses a null instance, starts with the panel shown, reaches the status bar, and ends
        /// on the host's reset click with the panel closed; closedWhileActive tells whether the
        /// class closes its panel before it leaves the tool.
        /// </summary>
        private static void RunTool(DgnPrimitiveTool tool, Action<IDgnECInstance, AddIn> start, Func<BeamContainer> panel, Action<string> showCommand, Action<string> showPrompt, bool closedWhileActive)
        {
            // Closing the panel writes a layout file, so each run gets its own empty folder.
            Prefs.UseNewFolder();
            AddIn addIn = new AddIn();
            // A null instance must fail with ArgumentNullException before any tool becomes active
            // or any panel is created.
            Assert.Throws<ArgumentNullException>(() => start(null, addIn));
            Assert.Null(DgnPrimitiveTool.ActiveTool);
            Assert.Null(panel());

            start(new BeamInstance("Beam"), addIn);
            // Start is expected to install the tool as the host's single active tool.
            Assert.Same(tool, DgnPrimitiveTool.ActiveTool);
            Assert.True(panel().Visible);
            Assert.Same(addIn, panel().AttachedAddIn);

            // The command and prompt go through the tool into the shared MessageCenter instance,
            // which keeps only the last values shown.
            showCommand("Place Beam");
            showPrompt("Enter start point");
            Assert.Equal("Place Beam", MessageCenter.Instance.StatusCommand);
            Assert.Equal("Enter start point", MessageCenter.Instance.StatusPrompt);

            // SendResetButton returns false when no tool is active. True here means the active
            // tool handled the click, after which no tool is active and the panel is gone.
            Assert.True(DgnPrimitiveTool.SendResetButton(new DgnButtonEvent()));
            Assert.Null(DgnPrimitiveTool.ActiveTool);
            Assert.True(panel().IsDisposed);
            Assert.False(panel().IsAttached);
            // BeamContainer.OnClosed records whether ActiveTool was still set. True means the tool
            // closed its panel before leaving; false means it left first.
            Assert.Equal(closedWhileActive, panel().ClosedWhileToolActive);
            // Whatever the tool did with dynamics, none may remain started after the reset.
            Assert.False(tool.DynamicsStarted);
        }

        /// <summary>
        /// The events the placement tool raised, each with whether its panel was closed by then.
        /// </summary>
        private static List<string> Watch(Action<PlacementEventDelegate, PlacementEventDelegate> subscribe, Func<BeamContainer> panel, Func<bool> dynamics)
        {
            // The lambdas read the panel and dynamics only when each event fires, so every string
            // records the state at that moment, not at subscription.
            List<string> heard = new List<string>();
            subscribe(
                (sender, e) => heard.Add("start, dynamics " + dynamics() + ", panel shown " + panel().Visible),
                (sender, e) => heard.Add("end, panel closed " + panel().IsDisposed));
            return heard;
        }

        [Fact]
        public void PlacementToolShowsItsPanelInDynamicsAndEndsThroughExit()
        {
            PlacementTool tool = new PlacementTool();
            // Subscribing through a lambda lets one Watch serve both placement classes, each with
            // its own event members.
            List<string> heard = Watch((started, ended) => { tool.OnStartPlacementEvent += started; tool.OnEndPlacementEvent += ended; }, () => tool.Panel, () => tool.DynamicsStarted);
            // The last argument is false: the placement tool is no longer active by the time its
            // panel closes.
            RunTool(tool, tool.Start, () => tool.Panel, tool.ShowCommand, tool.ShowPrompt, false);
            // Start must fire with dynamics begun and the panel shown. End must fire only after
            // the panel is disposed.
            Assert.Equal(new[] { "start, dynamics True, panel shown True", "end, panel closed True" }, heard);
        }

        [Fact]
        public void ControlPlacementToolShowsItsPanelInDynamicsAndEndsThroughExit()
        {
            ControlPlacementTool tool = new ControlPlacementTool();
            List<string> heard = Watch((started, ended) => { tool.OnStartPlacementEvent += started; tool.OnEndPlacementEvent += ended; }, () => tool.Panel, () => tool.DynamicsStarted);
            RunTool(tool, tool.Start, () => tool.Panel, tool.ShowCommand, tool.ShowPrompt, false);
            Assert.Equal(new[] { "start, dynamics True, panel shown True", "end, panel closed True" }, heard);
        }

        [Fact]
        public void ModifyToolClosesItsPanelBeforeItExits()
        {
            ModifyTool tool = new ModifyTool();
            // The last argument is true: the modify tool closes its panel while it is still the
            // active tool.
            RunTool(tool, tool.Start, () => tool.Panel, tool.ShowCommand, tool.ShowPrompt, true);
        }

        [Fact]
        public void ControlModifyToolClosesItsPanelBeforeItExits()
        {
            ControlModifyTool tool = new ControlModifyTool();
            RunTool(tool, tool.Start, () => tool.Panel, tool.ShowCommand, tool.ShowPrompt, true);
        }
    }
}
