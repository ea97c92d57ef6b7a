namespace torneTec.Veos.Components.SimulationControl.Internal.Entities
{
    using System.ComponentModel;
    using System.Drawing;

    using torneTec.Veos.Common.Libraries.VeosObjectModel;
    using torneTec.Veos.Components.SimulationControl.Entities;
    using torneTec.Veos.Components.SimulationControl.Properties;

    /// <summary>
    /// Simulation Configuration to be shown in SimulationManager.
    /// </summary>
    internal class ProjectConfiguration : IProjectConfigurationEntity
    {
        private readonly IProjectConfiguration projectConfiguration;

        /// <summary>
        /// Initializes a new instance of the <see cref="ProjectConfiguration"/> class.
        /// </summary>
        /// <param name="projectConfiguration"><see cref="IProjectConfiguration"/> on which to build the IProjectConfigurationEntity.</param>
        public ProjectConfiguration(IProjectConfiguration projectConfiguration)
        {
            // Every member reads or writes through this wrapped object, so a null argument is only
            // noticed on first property access.
            this.projectConfiguration = projectConfiguration;
        }

        [Browsable(false)]
        public Image Image
        {
            // All configurations share the same icon; nothing here depends on the wrapped object.
            get { return EntityIcons.Configuration; }
        }

        [Browsable(false)]
        public string Name
        {
            // Name and ProjectName read and write the same underlying ProjectName, so a change
            // through either one shows up in both.
            get { return this.projectConfiguration.ProjectName; }
            set { this.projectConfiguration.ProjectName = value; }
        }

        /// <summary>
        /// Gets or sets the acceleration factor.
        /// </summary>
        /// <value>The acceleration factor.</value>
        [OsimDisplayName(PropertyNames.SimulationConfigurationAccelerationFactor)]
        [OsimDescription(PropertyNames.SimulationConfigurationAccelerationFactor)]
        [OsimCategory(CategoryNames.CategorySimulationTimeOptions, 1)]
        public double AccelerationFactor
        {
            // The displayed name differs from the stored one: this property is RealTimeFactor on
            // the wrapped configuration.
            get { return this.projectConfiguration.RealTimeFactor; }
            set { this.projectConfiguration.RealTimeFactor = value; }
        }

        /// <summary>
        /// Gets or sets the break time.
        /// </summary>
        /// <value>The break time.</value>
        [OsimCategory(CategoryNames.CategorySimulationTimeOptions, 1)]
        [OsimDescription(PropertyNames.SimulationConfigurationBreakAtTime)]
        [OsimDisplayName(PropertyNames.SimulationConfigurationBreakAtTime)]
        public double BreakAtTime
        {
            // Passed through as is; this class checks no range or ordering against SimulationTime.
            get { return this.projectConfiguration.BreakAtTime; }
            set { this.projectConfiguration.BreakAtTime = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [enable simulation log].
        /// </summary>
        /// <value><c>true</c> if [enable simulation log]; otherwise, <c>false</c>.</value>
        [OsimDisplayName(PropertyNames.SimulationConfigurationEnableSimulationLog)]
        [OsimDescription(PropertyNames.SimulationConfigurationEnableSimulationLog)]
        [OsimCategory(CategoryNames.CategoryLogging, 2)]
        public bool EnableSimulationLog
        {
            get { return this.projectConfiguration.EnableSimulationLog; }
            set { this.projectConfiguration.EnableSimulationLog = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether simulation log is enabled for bus systems.
        /// </summary>
        /// <value>
        /// <c>true</c> if simulation log is enabled for bus systems; otherwise, <c>false</c>.
        /// </value>
        [OsimDescription(PropertyNames.SimulationConfigurationEnableBusSimulationLog)]
        [OsimDisplayName(PropertyNames.SimulationConfigurationEnableBusSimulationLog)]
        [OsimCategory(CategoryNames.CategoryLogging, 2)]
        public bool EnableBusSimulationLog
        {
            get { return this.projectConfiguration.EnableBusSimulationLog; }
            set { this.projectConfiguration.EnableBusSimulationLog = value; }
        }

        /// <summary>
        /// Gets or sets the simulation time.
        /// </summary>
        /// <value>The simulation time.</value>
        [OsimCategory(CategoryNames.CategorySimulationTimeOptions, 1)]
        [OsimDescription(PropertyNames.SimulationConfigurationSimulationTime)]
        [OsimDisplayName(PropertyNames.SimulationConfigurationSimulationTime)]
        public double SimulationTime
        {
            get { return this.projectConfiguration.SimulationTime; }
            set { this.projectConfiguration.SimulationTime = value; }
        }

        /// <summary>
        /// Gets or sets the single step time.
        /// </summary>
        /// <value>The single step time.</value>
        [OsimCategory(CategoryNames.CategorySimulationTimeOptions, 1)]
        [OsimDescription(PropertyNames.SimulationConfigurationSingleStepTime)]
        [OsimDisplayName(PropertyNames.SimulationConfigurationSingleStepTime)]
        public double SingleStepTime
        {
            // Stored as StepTime on the wrapped configuration; no check that it is positive or
            // smaller than SimulationTime.
            get { return this.projectConfiguration.StepTime; }
            set { this.projectConfiguration.StepTime = value; }
        }

        [Browsable(false)]
        public string ProjectName
        {
            // Same backing value as Name; it is kept hidden from the grid as well, so the project
            // name is never shown as an editable row.
            get { return this.projectConfiguration.ProjectName; }
            set { this.projectConfiguration.ProjectName = value; }
        }
    }
}
