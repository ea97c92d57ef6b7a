// Stand-in for torneTec.Veos.Common.Libraries.VeosObjectModel: working VPUs, their ports and data elements, and the
// port connections between data elements.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace torneTec.Veos.Common.Libraries.VeosObjectModel
{
    /// <summary>A VPU.</summary>
    internal class Vpu : ModelItem, IVpu
    {
        internal readonly List<VpuPortBase> Ports = new List<VpuPortBase>();
        internal readonly List<BusController> Controllers = new List<BusController>();

        public Vpu(Guid id, string name)
        {
            this.Id = id;
            this.Name = name;
            this.MetaData = new MetaData(this);
        }

        public Guid Id { get; }

        public string Name { get; }

        public VpuKind VpuKind { get; internal set; }

        public IMetaData MetaData { get; }

        public uint PreBuildSerialCommunicationBaudRate { get; internal set; }

        public ITargetSimulationModule TargetSimulationModule { get; internal set; } = new TargetSimulationModule(string.Empty);

        public ITargetSoftware TargetSoftware { get; internal set; } = new TargetSoftware(false, 0, 0);

        public IVpuConfiguration Configuration => this.OwnerSystem?.Configuration.Configurations.FirstOrDefault(c => c.ReferencedVpu == this);

        public IReadOnlyList<IVpuPortBase> VpuPorts => this.Ports;

        public IReadOnlyList<IBusController> BusControllers => this.Controllers;

        public ISimulationSystem Owner => this.OwnerSystem;

        internal SimulationSystem OwnerSystem { get; set; }

        internal override SimulationSystem System => this.OwnerSystem;

        public void RemoveBusController(IBusController busController)
        {
            if (this.Controllers.Remove((BusController)busController))
            {
                this.Changed(nameof(this.BusControllers));
            }
        }
    }

    /// <summary>The target simulation module of a VPU.</summary>
    internal class TargetSimulationModule : ITargetSimulationModule
    {
        public TargetSimulationModule(string tsmIdentifier)
        {
            this.TsmIdentifier = tsmIdentifier;
        }

        public string TsmIdentifier { get; }
    }

    /// <summary>The software of a VPU; it is its own configuration.</summary>
    internal class TargetSoftware : ITargetSoftware, ITargetSoftwareConfiguration
    {
        public TargetSoftware(bool hasXcp, uint internalTcpPort, uint externalTcpPort)
        {
            this.HasXcp = hasXcp;
            this.InternalXcpService = new XcpService(internalTcpPort);
            this.ExternalXcpService = new XcpService(externalTcpPort);
        }

        public ITargetSoftwareConfiguration Configuration => this;

        public bool HasXcp { get; }

        public IXcpService InternalXcpService { get; }

        public IXcpService ExternalXcpService { get; }
    }

    /// <summary>An XCP service.</summary>
    internal class XcpService : IXcpService
    {
        public XcpService(uint tcpPort)
        {
            this.TcpPort = tcpPort;
        }

        public uint TcpPort { get; }
    }

    /// <summary>A port of a VPU, with its data elements.</summary>
    internal abstract class VpuPortBase : ModelItem, IVpuPortBase
    {
        internal readonly List<VpuPortDataElement> Items = new List<VpuPortDataElement>();

        protected VpuPortBase(Vpu vpu, string name, VpuPortDirection direction)
        {
            this.Vpu = vpu;
            this.Name = name;
            this.Direction = direction;
        }

        public string Name { get; }

        public string Description { get; internal set; } = string.Empty;

        public string Origin { get; internal set; } = string.Empty;

        public string Unit { get; internal set; } = string.Empty;

        public VpuPortDirection Direction { get; }

        public IVpu Owner => this.Vpu;

        internal Vpu Vpu { get; }

        internal override SimulationSystem System => this.Vpu.OwnerSystem;

        /// <summary>Adds the next data element.</summary>
        internal VpuPortDataElement AddElement(string name, double initialValue, uint accessIndex)
        {
            var element = new VpuPortDataElement(this, (uint)this.Items.Count, name, initialValue, accessIndex);
            this.Items.Add(element);
            return element;
        }
    }

    /// <summary>A port of one data element.</summary>
    internal class ScalarVpuPort : VpuPortBase, IScalarVpuPort
    {
        public ScalarVpuPort(Vpu vpu, string name, VpuPortDirection direction)
            : base(vpu, name, direction)
        {
        }

        public IVpuPortDataElement Element => this.Items[0];
    }

    /// <summary>A port of several data elements.</summary>
    internal class VectorialVpuPort : VpuPortBase, IVectorialVpuPort
    {
        public VectorialVpuPort(Vpu vpu, string name, VpuPortDirection direction)
            : base(vpu, name, direction)
        {
        }

        public IVpuPortDataElementList Elements => new ElementList(this.Items.ToArray());

        public uint ArraySize => (uint)this.Items.Count;

        /// <summary>The elements, indexable by int and uint.</summary>
        private class ElementList : ReadOnlyCollection<IVpuPortDataElement>, IVpuPortDataElementList
        {
            public ElementList(IList<IVpuPortDataElement> elements)
                : base(elements)
            {
            }

            public IVpuPortDataElement this[uint index] => this[(int)index];
        }
    }

    /// <summary>One value of a port.</summary>
    internal class VpuPortDataElement : ModelItem, IVpuPortDataElement
    {
        private double initialValue;

        public VpuPortDataElement(VpuPortBase port, uint elementIndex, string name, double initialValue, uint accessIndex)
        {
            this.Port = port;
            this.ElementIndex = elementIndex;
            this.Name = name;
            this.initialValue = initialValue;
            this.InternalAccessIndex = accessIndex;
        }

        public string Name { get; }

        public double InitialValue { get => this.initialValue; set => this.Set(ref this.initialValue, value); }

        public uint ElementIndex { get; }

        public uint InternalAccessIndex { get; }

        public IVpuPortBase Owner => this.Port;

        public IVpuPortDataElement SourceElementReference => this.Source;

        public bool IsConnected => this.Source != null
            || (this.System != null && this.System.Connections.Any(c => c.Element.Source == this && c.Element.Targets.Count > 0));

        internal VpuPortBase Port { get; }

        /// <summary>Gets or sets the element this one receives from.</summary>
        internal VpuPortDataElement Source { get; set; }

        internal override SimulationSystem System => this.Port.System;
    }

    /// <summary>A port connection: one source element, many destination elements.</summary>
    internal class VpuPortConnection : IVpuPortConnection
    {
        private readonly SimulationSystem system;

        public VpuPortConnection(SimulationSystem system, VpuPortDataElement source)
        {
            this.system = system;
            this.Element = new VpuPortElementConnection(this, source);
        }

        public IVpuPortBase SourcePort => this.Element.Source.Owner;

        public IReadOnlyList<IVpuPortBase> DestinationPorts => this.Element.Targets.Select(d => d.Port).Distinct().ToList();

        public IReadOnlyList<IVpuPortElementConnection> SourceElements => new[] { this.Element };

        internal VpuPortElementConnection Element { get; }

        public void ConnectToVpuPort(IVpuPortDataElement destination)
        {
            var target = (VpuPortDataElement)destination;
            target.Source = this.Element.Source;
            this.Element.Targets.Add(target);
            this.system.OnConnectionChanged();
        }

        /// <summary>Removes a destination; a connection left without destinations leaves the system.</summary>
        internal void Remove(VpuPortDataElement destination)
        {
            if (this.Element.Targets.Remove(destination))
            {
                destination.Source = null;
                if (this.Element.Targets.Count == 0)
                {
                    this.system.Connections.Remove(this);
                }

                this.system.OnConnectionChanged();
            }
        }
    }

    /// <summary>The source element of a connection and its destination elements.</summary>
    internal class VpuPortElementConnection : IVpuPortElementConnection
    {
        internal readonly List<VpuPortDataElement> Targets = new List<VpuPortDataElement>();

        public VpuPortElementConnection(VpuPortConnection owner, VpuPortDataElement source)
        {
            this.Connection = owner;
            this.Source = source;
        }

        public VpuPortDataElement Source { get; }

        IVpuPortDataElement IVpuPortElementConnection.Source => this.Source;

        public double InitialValue => this.Source.InitialValue;

        public IVpuPortConnection Owner => this.Connection;

        internal VpuPortConnection Connection { get; }

        public void RemoveDestinationPortReference(IScalarVpuPort destinationPort)
        {
            this.Connection.Remove(((VpuPortBase)destinationPort).Items[0]);
        }

        public void RemoveDestinationPortReference(IVectorialVpuPort destinationPort, uint elementIndex)
        {
            this.Connection.Remove(((VpuPortBase)destinationPort).Items[(int)elementIndex]);
        }
    }
}
