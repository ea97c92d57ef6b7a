/*
 * Tests a simulation control against a real simulator kernel process. They cover downloading a
 * project, the start, step, pause and stop controls, the end of a run at the stop time, and loss
 * of the kernel connection. Each test reads the control and its recorded messages from a fixture
 * shared by the "Component" collection. Tests that need a fresh kernel end the kernel process
 * before opening the sample, because a kernel that keeps running carries its simulation into the
 * next download.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using torneTec.Veos.Common.Components.VeosAccess;
using torneTec.Veos.Components.SimulationControl.Exceptions;
using Xunit;

namespace torneTec.Veos.Components.SimulationControl.Tests
{
    /// <summary>
    /// Jobs 6 to 8: download to the simulator kernel, run control, kernel messages.
    /// </summary>
    [Collection("Component")]
    public class SimulationTests
    {
        /// <summary>
        /// Upper bound for waiting on SimulationCompleted; when it elapses, Wait returns false and
        /// the assertion fails.
        /// </summary>
        private static readonly TimeSpan Timeout = TimeSpan.FromSeconds(10);

        /// <summary>
        /// Shared by every test in the collection, so the control, its project, its event
        /// subscribers and its message list all carry over between tests.
        /// </summary>
        private readonly ComponentFixture fixture;

        public SimulationTests(ComponentFixture fixture)
        {
            this.fixture = fixture;
        }

        private string[] MessageNames
        {
            // Copies the fixture's messages into an array before projecting, then returns each
            // message's runtime type name so tests can compare plain strings.
            get { return this.fixture.Messages.ToArray().Select(message => message.GetType().Name).ToArray(); }
        }

        /// <summary>
        /// Opens the sample on a fresh kernel and downloads it.
        /// </summary>
        private ISimulationControl Download()
        {
            // Ends any running kernel first, so the download starts a new kernel instead of
            // continuing a simulation left over from another test.
            SimulatorKernelProcess.Terminate();
            this.fixture.OpenSample();
            var control = this.fixture.Control;
            Assert.True(control.Download());
            return control;
        }

        [Fact]
        public void DownloadInitializesTheKernelAndItsMessagesReachTheHost()
        {
            var control = this.Download();
            Assert.Equal("Connected", control.State.State);
            Assert.True(control.State.SimulatorState.IsStartAvailable);
            Assert.Equal(0.0, control.SimulationTime);
            Assert.Equal(1.0, control.AccelerationFactor);
            Assert.Equal("SimulationReady", control.SimulatorState);
            // Keeps only the download-related names, in the order they were recorded, so this also
            // checks that the start message comes before the finished message.
            Assert.Equal(new[] { "StartDownloadMessage", "DownloadFinishedMessage" }, this.MessageNames.Where(name => name.StartsWith("Download") || name.StartsWith("StartDownload")));
            // Exactly one recorded message must come from a module other than OffSimControl;
            // Single throws if there are none or several.
            var kernelMessage = this.fixture.Messages.Single(message => message.ModuleName != "OffSimControl");
            Assert.Equal("2", kernelMessage.Parameters[0].Text);
        }

        [Fact]
        public void DownloadNeedsAProjectWithAnExistingFile()
        {
            // Checks three failures in turn: no project, a new project with no file, and an opened
            // file that was then deleted.
            var control = this.fixture.Reset();
            Assert.Throws<NoProjectException>(() => control.Download());
            Assert.Contains("SimulationWithoutProjectMessage", this.MessageNames);

            Assert.True(control.New());
            Assert.Throws<NoProjectException>(() => control.Download());
            Assert.Contains("SimulationWithoutOsaFileMessage", this.MessageNames);

            SimulatorKernelProcess.Terminate();
            var file = this.fixture.OpenSample();
            File.Delete(file);
            // A missing file makes Download return false rather than throw, and it leaves the
            // state and time at their disconnected values.
            Assert.False(control.Download());
            Assert.Contains("InitializeFailedMessage", this.MessageNames);
            Assert.Contains("DownloadFailedMessage", this.MessageNames);
            Assert.Equal("Disconnected", control.State.State);
            Assert.Equal(0.0, control.SimulationTime);
        }

        [Fact]
        public void DownloadAfterReopeningContinuesTheKernelsSimulation()
        {
            var control = this.Download();
            var file = control.CurrentProject.OSAFile;
            Assert.True(control.Start());
            Assert.True(control.Pause());

            // The kernel keeps running through close and reopen, so the download attaches to its
            // paused run and takes on the Paused state.
            Assert.True(control.Close(true));
            Assert.True(control.Open(file));
            Assert.True(control.Download());
            Assert.Contains("ContinuingSimulationMessage", this.MessageNames);
            Assert.Equal("Paused", control.State.State);
            Assert.True(control.Stop());
        }

        [Fact]
        public void StartStepPauseAndStopDriveTheSimulation()
        {
            var control = this.Download();
            var started = 0;
            var resumed = 0;
            var paused = 0;
            var completed = 0;
            SimulationNotificationHandler onStarted = () => started++;
            SimulationNotificationHandler onResumed = () => resumed++;
            SimulationNotificationHandler onPaused = () => paused++;
            SimulationNotificationHandler onCompleted = () => completed++;
            control.SimulationStarted += onStarted;
            control.SimulationResumedFromPause += onResumed;
            control.SimulationPaused += onPaused;
            control.SimulationCompleted += onCompleted;
            try
            {
                // Pause is refused before a start and Step is refused while running; Step succeeds
                // only once the run is paused.
                Assert.False(control.Pause());
                Assert.True(control.Start());
                Assert.Equal("Running", control.State.State);
                Assert.False(control.Step());
                Assert.True(control.Pause());
                Assert.Equal("Paused", control.State.State);
                var time = control.SimulationTime;

                Assert.True(control.Step());
                // Time must advance by exactly one SingleStepTime, compared to 9 decimal places;
                // for example, 1.2 plus a step of 0.1 gives 1.3.
                Assert.Equal(time + control.CurrentProject.ProjectConfiguration.SingleStepTime, control.SimulationTime, 9);
                Assert.True(control.Start());
                Assert.True(control.Stop());
                Assert.Equal("Disconnected", control.State.State);
                // Start from the ready state counts as started, and Start from paused counts as
                // resumed. Paused is 2 although only one Pause call succeeds.
                Assert.Equal(new[] { 1, 1, 2, 1 }, new[] { started, resumed, paused, completed });
            }
            finally
            {
                // Removes the handlers because the control is shared, so later tests would
                // otherwise keep incrementing these counters.
                control.SimulationStarted -= onStarted;
                control.SimulationResumedFromPause -= onResumed;
                control.SimulationPaused -= onPaused;
                control.SimulationCompleted -= onCompleted;
            }
        }

        [Fact]
        public void ReachingTheStopTimeEndsTheRun()
        {
            SimulatorKernelProcess.Terminate();
            this.fixture.OpenSample();
            var control = this.fixture.Control;
            // These values are saved to the project file before the download, so the kernel is
            // loaded with a stop time of 0.5.
            control.CurrentProject.ProjectConfiguration.AccelerationFactor = 0;
            control.CurrentProject.ProjectConfiguration.SimulationTime = 0.5;
            Assert.True(control.Save(control.CurrentProject.OSAFile));
            Assert.True(control.Download());

            using (var completed = new ManualResetEventSlim())
            {
                SimulationNotificationHandler onCompleted = () => completed.Set();
                control.SimulationCompleted += onCompleted;
                Assert.True(control.Start());
                Assert.True(completed.Wait(Timeout));
                control.SimulationCompleted -= onCompleted;
            }

            // A run that ends at its stop time stays Connected, unlike an explicit Stop, which
            // disconnects.
            Assert.Equal("Connected", control.State.State);
            Assert.True(control.SimulationTime >= 0.5);
        }

        [Fact]
        public void LostConnectionDisconnects()
        {
            var control = this.Download();
            var lost = 0;
            SimulationNotificationHandler onLost = () => lost++;
            control.ConnectionLost += onLost;
            // The count checked below only reaches 1 if ConnectionLost is raised before the next
            // line removes the handler.
            SimulatorKernelProcess.Terminate();
            control.ConnectionLost -= onLost;

            Assert.Equal(1, lost);
            Assert.Equal("Disconnected", control.State.State);
            Assert.Contains("ConnectionLostMessage", this.MessageNames);
            Assert.True(control.State.SimulatorState.IsDownloadAvailable);
        }
    }
}
