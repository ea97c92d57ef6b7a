namespace torneTec.Veos.Components.SimulationControl.States
{
    /// <summary>
    /// A state of the SimulationControl.
    /// </summary>
    public interface IState
    {
        /// <summary>
        /// Gets the text of the state.
        /// </summary>
        string State { get; }

        /// <summary>
        /// Gets a value indicating whether this state lasts until an action changes it.
        /// </summary>
        bool IsStatic { get; }

        /// <summary>
        /// Indicates whether the state is equal to another state.
        /// </summary>
        /// <param name="other">The state to compare with.</param>
        /// <returns>True if both are the same state.</returns>
        bool Equals(IState other);
    }
}
