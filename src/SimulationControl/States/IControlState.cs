namespace torneTec.Veos.Components.SimulationControl.States
{
    /// <summary>
    /// The state of the SimulationControl: the state of its simulator and of its project.
    /// </summary>
    public interface IControlState : IState
    {
        /// <summary>
        /// Gets the state of the simulator.
        /// </summary>
        ISimulatorState SimulatorState { get; }

        /// <summary>
        /// Gets the state of the project.
        /// </summary>
        IProjectState ProjectState { get; }
    }
}
