namespace torneTec.Veos.Components.SimulationControl.States
{
    /// <summary>
    /// The state of the simulator: what simulation actions are available.
    /// </summary>
    public interface ISimulatorState : IState
    {
        bool IsDownloadAvailable { get; }

        bool IsStartAvailable { get; }

        bool IsStepAvailable { get; }

        bool IsPauseAvailable { get; }

        bool IsStopAvailable { get; }

        bool IsSimulationActive { get; }

        bool IsSimulationLoaded { get; }
    }
}
