// Stand-in for torneTec.Veos.Common.Libraries.VeosObjectModel (the simulation system model): the interfaces and
// enums SimulationControl calls, written from how it calls them. The working model is in the other files here.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;

namespace torneTec.Veos.Common.Libraries.VeosObjectModel
{
    /// <summary>Kind of a VPU.</summary>
    public enum VpuKind
    {
        VirtualEcu, EnvironmentModel
    }

    /// <summary>Direction of a VPU port, seen from the simulator: <see cref="Write"/> is an input of the VPU.</summary>
    public enum VpuPortDirection
    {
        /// <summary>The simulator writes the port: an input.</summary>
        Write = 0,

        /// <summary>The simulator reads the port: an output.</summary>
        Read = 1,

        /// <summary>A local variable of the VPU, readable: an output.</summary>
        Local = 2
    }

    /// <summary>Serial COM port of a VPU.</summary>
    public enum SerialPortEnum
    {
        None = 0, ComPort1 = 1, ComPort2 = 2, ComPort3 = 3, ComPort4 = 4, ComPort5 = 5, ComPort6 = 6, ComPort7 = 7,
        ComPort8 = 8, ComPort9 = 9, ComPort10 = 10, ComPort11 = 11, ComPort12 = 12, ComPort13 = 13, ComPort14 = 14,
        ComPort15 = 15, ComPort16 = 16
    }

    /// <summary>Protocol of a bus.</summary>
    public enum BusProtocolType
    {
        Can, Lin, FlexRay, Ethernet
    }

    /// <summary>Type of a bus controller.</summary>
    public enum BusControllerType
    {
        Can, Lin, FlexRay, Ethernet
    }

    /// <summary>A collection whose items are also found by their id.</summary>
    public interface IIdCollection<T> : IReadOnlyCollection<T>
    {
        /// <summary>Gets the item with the id.</summary>
        T this[Guid id] { get; }

        /// <summary>Tells whether an item with the id is present.</summary>
        bool Contains(Guid id);
    }

    /// <summary>A simulation system as read from an archive: the system and the archive's full path.</summary>
    public interface ISimulationApplication
    {
        /// <summary>Gets the simulation system.</summary>
        ISimulationSystem SimulationSystem { get; }

        /// <summary>Gets the full path of the archive.</summary>
        string ApplicationFilePath { get; }
    }

    /// <summary>Author, description and generation date of a system or VPU.</summary>
    public interface IMetaData
    {
        string Author { get; set; }

        string Description { get; set; }

        DateTime GenerationDate { get; set; }
    }

    /// <summary>
    /// The root of the model: VPUs, buses, port connections and the project configuration.
    /// <see cref="SimulationPropertyChanged"/> is the same event as <see cref="INotifyPropertyChanged.PropertyChanged"/>.
    /// </summary>
    public interface ISimulationSystem : INotifyPropertyChanged
    {
        /// <summary>Raised on every change of the system's data, with the changed property's name.</summary>
        event PropertyChangedEventHandler SimulationPropertyChanged;

        /// <summary>Raised when port connections change.</summary>
        event PropertyChangedEventHandler ConnectionStateChanged;

        string Name { get; set; }

        IMetaData MetaData { get; }

        IProjectConfiguration ProjectConfiguration { get; }

        IReadOnlyList<IVpu> Vpus { get; }

        IIdCollection<IBus> Buses { get; }

        IReadOnlyList<IVpuPortConnection> VpuPortConnections { get; }

        /// <summary>Connects every unconnected input to the output of the same name on another VPU, element by element.</summary>
        /// <returns>The number of element connections made.</returns>
        int ConnectUnconnectedPortsByName();

        /// <summary>Takes a VPU of another system into this one; it gets a VPU configuration here.</summary>
        void AddVpu(IVpu vpu);

        /// <summary>Removes a VPU with its configuration and every port connection it is part of.</summary>
        void RemoveVpu(IVpu vpu);

        IBus AddNewBus(Guid id, BusProtocolType protocolType);

        void RemoveBus(IBus bus);

        /// <summary>Adds a connection from the (first) element of a port.</summary>
        IVpuPortConnection AddNewVpuPortConnection(IVpuPortBase sourcePort);

        /// <summary>Adds a connection from an element of a vector port.</summary>
        IVpuPortConnection AddNewVpuPortConnection(IVectorialVpuPort sourcePort, uint elementIndex);

        /// <summary>Removes a connection with all its destinations.</summary>
        void RemoveVpuPortConnection(IVpuPortConnection connection);
    }

    /// <summary>Simulation options of a system, and one configuration per VPU.</summary>
    public interface IProjectConfiguration
    {
        string ProjectName { get; set; }

        double RealTimeFactor { get; set; }

        double BreakAtTime { get; set; }

        double StepTime { get; set; }

        double SimulationTime { get; set; }

        bool EnableSimulationLog { get; set; }

        bool EnableBusSimulationLog { get; set; }

        IReadOnlyList<IVpuConfiguration> VpuConfigurations { get; }
    }

    /// <summary>Configuration of one VPU within a system.</summary>
    public interface IVpuConfiguration
    {
        IVpu ReferencedVpu { get; }

        SerialPortEnum ComPort { get; set; }

        double Drift { get; set; }

        double Offset { get; set; }

        string VpuName { get; set; }
    }

    /// <summary>A VPU: ports, bus controllers and build-time data.</summary>
    public interface IVpu
    {
        Guid Id { get; }

        string Name { get; }

        VpuKind VpuKind { get; }

        Image TypeIcon { get; }

        IMetaData MetaData { get; }

        uint PreBuildSerialCommunicationBaudRate { get; }

        ITargetSimulationModule TargetSimulationModule { get; }

        ITargetSoftware TargetSoftware { get; }

        /// <summary>Gets the VPU's configuration in the system it belongs to.</summary>
        IVpuConfiguration Configuration { get; }

        IReadOnlyList<IVpuPortBase> VpuPorts { get; }

        IReadOnlyList<IBusController> BusControllers { get; }

        ISimulationSystem Owner { get; }

        void RemoveBusController(IBusController busController);
    }

    /// <summary>The target simulation module a VPU runs on.</summary>
    public interface ITargetSimulationModule
    {
        string TsmIdentifier { get; }
    }

    /// <summary>The software of a VPU and its XCP services.</summary>
    public interface ITargetSoftware
    {
        ITargetSoftwareConfiguration Configuration { get; }

        IXcpService InternalXcpService { get; }

        IXcpService ExternalXcpService { get; }
    }

    /// <summary>Build configuration of a VPU's software.</summary>
    public interface ITargetSoftwareConfiguration
    {
        bool HasXcp { get; }
    }

    /// <summary>An XCP on Ethernet service.</summary>
    public interface IXcpService
    {
        uint TcpPort { get; }
    }

    /// <summary>A port of a VPU.</summary>
    public interface IVpuPortBase
    {
        string Name { get; }

        string Description { get; }

        string Origin { get; }

        string Unit { get; }

        VpuPortDirection Direction { get; }

        IVpu Owner { get; }

        Image TypeIcon { get; }
    }

    /// <summary>A port of one data element.</summary>
    public interface IScalarVpuPort : IVpuPortBase
    {
        IVpuPortDataElement Element { get; }
    }

    /// <summary>A port of several data elements.</summary>
    public interface IVectorialVpuPort : IVpuPortBase
    {
        IVpuPortDataElementList Elements { get; }

        uint ArraySize { get; }
    }

    /// <summary>The data elements of a vector port, indexable by <see cref="int"/> and <see cref="uint"/>.</summary>
    public interface IVpuPortDataElementList : IReadOnlyList<IVpuPortDataElement>
    {
        IVpuPortDataElement this[uint index] { get; }
    }

    /// <summary>One value of a port.</summary>
    public interface IVpuPortDataElement
    {
        string Name { get; }

        double InitialValue { get; set; }

        uint ElementIndex { get; }

        uint InternalAccessIndex { get; }

        IVpuPortBase Owner { get; }

        /// <summary>Gets the element this one receives from, or null.</summary>
        IVpuPortDataElement SourceElementReference { get; }

        /// <summary>Gets whether the element receives from, or sends to, another element.</summary>
        bool IsConnected { get; }

        Image TypeIcon { get; }
    }

    /// <summary>A port connection: one source element sending to many destination elements.</summary>
    public interface IVpuPortConnection
    {
        IVpuPortBase SourcePort { get; }

        IReadOnlyList<IVpuPortBase> DestinationPorts { get; }

        IReadOnlyList<IVpuPortElementConnection> SourceElements { get; }

        /// <summary>Makes the destination element receive from this connection's source element.</summary>
        void ConnectToVpuPort(IVpuPortDataElement destination);
    }

    /// <summary>The source element of a port connection and its destinations.</summary>
    public interface IVpuPortElementConnection
    {
        IVpuPortDataElement Source { get; }

        double InitialValue { get; }

        IVpuPortConnection Owner { get; }

        void RemoveDestinationPortReference(IScalarVpuPort destinationPort);

        void RemoveDestinationPortReference(IVectorialVpuPort destinationPort, uint elementIndex);
    }

    /// <summary>A bus and its messages.</summary>
    public interface IBus
    {
        Guid Id { get; }

        string Name { get; set; }

        uint BitsPerSecond { get; set; }

        BusProtocolType ProtocolType { get; }

        Image TypeIcon { get; }

        IIdCollection<IBusMessage> BusMessages { get; }

        IBusMessage AddNewBusMessage(Guid id);

        /// <summary>Removes a message, and the controllers' references to it.</summary>
        void RemoveBusMessage(IBusMessage message);

        void AddBusControllerReference(IBusController busController);

        void RemoveBusControllerReference(IBusController busController);
    }

    /// <summary>A message on a bus.</summary>
    public interface IBusMessage
    {
        Guid Id { get; }

        string Name { get; set; }

        uint FrameIdentifier { get; set; }

        uint LengthInBit { get; set; }
    }

    /// <summary>A message a bus controller transmits, with its PDU id.</summary>
    public interface IBusTxItem
    {
        IBusMessage BusMessageToTransmit { get; }

        uint PduIdentifier { get; }
    }

    /// <summary>A bus controller of a VPU.</summary>
    public interface IBusController
    {
        string Name { get; }

        uint ControllerId { get; }

        BusControllerType ControllerType { get; }

        Image TypeIcon { get; }

        IBus ConnectedBus { get; }

        /// <summary>Gets a copy of the received messages.</summary>
        IReadOnlyList<IBusMessage> RxMessages { get; }

        /// <summary>Gets a copy of the transmitted messages.</summary>
        IReadOnlyList<IBusTxItem> TxMessages { get; }

        void ConnectToBus(IBus bus);

        /// <summary>Disconnects from the bus, dropping the message references too.</summary>
        void DisconnectFromBus();

        void AddRxMessageReference(IBusMessage message);

        void RemoveRxMessageReference(IBusMessage message);

        void AddTxMessageReference(IBusMessage message, uint pduIdentifier);

        void RemoveTxMessageReference(IBusTxItem txItem);
    }
}
