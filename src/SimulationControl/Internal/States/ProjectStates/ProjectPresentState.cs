/*
 * Project state for a loaded project. It reports project, close, save-as, import and
 * connect-all-ports as available and shows the ProjectStateProjectLoaded resource text.
 */
namespace torneTec.Veos.Components.SimulationControl.Internal.States.ProjectStates
{
    using torneTec.Veos.Components.SimulationControl.Properties;

    internal class ProjectPresentState : ProjectControlState
    {
        #region Constructors

        public ProjectPresentState()
        {
        }

        #endregion

        #region InheritedProperties

        /// <summary>
        /// Each flag is a constant of this class, so changing availability means assigning another
        /// project state instance rather than altering this one.
        /// </summary>
        public override bool IsProjectAvailable
        {
            get { return true; }
        }

        public override bool IsCloseAvailable
        {
            get { return true; }
        }

        public override bool IsSaveAsAvailable
        {
            get { return true; }
        }

        public override bool IsImportAvailable
        {
            get { return true; }
        }

        public override bool IsConnectAllPortsAvailable
        {
            get { return true; }
        }

        public override string State
        {
            get { return Resources.ProjectStateProjectLoaded; }
        }

        #endregion
    }
}
