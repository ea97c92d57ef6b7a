/*
 * Pairs a simulator state with a project state; both start in their no-project states. Callers
 * switch states by assigning new instances through the setters, and State and IsStatic come from
 * the simulator state alone.
 */
using System;

namespace torneTec.Veos.Components.SimulationControl.Internal.States
{
    using torneTec.Veos.Components.SimulationControl.States;
    using torneTec.Veos.Components.SimulationControl.Internal.States.ProjectStates;

    internal class ControlState : IControlState
    {
        #region Constructors

        internal ControlState()
        {
            this.SimulatorState = new SimulatorStates.SimStateNoProject();
            this.ProjectState = new NoProjectState();
        }

        #endregion

        #region Properties

        public ISimulatorState SimulatorState { get; set; }

        public IProjectState ProjectState { get; set; }

        #endregion

        #region InheritedProperties

        public string State
        {
            get { return this.SimulatorState.State; }
        }

        public bool IsStatic
        {
            get { return this.SimulatorState.IsStatic; }
        }

        #endregion

        #region InheritedMethods

        public bool Equals(IState other)
        {
            var result = false;
            if (other is IControlState)
            {
                // Only IControlState arguments can match. The comparison itself is delegated to
                // the simulator state's Equals, with the same argument passed through unchanged.
                result = this.SimulatorState.Equals(other);
            }

            return result;
        }

        #endregion
    }
}
