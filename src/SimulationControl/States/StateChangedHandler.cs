namespace torneTec.Veos.Components.SimulationControl.States
{
    /// <summary>
    /// Handles a change of the control state.
    /// </summary>
    /// <param name="state">The new control state.</param>
    public delegate void StateChangedHandler(IControlState state);
}
