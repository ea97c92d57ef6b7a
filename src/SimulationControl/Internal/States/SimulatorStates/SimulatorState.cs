/*
 * Base for simulator states. Each subclass fixes the availability flags, status text and IsStatic
 * as constants, and equality depends on the concrete class alone.
 */
namespace torneTec.Veos.Components.SimulationControl.Internal.States.SimulatorStates
{
    internal abstract class SimulatorState : torneTec.Veos.Components.SimulationControl.States.ISimulatorState
    {
        #region Properties
        public abstract bool IsDownloadAvailable { get; }

        public abstract bool IsStartAvailable { get; }

        public abstract bool IsStepAvailable { get; }

        public abstract bool IsPauseAvailable { get; }

        public abstract bool IsStopAvailable { get; }

        public abstract bool IsSimulationActive { get; }

        public abstract bool IsSimulationLoaded { get; }

        public abstract string State { get; }

        public abstract bool IsStatic { get; }

        #endregion

        #region InheritedMethods

        public bool Equals(torneTec.Veos.Components.SimulationControl.States.IState other)
        {
            var result = false;
            if (other is torneTec.Veos.Components.SimulationControl.States.ISimulatorState)
            {
                // No values are compared: two SimStateRunning instances are equal, while
                // SimStateRunning and SimStatePausing are not. Any argument that is not an
                // ISimulatorState gives false.
                result = this.GetType() == other.GetType();
            }

            return result;
        }

        #endregion
    }
}
