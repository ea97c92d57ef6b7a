namespace torneTec.Veos.Components.SimulationControl.Internal.Entities
{
    /// <summary>
    /// Class defining Category names for VPU and SimulatorModel
    /// </summary>
    internal static class CategoryNames
    {

        #region Fields

        /// <summary>
        /// Constant for the category names for BSW Modules
        /// </summary>
        public const string CategoryBswModules = "CategoryBswModules";

        /// <summary>
        /// Constant for the category names for BuildTime Options
        /// </summary>
        public const string CategoryBuildTimeOptions = "CategoryBuildTimeOptions";

        /// <summary>
        /// Constant for the category names for Connections
        /// </summary>
        public const string CategoryConnections = "CategoryConnections";

        /// <summary>
        /// Constant for the category names for VPU Definition
        /// </summary>
        public const string CategoryDefinition = "CategoryDefinition";

        /// <summary>
        /// Constant for the category names for General
        /// </summary>
        public const string CategoryGeneral = "CategoryGeneral";

        /// <summary>
        /// Constant for the category names for Information
        /// </summary>
        public const string CategoryInformation = "CategoryInformation";

        /// <summary>
        /// Constant for the category names for log Options
        /// </summary>
        public const string CategoryLogging = "CategoryLogOptions";

        /// <summary>
        /// Constant for the category names for SimulationTime Options
        /// </summary>
        public const string CategorySimulationTimeOptions = "CategorySimulationTimeOptions";
        #endregion
    }
}
