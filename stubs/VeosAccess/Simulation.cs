// Stand-in for the simulation the simulator kernel runs (behind torneTec.Veos.Common.Components.VeosAccess.ISimulation):
// it loads the .osa file and lets simulated time pass; it does not run VPUs.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using torneTec.Veos.Common.Components.PersistenceManager;
using torneTec.Veos.Common.Libraries.VeosObjectModel;
using torneTec.Veos.Common.Libraries.VeosTypes;

namespace torneTec.Veos.Common.Components.VeosAccess
{
    /// <summary>
    /// The kernel's simulation. While running, a timer advances the simulated time every <see cref="TickMilliseconds"/>:
    /// by the real time passed times <see cref="RealTimeAccelerationFactor"/> in real-time mode, else by
    /// <see cref="FreeRunTimePerTick"/>. Events are raised on the thread that made the change (the timer's when a
    /// pause or stop time is reached).
    /// </summary>
    internal class Simulation : ISimulation
    {
        /// <summary>Real milliseconds between two advances of a running simulation.</summary>
        internal const int TickMilliseconds = 10;

        /// <summary>Simulated seconds one tick advances when not in real-time mode.</summary>
        internal const double FreeRunTimePerTick = 0.1;

        private readonly object sync = new object();
        private readonly Stopwatch clock = new Stopwatch();
        private readonly Timer timer;
        private string osaFile;
        private SimulatorState state;
        private double currentTime;

        /// <summary>Initializes a new instance of the <see cref="Simulation"/> class, with nothing loaded.</summary>
        internal Simulation()
        {
            this.timer = new Timer(this.OnTick);
            this.Reset();
        }

        public event Action SimulationStarted;
        public event Action SimulationResumedFromPause;
        public event Action SimulationPaused;
        public event SimulationCompletedDelegate SimulationCompleted;

        public string SimulationName { get; set; }
        public double PauseTime { get; set; }
        public double StepTime { get; set; }
        public double StopTime { get; set; }
        public bool EnableLogging { get; set; }
        public bool EnableBusLogging { get; set; }
        public double RealTimeAccelerationFactor { get; set; }
        public bool EnableRealTimeSimulation { get; set; }
        public ISimulationSystem SimulationSystem { get; private set; }

        public double CurrentTime
        {
            get { lock (this.sync) { return this.currentTime; } }
        }

        public SimulatorState State
        {
            get { lock (this.sync) { return this.state; } }
        }

        public bool IsOsaFileInitialized(string osaFile)
        {
            lock (this.sync)
            {
                return string.Equals(this.osaFile, Path.GetFullPath(osaFile), StringComparison.OrdinalIgnoreCase);
            }
        }

        public void Initialize(string osaFile, IEnumerable<KeyValuePair<Guid, uint>> vpuComPorts)
        {
            string path = Path.GetFullPath(osaFile);
            if (!File.Exists(path))
            {
                throw new FileNotFoundException("The simulation file '" + path + "' is not there.", path);
            }

            ISimulationSystem system;
            try
            {
                system = new OsaPersistenceManager().LoadArchive(path).SimulationSystem;
            }
            catch
            {
                lock (this.sync)
                {
                    this.Enter(SimulatorState.SimulationInvalid);
                }

                throw;
            }

            lock (this.sync)
            {
                this.SimulationSystem = system;
                this.osaFile = path;
                this.currentTime = 0.0;
                this.Enter(SimulatorState.SimulationReady);
            }

            SimulatorKernelProcess.Report(KernelMessage.Initialized(vpuComPorts.Count(), path));
        }

        /// <summary>Ends any run without events, unloads the simulation and sets the preferences back.</summary>
        public void Reset()
        {
            lock (this.sync)
            {
                this.Enter(SimulatorState.Unknown);
                this.SimulationSystem = null;
                this.osaFile = null;
                this.currentTime = this.PauseTime = this.StepTime = this.StopTime = 0.0;
                this.SimulationName = string.Empty;
                this.EnableLogging = this.EnableBusLogging = this.EnableRealTimeSimulation = false;
                this.RealTimeAccelerationFactor = 1.0;
            }
        }

        public void Start(bool waitForCompletion)
        {
            bool resume;
            lock (this.sync)
            {
                if (!this.CanRun())
                {
                    return;
                }

                resume = this.state == SimulatorState.SimulationPaused;
                this.currentTime = resume ? this.currentTime : 0.0;
                this.Enter(SimulatorState.SimulationRunning);
            }

            SimulatorKernelProcess.Report(KernelMessage.At(resume ? 3 : 2, this.SimulationName, this.CurrentTime));
            (resume ? this.SimulationResumedFromPause : this.SimulationStarted)?.Invoke();
        }

        public void Step(bool waitForCompletion)
        {
            SimulatorState outcome;
            lock (this.sync)
            {
                if (!this.CanRun())
                {
                    return;
                }

                this.currentTime = this.state == SimulatorState.SimulationReady ? 0.0 : this.currentTime;
                this.Enter(SimulatorState.SimulationPaused);
                outcome = this.Advance(this.StepTime);
            }

            this.Announce(outcome, SimulationCompletionReason.StopTimeReached);
        }

        public void Pause()
        {
            this.EndRun(SimulatorState.SimulationPaused);
        }

        public void Stop()
        {
            this.EndRun(SimulatorState.SimulationReady);
        }

        /// <summary>Tells whether a run or step may begin (false while running); throws when nothing is loaded.</summary>
        private bool CanRun()
        {
            if (this.state != SimulatorState.SimulationReady && this.state != SimulatorState.SimulationPaused &&
                this.state != SimulatorState.SimulationRunning)
            {
                throw new InvalidOperationException("No simulation is loaded in the simulator kernel.");
            }

            return this.state != SimulatorState.SimulationRunning;
        }

        /// <summary>Pauses a running simulation (to paused), or stops a running or paused one (to ready), by the user.</summary>
        private void EndRun(SimulatorState newState)
        {
            lock (this.sync)
            {
                if (this.state != SimulatorState.SimulationRunning &&
                    !(newState == SimulatorState.SimulationReady && this.state == SimulatorState.SimulationPaused))
                {
                    return;
                }

                this.Enter(newState);
            }

            this.Announce(newState, SimulationCompletionReason.CancelledByUser);
        }

        /// <summary>Sets the state; the timer runs only while running. Call inside the lock.</summary>
        private void Enter(SimulatorState newState)
        {
            this.state = newState;
            int period = newState == SimulatorState.SimulationRunning ? TickMilliseconds : Timeout.Infinite;
            this.clock.Restart();
            this.timer.Change(period, period);
        }

        /// <summary>
        /// Advances the simulated time, stopping at the pause time (state paused) or the stop time (state ready) when
        /// reached on the way. Call inside the lock.
        /// </summary>
        /// <returns>The state after the advance.</returns>
        private SimulatorState Advance(double delta)
        {
            double next = this.currentTime + delta;
            bool stopFirst = this.StopTime > 0.0 && this.StopTime <= this.PauseTime;
            if (this.PauseTime > 0.0 && !stopFirst && this.currentTime < this.PauseTime && next >= this.PauseTime)
            {
                this.currentTime = this.PauseTime;
                this.Enter(SimulatorState.SimulationPaused);
            }
            else if (this.StopTime > 0.0 && next >= this.StopTime)
            {
                this.currentTime = this.StopTime;
                this.Enter(SimulatorState.SimulationReady);
            }
            else
            {
                this.currentTime = next;
            }

            return this.state;
        }

        /// <summary>Reports and raises a pause (paused) or a completion (ready); nothing else. Call outside the lock.</summary>
        private void Announce(SimulatorState outcome, SimulationCompletionReason reason)
        {
            if (outcome == SimulatorState.SimulationPaused)
            {
                SimulatorKernelProcess.Report(KernelMessage.At(4, this.SimulationName, this.CurrentTime));
                this.SimulationPaused?.Invoke();
            }
            else if (outcome == SimulatorState.SimulationReady)
            {
                SimulatorKernelProcess.Report(KernelMessage.Ended(this.SimulationName, this.CurrentTime, reason));
                this.SimulationCompleted?.Invoke(reason);
            }
        }

        /// <summary>Advances a running simulation by the time of one tick.</summary>
        private void OnTick(object unused)
        {
            SimulatorState outcome;
            lock (this.sync)
            {
                if (this.state != SimulatorState.SimulationRunning)
                {
                    return;
                }

                double elapsed = this.clock.Elapsed.TotalSeconds;
                this.clock.Restart();
                outcome = this.Advance(this.EnableRealTimeSimulation ? elapsed * this.RealTimeAccelerationFactor : FreeRunTimePerTick);
            }

            this.Announce(outcome, SimulationCompletionReason.StopTimeReached);
        }
    }
}
