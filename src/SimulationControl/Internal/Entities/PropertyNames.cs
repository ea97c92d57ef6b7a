namespace torneTec.Veos.Components.SimulationControl.Internal.Entities
{
    /// <summary>
    /// Class defining Property names for VPU and SimulatorModel
    /// </summary>
    internal static class PropertyNames
    {

        #region Fields

        /// <summary>
        /// Constant for the Author
        /// </summary>
        public const string Author = "Author";

        /// <summary>
        /// Constant for the bits per second send on bus
        /// </summary>
        public const string BusBitsPerSecond = "BusBitsPerSecond";

        /// <summary>
        /// Constant for the bus controller a port is connected to
        /// </summary>
        public const string BusControllerConnectedTo = "BusControllerConnectedTo";

        /// <summary>
        /// Constant for the id of the bus controller
        /// </summary>
        public const string BusControllerId = "BusControllerId";

        /// <summary>
        /// Constant for the bus controller type
        /// </summary>
        public const string BusControllerType = "BusControllerType";

        /// <summary>
        /// Constant for the bus type
        /// </summary>
        public const string BusType = "BusType";

        /// <summary>
        /// Constant for the CreationDate
        /// </summary>
        public const string CreationDate = "CreationDate";

        /// <summary>
        /// Constant for the Description
        /// </summary>
        public const string Description = "Description";

        /// <summary>
        /// Constant for the Name
        /// </summary>
        public const string Name = "Name";

        /// <summary>
        /// Constant for the acceleration factor
        /// </summary>
        public const string SimulationConfigurationAccelerationFactor = "SimulationConfigurationAccelerationFactor";

        /// <summary>
        /// Constant for the break at time
        /// </summary>
        public const string SimulationConfigurationBreakAtTime = "SimulationConfigurationBreakAtTime";

        /// <summary>
        /// Constant for the bus logging
        /// </summary>
        public const string SimulationConfigurationEnableBusSimulationLog = "SimulationConfigurationEnableBusSimulationLog";

        /// <summary>
        /// Constant for the logging
        /// </summary>
        public const string SimulationConfigurationEnableSimulationLog = "SimulationConfigurationEnableSimulationLog";

        /// <summary>
        /// Constant for the simulation time
        /// </summary>
        public const string SimulationConfigurationSimulationTime = "SimulationConfigurationSimulationTime";

        /// <summary>
        /// Constant for the single step time
        /// </summary>
        public const string SimulationConfigurationSingleStepTime = "SimulationConfigurationSingleStepTime";

        /// <summary>
        /// Constant for the System File
        /// </summary>
        public const string SystemFile = "SystemFile";

        /// <summary>
        /// Constant for the com port Id
        /// </summary>
        public const string VpuComPortId = "VpuComPortId";

        /// <summary>
        /// Constant for the port description
        /// </summary>
        public const string VpuPortDescription = "VpuPortDescription";

        /// <summary>
        /// Constant for the development error tracer
        /// </summary>
        public const string VpuDevelopmentErrorTracer = "VpuDevelopmentErrorTracer";

        /// <summary>
        /// Constant for the diagnostic event manager
        /// </summary>
        public const string VpuDiagnosticEventManager = "VpuDiagnosticEventManager";

        /// <summary>
        /// Constant for the drift
        /// </summary>
        public const string VpuDrift = "VpuDrift";

        /// <summary>
        /// Constant for the ECU State Manager
        /// </summary>
        public const string VpuEcuStateManager = "VpuEcuStateManager";

        /// <summary>
        /// Constant for the nvram manager
        /// </summary>
        public const string VpuNvramManager = "VpuNvramManager";

        /// <summary>
        /// Constant for the offset
        /// </summary>
        public const string VpuOffset = "VpuOffset";

        /// <summary>
        /// Constant for the port array size
        /// </summary>
        public const string VpuPortArraySize = "VpuPortArraySize";

        /// <summary>
        /// Constant for the port direction
        /// </summary>
        public const string VpuPortDirection = "VpuPortDirection";

        /// <summary>
        /// Constant for the port init value
        /// </summary>
        public const string VpuPortInitValue = "VpuPortInitValue";

        /// <summary>
        /// Constant for the port origin
        /// </summary>
        public const string VpuPortOrigin = "VpuPortOrigin";

        /// <summary>
        /// Constant for the port receives from
        /// </summary>
        public const string VpuPortReceivesFrom = "VpuPortReceivesFrom";

        /// <summary>
        /// Constant for the port sends to
        /// </summary>
        public const string VpuPortSendsTo = "VpuPortSendsTo";

        /// <summary>
        /// Constant for the port unit
        /// </summary>
        public const string VpuPortUnit = "VpuPortUnit";

        /// <summary>
        /// Constant for the runtime environment
        /// </summary>
        public const string VpuRuntimeEnvironment = "VpuRuntimeEnvironment";

        /// <summary>
        /// Constant for the serial baud rate
        /// </summary>
        public const string VpuSerialBaudRate = "VpuSerialBaudRate";

        /// <summary>
        /// Constant for the tsm id
        /// </summary>
        public const string VpuTsmIdentifier = "VpuTsmIdentifier";

        /// <summary>
        /// Constant for the XCP Settings on Ethernet Port 1
        /// </summary>
        public const string VpuXcpOnEthPort1 = "VpuXcpOnEthPort1";

        /// <summary>
        /// Constant for the XCP Settings on Ethernet Port 2
        /// </summary>
        public const string VpuXcpOnEthPort2 = "VpuXcpOnEthPort2";
        #endregion
    }
}
