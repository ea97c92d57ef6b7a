using torneTec.Veos.Components.SimulationControl.Properties;

namespace torneTec.Veos.Components.SimulationControl.Internal.States.SimulatorStates
{
    /// <summary>
    /// Contains the methods that should be used by the NoProject State.
    /// </summary>
    internal class SimStateNoProject : SimulatorState
    {

        #region Methods

        /// <summary>
        /// Gets the value indicating true if it is possible to Download in NoProject State
        /// </summary>
        public override bool IsDownloadAvailable
        {
            // Unlike the disconnected state, download is refused here; every availability flag in
            // this state is false.
            get { return false; }
        }

        public override bool IsStartAvailable
        {
            get { return false; }
        }

        public override bool IsStepAvailable
        {
            get { return false; }
        }

        public override bool IsPauseAvailable
        {
            get { return false; }
        }

        public override bool IsStopAvailable
        {
            get { return false; }
        }

        public override bool IsSimulationActive
        {
            get { return false; }
        }

        public override bool IsSimulationLoaded
        {
            get { return false; }
        }

        public override string State
        {
            // Uses the project-state resource string rather than a SimState one, so the displayed
            // name comes from ProjectStateNoProject.
            get { return Resources.ProjectStateNoProject; }
        }

        public override bool IsStatic
        {
            get { return true; }
        }
        #endregion
    }
}
