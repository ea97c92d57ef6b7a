namespace torneTec.Veos.Components.SimulationControl.States
{
    /// <summary>
    /// The state of the project: what project actions are available.
    /// </summary>
    public interface IProjectState : IState
    {
        bool IsProjectAvailable { get; }

        bool IsSaveAvailable { get; }

        bool IsSaveAsAvailable { get; }

        bool IsCloseAvailable { get; }

        bool IsImportAvailable { get; }

        bool IsConnectAllPortsAvailable { get; }
    }
}
