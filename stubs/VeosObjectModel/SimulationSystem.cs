// Stand-in for torneTec.Veos.Common.Libraries.VeosObjectModel: a working in-memory simulation system (the system,
// its configuration, its port connections and the events it raises on changes).
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Runtime.CompilerServices;

namespace torneTec.Veos.Common.Libraries.VeosObjectModel
{
    /// <summary>
    /// Base of the model's objects: reports changes of their data to the system they belong to.
    /// </summary>
    internal abstract class ModelItem
    {
        private static Image blankIcon;

        /// <summary>Gets a blank placeholder icon.</summary>
        public Image TypeIcon => blankIcon ?? (blankIcon = new Bitmap(16, 16));

        /// <summary>Gets the system the object belongs to, or null.</summary>
        internal abstract SimulationSystem System { get; }

        /// <summary>Reports a change of a property to the system.</summary>
        protected void Changed(string property)
        {
            this.System?.OnChanged(this, property);
        }

        /// <summary>Sets a field and reports the change, if the value differs.</summary>
        protected void Set<T>(ref T field, T value, [CallerMemberName] string property = null)
        {
            if (!EqualityComparer<T>.Default.Equals(field, value))
            {
                field = value;
                this.Changed(property);
            }
        }
    }

    /// <summary>Items kept in order and found by id.</summary>
    internal class IdCollection<T> : KeyedCollection<Guid, T>, IIdCollection<T>
    {
        private readonly Func<T, Guid> key;

        public IdCollection(Func<T, Guid> key)
        {
            this.key = key;
        }

        protected override Guid GetKeyForItem(T item) => this.key(item);
    }

    /// <summary>A system read from an archive.</summary>
    internal class SimulationApplication : ISimulationApplication
    {
        public SimulationApplication(ISimulationSystem simulationSystem, string applicationFilePath)
        {
            this.SimulationSystem = simulationSystem;
            this.ApplicationFilePath = applicationFilePath;
        }

        public ISimulationSystem SimulationSystem { get; }

        public string ApplicationFilePath { get; }
    }

    /// <summary>Author, description and generation date.</summary>
    internal class MetaData : ModelItem, IMetaData
    {
        private readonly ModelItem owner;
        private string author;
        private string description;
        private DateTime generationDate;

        public MetaData(ModelItem owner)
        {
            this.owner = owner;
        }

        public string Author { get => this.author; set => this.Set(ref this.author, value); }

        public string Description { get => this.description; set => this.Set(ref this.description, value); }

        public DateTime GenerationDate { get => this.generationDate; set => this.Set(ref this.generationDate, value); }

        internal override SimulationSystem System => this.owner.System;
    }

    /// <summary>Simulation options and the VPU configurations of a system.</summary>
    internal class ProjectConfiguration : ModelItem, IProjectConfiguration
    {
        internal readonly List<VpuConfiguration> Configurations = new List<VpuConfiguration>();
        private readonly SimulationSystem system;
        private string projectName = string.Empty;
        private double realTimeFactor = 1.0;
        private double breakAtTime;
        private double stepTime = 0.001;
        private double simulationTime;
        private bool enableSimulationLog;
        private bool enableBusSimulationLog;

        public ProjectConfiguration(SimulationSystem system)
        {
            this.system = system;
        }

        public string ProjectName { get => this.projectName; set => this.Set(ref this.projectName, value); }

        public double RealTimeFactor { get => this.realTimeFactor; set => this.Set(ref this.realTimeFactor, value); }

        public double BreakAtTime { get => this.breakAtTime; set => this.Set(ref this.breakAtTime, value); }

        public double StepTime { get => this.stepTime; set => this.Set(ref this.stepTime, value); }

        public double SimulationTime { get => this.simulationTime; set => this.Set(ref this.simulationTime, value); }

        public bool EnableSimulationLog { get => this.enableSimulationLog; set => this.Set(ref this.enableSimulationLog, value); }

        public bool EnableBusSimulationLog { get => this.enableBusSimulationLog; set => this.Set(ref this.enableBusSimulationLog, value); }

        public IReadOnlyList<IVpuConfiguration> VpuConfigurations => this.Configurations;

        internal override SimulationSystem System => this.system;
    }

    /// <summary>Configuration of one VPU in a system.</summary>
    internal class VpuConfiguration : ModelItem, IVpuConfiguration
    {
        private readonly SimulationSystem system;
        private SerialPortEnum comPort;
        private double drift;
        private double offset;
        private string vpuName;

        /// <summary>Creates the configuration of a VPU, copying the values of a former one if given.</summary>
        public VpuConfiguration(SimulationSystem system, Vpu vpu, IVpuConfiguration former)
        {
            this.system = system;
            this.ReferencedVpu = vpu;
            this.comPort = former?.ComPort ?? SerialPortEnum.None;
            this.drift = former?.Drift ?? 0;
            this.offset = former?.Offset ?? 0;
            this.vpuName = former?.VpuName ?? vpu.Name;
        }

        public IVpu ReferencedVpu { get; }

        public SerialPortEnum ComPort { get => this.comPort; set => this.Set(ref this.comPort, value); }

        public double Drift { get => this.drift; set => this.Set(ref this.drift, value); }

        public double Offset { get => this.offset; set => this.Set(ref this.offset, value); }

        public string VpuName { get => this.vpuName; set => this.Set(ref this.vpuName, value); }

        internal override SimulationSystem System => this.system;
    }

    /// <summary>
    /// The simulation system: VPUs, buses, port connections, configuration; raises the change events.
    /// </summary>
    internal class SimulationSystem : ModelItem, ISimulationSystem
    {
        internal readonly List<Vpu> VpuList = new List<Vpu>();
        internal readonly List<VpuPortConnection> Connections = new List<VpuPortConnection>();
        internal readonly IdCollection<IBus> BusList = new IdCollection<IBus>(bus => bus.Id);
        internal readonly ProjectConfiguration Configuration;
        private string name;

        public SimulationSystem(Guid id, string name)
        {
            this.Id = id;
            this.name = name;
            this.MetaData = new MetaData(this);
            this.Configuration = new ProjectConfiguration(this);
        }

        public event PropertyChangedEventHandler SimulationPropertyChanged;

        public event PropertyChangedEventHandler ConnectionStateChanged;

        event PropertyChangedEventHandler INotifyPropertyChanged.PropertyChanged
        {
            add { this.SimulationPropertyChanged += value; }
            remove { this.SimulationPropertyChanged -= value; }
        }

        /// <summary>Gets the id of the system.</summary>
        public Guid Id { get; }

        public string Name { get => this.name; set => this.Set(ref this.name, value); }

        public IMetaData MetaData { get; }

        public IProjectConfiguration ProjectConfiguration => this.Configuration;

        public IReadOnlyList<IVpu> Vpus => this.VpuList;

        public IIdCollection<IBus> Buses => this.BusList;

        public IReadOnlyList<IVpuPortConnection> VpuPortConnections => this.Connections;

        internal override SimulationSystem System => this;

        public int ConnectUnconnectedPortsByName()
        {
            var count = 0;
            foreach (var input in this.VpuList.SelectMany(vpu => vpu.Ports).Where(p => p.Direction == VpuPortDirection.Write).ToList())
            {
                var output = this.VpuList.Where(vpu => vpu != input.Vpu).SelectMany(vpu => vpu.Ports)
                    .FirstOrDefault(p => p.Direction != VpuPortDirection.Write && p.Name == input.Name);
                for (var i = 0; output != null && i < Math.Min(input.Items.Count, output.Items.Count); i++)
                {
                    if (input.Items[i].Source == null)
                    {
                        this.Connect(output.Items[i], input.Items[i]);
                        count++;
                    }
                }
            }

            return count;
        }

        public void AddVpu(IVpu vpu)
        {
            var newVpu = (Vpu)vpu;
            var former = newVpu.Configuration;
            newVpu.OwnerSystem?.RemoveVpu(newVpu);
            newVpu.OwnerSystem = this;
            this.VpuList.Add(newVpu);
            this.Configuration.Configurations.Add(new VpuConfiguration(this, newVpu, former));
            this.Changed(nameof(this.Vpus));
        }

        public void RemoveVpu(IVpu vpu)
        {
            foreach (var connection in this.Connections.ToList())
            {
                if (connection.Element.Source.Port.Vpu == vpu)
                {
                    this.RemoveVpuPortConnection(connection);
                }
                else
                {
                    connection.Element.Targets.Where(d => d.Port.Vpu == vpu).ToList().ForEach(connection.Remove);
                }
            }

            this.Configuration.Configurations.RemoveAll(c => c.ReferencedVpu == vpu);
            this.VpuList.Remove((Vpu)vpu);
            ((Vpu)vpu).OwnerSystem = null;
            this.Changed(nameof(this.Vpus));
        }

        public IBus AddNewBus(Guid id, BusProtocolType protocolType)
        {
            var bus = new Bus(this, id, protocolType);
            this.BusList.Add(bus);
            this.Changed(nameof(this.Buses));
            return bus;
        }

        public void RemoveBus(IBus bus)
        {
            var removed = (Bus)bus;
            removed.Controllers.Where(c => c.ConnectedBus == bus).ToList().ForEach(c => c.DisconnectFromBus());
            this.BusList.Remove(removed);
            removed.OwnerSystem = null;
            this.Changed(nameof(this.Buses));
        }

        public IVpuPortConnection AddNewVpuPortConnection(IVpuPortBase sourcePort)
        {
            return this.AddConnection(((VpuPortBase)sourcePort).Items[0]);
        }

        public IVpuPortConnection AddNewVpuPortConnection(IVectorialVpuPort sourcePort, uint elementIndex)
        {
            return this.AddConnection(((VpuPortBase)sourcePort).Items[(int)elementIndex]);
        }

        public void RemoveVpuPortConnection(IVpuPortConnection connection)
        {
            var removed = (VpuPortConnection)connection;
            removed.Element.Targets.ForEach(d => d.Source = null);
            removed.Element.Targets.Clear();
            this.Connections.Remove(removed);
            this.OnConnectionChanged();
        }

        /// <summary>Connects two elements, through the connection of the source element if there is one.</summary>
        internal void Connect(VpuPortDataElement source, VpuPortDataElement destination)
        {
            var connection = this.Connections.FirstOrDefault(c => c.Element.Source == source) ?? this.AddConnection(source);
            connection.ConnectToVpuPort(destination);
        }

        /// <summary>Raises <see cref="SimulationPropertyChanged"/>.</summary>
        internal void OnChanged(object sender, string property)
        {
            this.SimulationPropertyChanged?.Invoke(sender, new PropertyChangedEventArgs(property));
        }

        /// <summary>Raises <see cref="SimulationPropertyChanged"/> and <see cref="ConnectionStateChanged"/> for the connections.</summary>
        internal void OnConnectionChanged()
        {
            var args = new PropertyChangedEventArgs(nameof(this.VpuPortConnections));
            this.SimulationPropertyChanged?.Invoke(this, args);
            this.ConnectionStateChanged?.Invoke(this, args);
        }

        /// <summary>Adds a connection from a source element.</summary>
        internal VpuPortConnection AddConnection(VpuPortDataElement source)
        {
            var connection = new VpuPortConnection(this, source);
            this.Connections.Add(connection);
            this.OnConnectionChanged();
            return connection;
        }
    }
}
