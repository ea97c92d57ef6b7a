/*
 * Project state for when no project is loaded. It overrides only the display text, taken from the
 * ProjectStateNoProject resource, and inherits every other member from ProjectControlState
 * unchanged.
 */
namespace torneTec.Veos.Components.SimulationControl.Internal.States.ProjectStates
{
    using torneTec.Veos.Components.SimulationControl.Properties;

    internal class NoProjectState : ProjectControlState
    {
        #region Constructors

        public NoProjectState()
        {
        }

        #endregion

        #region InheritedProperties

        public override string State
        {
            get { return Resources.ProjectStateNoProject; }
        }

        #endregion
    }
}
