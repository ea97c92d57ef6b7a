using torneTec.Veos.Components.SimulationControl.Properties;

namespace torneTec.Veos.Components.SimulationControl.Internal.States.ProjectStates
{
    /// <summary>
    /// State with a project present in which every operation is enabled, including save, import and
    /// 'connect all ports'.
    /// </summary>
    internal class ProjectPresentChangedState : ProjectControlState
    {
        /// <summary>
        /// Gets or sets a value indicating whether the project is available.
        /// </summary>
        public override bool IsProjectAvailable
        {
            get { return true; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the close functionality is available.
        /// </summary>
        public override bool IsCloseAvailable
        {
            get { return true; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the save as functionality is available.
        /// </summary>
        public override bool IsSaveAsAvailable
        {
            get { return true; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the save functionality is available.
        /// </summary>
        public override bool IsSaveAvailable
        {
            get { return true; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the import functionality is available.
        /// </summary>
        public override bool IsImportAvailable
        {
            get { return true; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the 'connect all ports' functionality is available.
        /// </summary>
        public override bool IsConnectAllPortsAvailable
        {
            get { return true; }
        }

        public override string State
        {
            // The display text comes from the ProjectStateProjectLoaded resource, so changing that
            // resource changes what this state reports.
            get { return Resources.ProjectStateProjectLoaded; }
        }
    }
}
