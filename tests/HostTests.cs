/*
 * Tests the hosting of SimulationControl through the shared fixture. They cover loading and
 * shutting down the component, the user settings and the first-launch flag, and what the control
 * state offers. Every test calls Reset first, so it starts with no project and no collected
 * messages. Each test puts back any setting it changes, because the component outlives the test.
 */
using System.Collections.Generic;
using System.IO;
using torneTec.Veos.Common.Components.PersistenceManager;
using torneTec.Veos.Common.Libraries.VeosCore.ComponentFoundation;
using torneTec.Veos.Components.SimulationControl.States;
using Xunit;

namespace torneTec.Veos.Components.SimulationControl.Tests
{
    /// <summary>
    /// Jobs 1, 15 and 16: hosting the component, its user settings, its control states.
    /// </summary>
    [Collection("Component")]
    public class HostTests
    {
        /// <summary>
        /// Shared by every test in the "Component" collection, so these tests run one after another
        /// on one component instance.
        /// </summary>
        private readonly ComponentFixture fixture;

        public HostTests(ComponentFixture fixture)
        {
            this.fixture = fixture;
        }

        [Fact]
        public void HostLoadsConnectsAndShutsDownTheComponent()
        {
            var control = this.fixture.Reset();
            Assert.True(control.New());
            Assert.True(control.Close(true));

            control.ShutDown();
            // Shutting down SimulationControl also takes the persistence manager out of the
            // container, since neither is provided afterwards.
            Assert.True(ComponentContainer.Default.ShutDownComponent<ISimulationControl>());
            Assert.Null(ComponentContainer.Default.GetProvidedComponentPart<ISimulationControl>(false));
            Assert.Null(ComponentContainer.Default.GetProvidedComponentPart<IPersistenceManager>(false));

            // Reloading both components and re-subscribing to messages leaves the following tests
            // a working component; NotSame proves a fresh instance was created.
            this.fixture.Load();
            Assert.NotSame(control, this.fixture.Control);
            Assert.True(this.fixture.Control.New());
        }

        [Fact]
        public void SettingsAreKeptAndFirstLaunchIsLeftAloneInBatchMode()
        {
            var control = this.fixture.Reset();
            // The original values are kept so the finally block can restore them for the tests
            // that follow.
            var hide = control.HideReadonlyProperties;
            var export = control.ExportVariableDescriptionFilesAfterSaving;
            var firstLaunch = control.FirstLaunchFlag;
            var stateChanges = 0;
            var firstRuns = 0;
            StateChangedHandler onStateChanged = state => stateChanges++;
            control.StateChanged += onStateChanged;
            control.FirstRunDetected += sender => firstRuns++;
            try
            {
                control.HideReadonlyProperties = !hide;
                control.ExportVariableDescriptionFilesAfterSaving = !export;
                Assert.Equal(!hide, control.HideReadonlyProperties);
                Assert.Equal(!export, control.ExportVariableDescriptionFilesAfterSaving);
                // Each of the two setters raises StateChanged once, giving 2.
                Assert.Equal(2, stateChanges);

                // The fixture turns batch mode on, and in batch mode setting FirstLaunchFlag keeps
                // the old value and raises no FirstRunDetected.
                control.FirstLaunchFlag = !firstLaunch;
                Assert.Equal(firstLaunch, control.FirstLaunchFlag);
                Assert.Equal(0, firstRuns);

                control.IsBatchModeActive = false;
                control.FirstLaunchFlag = !firstLaunch;
                Assert.Equal(!firstLaunch, control.FirstLaunchFlag);
                Assert.Equal(1, firstRuns);
                control.FirstLaunchFlag = firstLaunch;
            }
            finally
            {
                // Batch mode is restored first because Load switches it on and the other tests
                // rely on it.
                control.IsBatchModeActive = true;
                control.StateChanged -= onStateChanged;
                control.HideReadonlyProperties = hide;
                control.ExportVariableDescriptionFilesAfterSaving = export;
            }
        }

        [Fact]
        public void ControlStateTellsWhatIsAvailable()
        {
            var control = this.fixture.Reset();
            // After Reset there is no project, so neither Close nor Download is offered.
            Assert.False(control.State.ProjectState.IsCloseAvailable);
            Assert.False(control.State.SimulatorState.IsDownloadAvailable);

            var states = new List<IControlState>();
            StateChangedHandler onStateChanged = state => states.Add(state);
            control.StateChanged += onStateChanged;
            try
            {
                // A new, never-saved project can be saved and imported into, but not downloaded.
                Assert.True(control.New());
                Assert.True(control.State.ProjectState.IsSaveAvailable);
                Assert.True(control.State.ProjectState.IsImportAvailable);
                Assert.False(control.State.SimulatorState.IsDownloadAvailable);

                // Once saved, Save is not offered until something changes, and Download is
                // offered. Start is still unavailable while the state reads "Disconnected".
                Assert.True(control.Save(Path.Combine(this.fixture.Folder, "states.osa")));
                Assert.False(control.State.ProjectState.IsSaveAvailable);
                Assert.True(control.State.ProjectState.IsCloseAvailable);
                Assert.True(control.State.SimulatorState.IsDownloadAvailable);
                Assert.False(control.State.SimulatorState.IsStartAvailable);
                Assert.Equal("Disconnected", control.State.State);
                Assert.NotEmpty(states);
                // The last StateChanged event carried the same object that control.State returns.
                Assert.Same(control.State, states[states.Count - 1]);
            }
            finally
            {
                control.StateChanged -= onStateChanged;
            }
        }
    }
}
