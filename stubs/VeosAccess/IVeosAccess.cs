// Stand-in for torneTec.Veos.Common.Components.VeosAccess (interfaces): the link to the simulator kernel, written
// from how SimulationControl (OffSimAccess, SimulationInitializer, SimulationControlPart) calls it.
using System;
using System.Collections.Generic;
using torneTec.Veos.Common.Libraries.VeosObjectModel;
using torneTec.Veos.Common.Libraries.VeosTypes;

namespace torneTec.Veos.Common.Components.VeosAccess
{
    /// <summary>Handles a message of the simulator kernel; returns the client's answer (not used by the kernel).</summary>
    public delegate string MessageOccurredDelegate(IOffSimRawMessage message, OffSimMessageType messageType);

    /// <summary>Handles the completion of a simulation run, with the reason.</summary>
    public delegate void SimulationCompletedDelegate(SimulationCompletionReason reason);

    /// <summary>Level of access a client claims on the kernel.</summary>
    public enum AccessLevel
    {
        /// <summary>Full access: no other client may claim access meanwhile.</summary>
        Full
    }

    /// <summary>A client's link to the simulator kernel.</summary>
    public interface IVeosAccess
    {
        /// <summary>Occurs when the kernel has gone away while connected.</summary>
        event Action ConnectionLost;

        /// <summary>Gets a value indicating whether the link is connected to the kernel.</summary>
        bool IsConnected { get; }

        /// <summary>Gets the kernel.</summary>
        ISimulatorKernel SimulatorKernel { get; }

        /// <summary>Connects to the kernel (starting it when it does not run).</summary>
        void Connect();

        /// <summary>Disconnects from the kernel; the kernel and its simulation stay.</summary>
        void Disconnect();
    }

    /// <summary>The simulator kernel as a client sees it.</summary>
    public interface ISimulatorKernel
    {
        /// <summary>Occurs when the kernel reports what it did.</summary>
        event MessageOccurredDelegate MessageOccurred;

        /// <summary>Gets the simulation of the kernel.</summary>
        ISimulation Simulation { get; }

        /// <summary>Claims access to the kernel, at the level given, for this client.</summary>
        /// <exception cref="InvalidOperationException">Another client holds the access.</exception>
        void RestrictAccess(AccessLevel level);

        /// <summary>Gives the access claimed by this client back.</summary>
        void UnrestrictAccess();
    }

    /// <summary>The simulation the kernel runs.</summary>
    public interface ISimulation
    {
        /// <summary>Occurs when a run starts from the ready state.</summary>
        event Action SimulationStarted;

        /// <summary>Occurs when a paused run goes on.</summary>
        event Action SimulationResumedFromPause;

        /// <summary>Occurs when the run pauses (pause, step, or pause time reached).</summary>
        event Action SimulationPaused;

        /// <summary>Occurs when a run is completed (stopped, or stop time reached).</summary>
        event SimulationCompletedDelegate SimulationCompleted;

        /// <summary>Gets or sets the name of the simulation.</summary>
        string SimulationName { get; set; }

        /// <summary>Gets or sets the simulated time (s) at which a run pauses; 0 for none.</summary>
        double PauseTime { get; set; }

        /// <summary>Gets or sets the simulated time (s) one step advances.</summary>
        double StepTime { get; set; }

        /// <summary>Gets or sets the simulated time (s) at which a run is completed; 0 for none.</summary>
        double StopTime { get; set; }

        /// <summary>Gets or sets a value indicating whether the simulation is logged.</summary>
        bool EnableLogging { get; set; }

        /// <summary>Gets or sets a value indicating whether the bus traffic is logged.</summary>
        bool EnableBusLogging { get; set; }

        /// <summary>Gets or sets how many times faster than real time a real-time run goes.</summary>
        double RealTimeAccelerationFactor { get; set; }

        /// <summary>Gets or sets a value indicating whether a run follows real time.</summary>
        bool EnableRealTimeSimulation { get; set; }

        /// <summary>Gets the simulated time (s).</summary>
        double CurrentTime { get; }

        /// <summary>Gets the state of the simulation.</summary>
        SimulatorState State { get; }

        /// <summary>Gets the loaded simulation system, or null.</summary>
        ISimulationSystem SimulationSystem { get; }

        /// <summary>Tells whether the simulation was loaded from the .osa file at the path given.</summary>
        bool IsOsaFileInitialized(string osaFile);

        /// <summary>Loads the simulation from an .osa file: then it is ready, at time 0.</summary>
        /// <param name="osaFile">Path of the .osa file.</param>
        /// <param name="vpuComPorts">The ids of the VPUs with the COM port each one uses.</param>
        /// <exception cref="System.IO.FileNotFoundException">The file is not there.</exception>
        void Initialize(string osaFile, IEnumerable<KeyValuePair<Guid, uint>> vpuComPorts);

        /// <summary>Ends any run and unloads the simulation.</summary>
        void Reset();

        /// <summary>Starts a run from the ready state (at time 0), or resumes a paused one.</summary>
        /// <param name="waitForCompletion">Whether to wait until the run ends (callers pass false; never waits).</param>
        /// <exception cref="InvalidOperationException">No simulation is loaded.</exception>
        void Start(bool waitForCompletion);

        /// <summary>Advances the simulation by <see cref="StepTime"/> and leaves it paused.</summary>
        /// <param name="waitForCompletion">Ignored: a step ends before the call returns.</param>
        /// <exception cref="InvalidOperationException">No simulation is loaded.</exception>
        void Step(bool waitForCompletion);

        /// <summary>Pauses a running simulation.</summary>
        void Pause();

        /// <summary>Stops a running or paused simulation: it is completed as cancelled by the user.</summary>
        void Stop();
    }
}
