namespace torneTec.Veos.Components.SimulationControl.Internal.States.SimulatorStates
{
    using torneTec.Veos.Components.SimulationControl.Properties;

    internal class SimStatePausing : SimulatorState
    {
        #region Constructors

        public SimStatePausing()
        {
        }

        #endregion

        #region InheritedProperties

        /// <summary>
        /// Download is off here, as in the running state, because IsSimulationActive is true in
        /// both.
        /// </summary>
        public override bool IsDownloadAvailable
        {
            get { return false; }
        }

        public override bool IsStartAvailable
        {
            get { return true; }
        }

        public override bool IsStepAvailable
        {
            get { return true; }
        }

        /// <summary>
        /// Pause is off since the run is already paused, while start and step stay available to
        /// resume or advance it.
        /// </summary>
        public override bool IsPauseAvailable
        {
            get { return false; }
        }

        public override bool IsStopAvailable
        {
            get { return true; }
        }

        public override bool IsSimulationActive
        {
            get { return true; }
        }

        public override bool IsSimulationLoaded
        {
            get { return true; }
        }

        public override string State
        {
            get { return Resources.SimStatePausing; }
        }

        public override bool IsStatic
        {
            get { return true; }
        }

        #endregion
    }
}
