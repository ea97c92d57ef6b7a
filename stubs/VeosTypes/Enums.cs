// Stand-in for torneTec.Veos.Common.Libraries.VeosTypes (enums): only the members SimulationControl uses.
namespace torneTec.Veos.Common.Libraries.VeosTypes
{
    /// <summary>Severity of a message.</summary>
    public enum Severity
    {
        /// <summary>An information.</summary>
        Information,

        /// <summary>A warning.</summary>
        Warning,

        /// <summary>An error.</summary>
        Error
    }

    /// <summary>How a host shows a message.</summary>
    public enum DialogFormat
    {
        /// <summary>Only in the message list, without a dialog.</summary>
        NoDialog
    }

    /// <summary>Kind of a submitted message.</summary>
    public enum OffSimMessageType
    {
        /// <summary>A plain information.</summary>
        Information,

        /// <summary>An operation starts.</summary>
        Start,

        /// <summary>An operation has finished.</summary>
        Finish,

        /// <summary>An action was executed.</summary>
        ExecuteAction
    }

    /// <summary>
    /// State of the simulation in the simulator kernel. <see cref="Stop"/>, <see cref="Run"/> and <see cref="Pause"/>
    /// are other names for <see cref="SimulationReady"/>, <see cref="SimulationRunning"/> and
    /// <see cref="SimulationPaused"/> (this order makes ToString give the Simulation... names).
    /// </summary>
    public enum SimulatorState
    {
        /// <summary>No simulation is loaded.</summary>
        Unknown = 0,

        /// <summary>A simulation is loaded and ready to start.</summary>
        SimulationReady = 1,

        /// <summary>The simulation is running.</summary>
        SimulationRunning = 2,

        /// <summary>The simulation is paused.</summary>
        SimulationPaused = 3,

        /// <summary>Loading the simulation failed.</summary>
        SimulationInvalid = 4,

        /// <summary>Stopped: same as <see cref="SimulationReady"/>.</summary>
        Stop = SimulationReady,

        /// <summary>Running: same as <see cref="SimulationRunning"/>.</summary>
        Run = SimulationRunning,

        /// <summary>Paused: same as <see cref="SimulationPaused"/>.</summary>
        Pause = SimulationPaused
    }

    /// <summary>Why a simulation run was completed.</summary>
    public enum SimulationCompletionReason
    {
        /// <summary>The user stopped the simulation.</summary>
        CancelledByUser,

        /// <summary>The simulation reached its stop time.</summary>
        StopTimeReached
    }
}
