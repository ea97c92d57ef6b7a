/*
 * Simulator state for a running simulation. Only pause and stop are allowed; download, start and
 * step are not, and the simulation counts as loaded and active.
 */
namespace torneTec.Veos.Components.SimulationControl.Internal.States.SimulatorStates
{
    using torneTec.Veos.Components.SimulationControl.Properties;

    internal class SimStateRunning : SimulatorState
    {
        #region Constructors

        public SimStateRunning()
        {
        }

        #endregion

        #region InheritedProperties

        public override bool IsDownloadAvailable
        {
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

        /// <summary>
        /// Of the three simulator states shown, this is the only one that offers pause.
        /// </summary>
        public override bool IsPauseAvailable
        {
            get { return true; }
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

        /// <summary>
        /// The status text comes from the SimStateRunning resource, and IsStatic is true, as in the
        /// other two states shown.
        /// </summary>
        public override string State
        {
            get { return Resources.SimStateRunning; }
        }

        public override bool IsStatic
        {
            get { return true; }
        }

        #endregion
    }
}
