namespace torneTec.Veos.Components.SimulationControl.Internal.Entities
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.IO;
    using System.Linq;
    using torneTec.Veos.Common.Libraries.VeosObjectModel;
    using torneTec.Veos.Common.Libraries.VeosTypes;
    using torneTec.Veos.Components.SimulationControl.Entities;
    using torneTec.Veos.Components.SimulationControl.Internal.States;
    using torneTec.Veos.Components.SimulationControl.Messages;
    using torneTec.Veos.Components.SimulationControl.Properties;

    /// <summary>
    /// project with entities which represents data from OSA File
    /// </summary>
    internal class Project : IProject
    {
        #region fields

        /// <summary>
        /// project root element
        /// </summary>
        private readonly ISimulationSystem simulationSystem;

        /// <summary>
        /// report downloaded signals
        /// </summary>
        private readonly Dictionary<Tuple<IVpuPortDataElementEntity, IVpuPortElementConnectionEntity>,
                              IVpuPortDataElementEntity> vpuPortElementConnectionEntities =
            new Dictionary<Tuple<IVpuPortDataElementEntity, IVpuPortElementConnectionEntity>,
                IVpuPortDataElementEntity>();

        /// <summary>
        /// project configuration
        /// </summary>
        private readonly IProjectConfigurationEntity projectConfigurationEntity;

        #endregion

        #region Ctor

        /// <summary>
        /// init project
        /// </summary>
        /// <param name="simulationSystem">project root element</param>
        public Project(ISimulationSystem simulationSystem)
        {
            this.simulationSystem = simulationSystem;
            // The configuration wrapper must exist before the name fallback below, which writes
            // through it.
            this.projectConfigurationEntity = new ProjectConfiguration(this.simulationSystem.ProjectConfiguration);

            // An empty or whitespace configuration name is filled from the simulation system name.
            if (string.IsNullOrWhiteSpace(this.projectConfigurationEntity.ProjectName))
            {
                this.projectConfigurationEntity.ProjectName = this.simulationSystem.Name;
            }

            // init vpus entities
            this.Vpus = new EntityList<IVpuEntity>();
            // Vpus must be filled before connections are built, because InitVpuConnections reads
            // the ports of these entities.
            foreach (var vpu in this.simulationSystem.Vpus)
            {
                // A VPU without a configuration entry gets null; with several entries for one Id
                // the first is used.
                var vpuConfig = this.simulationSystem.ProjectConfiguration.VpuConfigurations
                                    .Where(conf => conf.ReferencedVpu.Id == vpu.Id)
                                    .FirstOrDefault();
                this.Vpus.Add(new VpuEntity(vpu, vpuConfig, this));
            }

            // init busses entities
            this.Buses = new EntityList<IBusEntity>();
            foreach (var bus in this.simulationSystem.Buses)
            {
                this.Buses.Add(new Bus(bus));
            }

            // init VPU connections
            this.InitVpuConnections();

            // set auto connection as inactive.
            this.AutoconnectActive = false;
        }

        #endregion

        /// <summary>
        /// project image
        /// </summary>
        [Browsable(false)]
        public Image Image
        {
            get { return EntityIcons.Project1; }
        }

        /// <summary>
        /// simulation system name
        /// </summary>
        [Browsable(false)]
        public string Name
        {
            get { return this.simulationSystem.Name; }
        }

        /// <summary>
        /// get author of project from osa file
        /// </summary>
        [OsimCategory(CategoryNames.CategoryGeneral, 1)]
        [OsimDisplayName(PropertyNames.Author)]
        public string ProjectAuthor
        {
            get
            {
                return this.simulationSystem.MetaData.Author;
            }

            set
            {
                this.simulationSystem.MetaData.Author = value;
            }
        }

        /// <summary>
        /// get description od osa file
        /// </summary>
        [OsimCategory(CategoryNames.CategoryGeneral, 1)]
        [OsimDisplayName(PropertyNames.Description)]
        public string ProjectDescription
        {
            get
            {
                return this.simulationSystem.MetaData.Description;
            }

            set
            {
                this.simulationSystem.MetaData.Description = value;
            }
        }

        /// <summary>
        /// get project name from osa file
        /// </summary>
        [OsimCategory(CategoryNames.CategoryGeneral, 1)]
        [OsimDisplayName(PropertyNames.Name)]
        public string ProjectName
        {
            get
            {
                // ProjectName and Name both read the simulation system name; the configuration's
                // ProjectName is a separate value.
                return this.simulationSystem.Name;
            }

            set
            {
                this.simulationSystem.Name = value;
            }
        }

        /// <summary>
        /// get creation date of osa file / project
        /// </summary>
        [OsimCategory(CategoryNames.CategoryGeneral, 1)]
        [OsimDisplayName(PropertyNames.CreationDate)]
        public string ProjectCreated
        {
            get
            {
                DateTime generationDate = this.simulationSystem.MetaData.GenerationDate;
                // A generation date with zero ticks, the DateTime default, is shown as the current
                // local time, recomputed on every read.
                return generationDate.Ticks <= 0
                           ? string.Format("{0} {1}", DateTime.Now.ToLongDateString(), DateTime.Now.ToLongTimeString())
                           : string.Format(
                               "{0} {1}",
                               this.simulationSystem.MetaData.GenerationDate.ToLongDateString(),
                               this.simulationSystem.MetaData.GenerationDate.ToLongTimeString());

            }
        }

        /// <summary>
        /// get project configuration
        /// </summary>
        [Browsable(false)]
        public IProjectConfigurationEntity ProjectConfiguration
        {
            get { return this.projectConfigurationEntity; }
        }

        /// <summary>
        /// get vpus entities
        /// </summary>
        [Browsable(false)]
        public IEntityList<IVpuEntity> Vpus { get; private set; }

        /// <summary>
        /// get bussed entities
        /// </summary>
        [Browsable(false)]
        public IEntityList<IBusEntity> Buses { get; private set; }

        /// <summary>
        /// get vpu port connections
        /// </summary>
        [Browsable(false)]
        public Dictionary<Tuple<IVpuPortDataElementEntity, IVpuPortElementConnectionEntity>,
                          IVpuPortDataElementEntity> VpuPortElementConnections
        {
            // Each key pairs a destination element with its connection entity; the value is the
            // source element. The live dictionary is returned, and InitVpuConnections clears and
            // refills it.
            get { return this.vpuPortElementConnectionEntities; }
        }

        /// <summary>
        /// get file name of OSA file
        /// </summary>
        /// <value>
        /// The simulation system.
        /// </value>
        [OsimCategory(CategoryNames.CategoryGeneral, 1)]
        [OsimDisplayName(PropertyNames.SystemFile)]
        [OsimDescription(PropertyNames.SystemFile)]
        public string OSAFile
        {
            get
            {
                // Without a system file the result is empty; a relative SystemFile is resolved
                // against the current working directory by FileInfo.
                if (this.SystemFile == null)
                {
                    return string.Empty;
                }

                return new FileInfo(this.SystemFile).FullName;
            }
        }

        /// <summary>
        /// Full path of OSA File.
        /// </summary>
        /// <value>The SystemFile full path.</value>
        [Browsable(false)]
        public string SystemFile { get; set; }

        /// <summary>
        /// initialize vpu connections
        /// </summary>
        public void InitVpuConnections()
        {
            // clear connections
            this.vpuPortElementConnectionEntities.Clear();

            // get all vpu port connections which are in osa document
            var allVpuPortElemConns = this.simulationSystem.VpuPortConnections.SelectMany(x => x.SourceElements);

            // get all vpu port entities which port direction is different from 0
            var vpuPortEntities = this.Vpus.SelectMany(x => x.VpuPorts.Where(
                p => p.Direction == VpuPortDirection.Local.ToString()
                    || p.Direction == VpuPortDirection.Read.ToString()));

            // get all vpu port DATA entities which port direction is different from 0
            var vpuPortElemEntities = vpuPortEntities.SelectMany(p => p.DataElements);

            // get all VPU IN ports. prot direction == 0
            var inPorts =
                this.Vpus.SelectMany(x => x.VpuPorts.Where(p => p.Direction == VpuPortDirection.Write.ToString()));

            // get all VPU IN port DATA entities.
            var inPortsElements = inPorts.SelectMany(
                x => x.DataElements.Where(el => el.VpuPortDataElement.SourceElementReference != null));

            // create vpuPortDataElementEntyties dictionary
            var connectedVpuPortElements =
                new Dictionary<IVpuPortDataElement, IVpuPortElementConnection>();
            // The queries above are deferred and run in these loops, so they read the current Vpus
            // and document. Only the first document connection per source element is kept; later
            // ones with the same Source are ignored.
            foreach (var dl in allVpuPortElemConns)
            {
                if (!connectedVpuPortElements.ContainsKey(dl.Source))
                {
                    connectedVpuPortElements.Add(dl.Source, dl);
                }
            }

            // create vpuPortElement dictionary (key vpu data element, value vpu enitity)
            var vpuOutPortElDict = vpuPortElemEntities.ToDictionary(p => p.VpuPortDataElement);

            // Sources come only from Local or Read ports, destinations only from Write ports with
            // a source reference. A referenced source element must belong to a Local or Read port,
            // otherwise the dictionary lookup throws KeyNotFoundException.
            foreach (var element in inPortsElements)
            {
                // Destinations whose source has no connection in the document are skipped.
                if (connectedVpuPortElements.ContainsKey(element.VpuPortDataElement.SourceElementReference))
                {
                    // One connection entity groups all destinations of a source: if the source
                    // already has one, this destination is added to it.
                    if (this.VpuPortElementConnections.ContainsValue(vpuOutPortElDict[element.VpuPortDataElement.SourceElementReference]))
                    {
                        // The ContainsValue check above guarantees that this search finds an
                        // entry.
                        var ret = this.vpuPortElementConnectionEntities.
                            FirstOrDefault(el => el.Value.Equals(vpuOutPortElDict[element.VpuPortDataElement.SourceElementReference]));
                        ret.Key.Item2.Destinations.Add(element);

                        var connectionKey = new Tuple<IVpuPortDataElementEntity, IVpuPortElementConnectionEntity>(element, ret.Key.Item2);
                        // Tuple keys compare by their items, so the same destination and
                        // connection entity are stored once.
                        if (!this.VpuPortElementConnections.ContainsKey(connectionKey))
                        {
                            this.VpuPortElementConnections.Add(connectionKey, vpuOutPortElDict[element.VpuPortDataElement.SourceElementReference]);
                        }
                    }
                    else
                    {
                        // First destination seen for this source: the entity is created from the
                        // document connection and given its source.
                        var vpuPortElemConnEntity = new VpuPortElementConnectionEntity(
                            connectedVpuPortElements[element.VpuPortDataElement.SourceElementReference], this)
                        {
                            Source = vpuOutPortElDict[element.VpuPortDataElement.SourceElementReference]
                        };

                        vpuPortElemConnEntity.Destinations.Add(element);

                        var connectionKey = new Tuple<IVpuPortDataElementEntity, IVpuPortElementConnectionEntity>(element, vpuPortElemConnEntity);
                        if (!this.VpuPortElementConnections.ContainsKey(connectionKey))
                        {
                            this.VpuPortElementConnections.Add(connectionKey, vpuOutPortElDict[element.VpuPortDataElement.SourceElementReference]);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// connects all Vpu ports by name
        /// </summary>
        /// <returns>
        /// The number of connections established.
        /// </returns>
        public int ConnectUnconnectedPortsByName()
        {
            // AutoconnectActive is true only during the system call below; the entity map is then
            // rebuilt from the document so it includes the new connections.
            this.AutoconnectActive = true;

            int ret = this.simulationSystem.ConnectUnconnectedPortsByName();

            this.AutoconnectActive = false;

            // update vpu connection list
            this.InitVpuConnections();

            // return its the number of connections established
            return ret;
        }

        /// <summary>
        /// connect two VPU ports
        /// </summary>
        /// <param name="sourceVpu">
        /// name of vpu with out port
        /// </param>
        /// <param name="sourcePortName">
        /// name of out port name
        /// </param>
        /// <param name="destVpu">
        /// name of vpu with in port
        /// </param>
        /// <param name="destPortName">
        /// name of in port
        /// </param>
        /// <param name="sourceElementIndex">
        /// The source element index. (index in data element list)
        /// </param>
        /// <param name="destElementIndex">
        /// The destination element index. (index in data element list)
        /// </param>
        public void ConnectVpuPorts(
            string sourceVpu, string sourcePortName, string destVpu, string destPortName, uint sourceElementIndex, uint destElementIndex)
        {
            // VPU and port names match exactly and case-sensitively; the first match is used.
            var vpus = this.Vpus.Where(vpu => vpu.Name.Equals(sourceVpu));
            var vpuEntities = vpus as IVpuEntity[] ?? vpus.ToArray();
            var srcVpu = vpuEntities.FirstOrDefault();

            var destVpus = this.Vpus.Where(vpu => vpu.Name.Equals(destVpu));
            var destVpuEntities = destVpus as IVpuEntity[] ?? destVpus.ToArray();
            var dstVpu = destVpuEntities.FirstOrDefault();

            IVpuPortEntity srcPort = null;
            IVpuPortEntity dstPort = null;

            if (srcVpu != null)
            {
                srcPort = srcVpu.VpuPorts.Where(vpuPort => vpuPort.Name == sourcePortName).FirstOrDefault();
            }

            if (dstVpu != null)
            {
                dstPort = dstVpu.VpuPorts.Where(vpuPort => vpuPort.Name == destPortName).FirstOrDefault();
            }

            // Unknown VPU or port names make this a no-op.
            if (dstPort != null)
            {
                // The index is resolved before the source port is checked, so an index outside the
                // destination's data elements throws ArgumentOutOfRangeException even when the
                // source is unknown; values above int.MaxValue become negative in the cast and
                // throw as well.
                var destDataElement = dstPort.DataElements.ElementAt((int)destElementIndex);
                if (srcPort != null)
                {
                    srcPort.AddVpuPortConnection(sourceElementIndex, destDataElement);
                }
            }
        }

        /// <summary>
        /// get if auto connect is active
        /// </summary>
        [Browsable(false)]
        public bool AutoconnectActive { get; private set; }

        /// <summary>
        /// import VPU to OSA
        /// </summary>
        /// <param name="vpuEntity">
        /// The VPU entity.
        /// </param>
        /// <param name="importConnectedBuses">
        /// The import Connected Buses.
        /// </param>
        public void ImportVpu(IVpuEntity vpuEntity, bool importConnectedBuses)
        {
            // Checked in this order: same entity, same name, same Id, then clashing
            // XCP-on-Ethernet ports, each with ArgumentException.
            if (this.Vpus.Contains(vpuEntity))
            {
                throw new ArgumentException(
                    string.Format("Given VPU {0} is already imported", vpuEntity.Name));
            }
            
            if (this.Vpus.Any(vpu => vpu.Name == vpuEntity.Name))
            {
                throw new ArgumentException("VPU with this name '" + vpuEntity.Name + "' already exists in OSA file");
            }

            if (this.Vpus.Any(vpu => vpu.Id == vpuEntity.Id))
            {
                throw new ArgumentException(string.Format("VPU {0} with this Id {1} already exists in OSA file", vpuEntity.Name, vpuEntity.Id));
            }

            // Port 0 is ignored and may repeat; any other port must be unique across existing VPUs
            // and both ports of the new one. Example: existing ports 5000 and 0 with new ports
            // 5000 and 5001 leave three entries but two distinct ones, so the import throws.
            var ethPorts = this.Vpus.SelectMany(vpu => new[] { vpu.XcpOnEthPort1, vpu.XcpOnEthPort2 }).ToList();
            ethPorts.Add(vpuEntity.XcpOnEthPort1);
            ethPorts.Add(vpuEntity.XcpOnEthPort2);
            ethPorts.RemoveAll(c => c == 0);
            if (ethPorts.Count > ethPorts.Distinct().Count())
            {
                throw new ArgumentException(
                    string.Format(
                        "Failed to import VPU {0} cause XCP-Port 1 {1} or Xcp-Port 2 {2} are already present in simulation system",
                        vpuEntity.Name,
                        vpuEntity.XcpOnEthPort1,
                        vpuEntity.XcpOnEthPort2));
            }

            // remov all vpu connections 
            this.RemoveAllVpuPortConnections(vpuEntity);

            // read data from vpu entity
            var comPort = ((VpuEntity)vpuEntity).internalVpu.Configuration.ComPort;
            // Settings are captured before AddVpu and copied below into the project's
            // configuration entry for this VPU.
            var drift = ((VpuEntity)vpuEntity).internalVpu.Configuration.Drift;
            var offset = ((VpuEntity)vpuEntity).internalVpu.Configuration.Offset;
            var vpuName = ((VpuEntity)vpuEntity).internalVpu.Name;

            // add vpu
            this.simulationSystem.AddVpu(((VpuEntity)vpuEntity).internalVpu);

            // add buses
            if (importConnectedBuses)
            {
                // Connected buses are cloned into this system and the controllers are rewired to
                // the clones.
                this.ImportBuses(((VpuEntity)vpuEntity).internalVpu);
            }
            else
            {
                // Without bus import, every controller of the imported VPU is left unconnected.
                foreach (var busController in ((VpuEntity)vpuEntity).internalVpu.BusControllers)
                {
                    busController.DisconnectFromBus();
                }
            }

            // assign configuraton
            var projectConfig = this.simulationSystem.ProjectConfiguration;

            IVpuEntity vpuConfigEntity = null;

            // get vpu configuration from simcontrol
            // vpuEntity doesn't contain configuration --> search by id!
            var newVpu = this.simulationSystem.Vpus.Where(vpu => vpu.Id == ((VpuEntity)vpuEntity).internalVpu.Id).FirstOrDefault();

            if (newVpu != null)
            {
                var vpuConfiguration = projectConfig.VpuConfigurations.Where(conf => conf.ReferencedVpu.Id == newVpu.Id).FirstOrDefault();

                if (vpuConfiguration != null)
                {
                    vpuConfiguration.ComPort = comPort;

                    // set miscellaneous settings
                    vpuConfiguration.Drift = drift;
                    vpuConfiguration.Offset = offset;

                    // set name explicitly cause it differes from name defined in osa import file
                    vpuConfiguration.VpuName = vpuName;

                    // The entity is rebuilt from the project's VPU and configuration, so Vpus
                    // holds this new instance and not the caller's entity.
                    vpuConfigEntity = new VpuEntity(newVpu, vpuConfiguration, this);
                }
            }

            // add to vpu list
            this.Vpus.Add(vpuConfigEntity);
            // Raised only after Vpus holds the new entity.
            StateManager.Instance.ProjectLoadedChanged();
            StateManager.Instance.ProjectLoadedNoDownload();
        }

        /// <summary>
        /// remove all VPU port connections to vpus port elements
        /// </summary>
        /// <param name="vpuEntity">
        /// The VPU entity in which port elements shout be cleared.
        /// </param>
        private void RemoveAllVpuPortConnections(IVpuEntity vpuEntity)
        {
            // remove vpu ports connections
            var vpuPortEntity = vpuEntity.VpuPorts.FirstOrDefault();

            // If there are existing Vpu ports remove all connections to those elements
            if (vpuPortEntity != null)
            {
                // Every port connection of the system that owns this VPU's ports, reached through
                // Owner.Owner, is removed, not only those of this VPU. A VPU without ports removes
                // nothing. The loop runs backwards so that removals do not shift the items not yet
                // visited.
                var simulationSystem = vpuPortEntity.VpuPortBase.Owner.Owner;
                for (int i = simulationSystem.VpuPortConnections.Count() - 1; i >= 0; i--)
                {
                    var prtCon = simulationSystem.VpuPortConnections.ElementAt(i);
                    simulationSystem.RemoveVpuPortConnection(prtCon);
                }
            }
        }

        /// <summary>
        /// import buses to project
        /// </summary>
        /// <param name="vpu">
        /// The vpu.
        /// </param>
        private void ImportBuses(IVpu vpu)
        {
            if (vpu == null)
            {
                return;
            }

            // Each connected bus is cloned into this system, or reused by Id, and the controller
            // is moved to it, with its rx and tx references remapped by message Id.
            foreach (var busCon in vpu.BusControllers)
            {
                if (busCon.ConnectedBus != null)
                {
                    // get clone of bus.
                    var clone = this.ImportBusWithTransceivedMessages(busCon, busCon.ConnectedBus);

                    if (clone == null)
                    {
                        return;
                    }

                    // save messages for later recreation
                    var rxMessages = busCon.RxMessages.ToArray();
                    // Snapshots are taken before rewiring; the loops below add references on
                    // busCon while iterating these copies.
                    var txMessages = busCon.TxMessages.ToArray();

                    busCon.DisconnectFromBus();
                    busCon.ConnectToBus(clone);
                    clone.AddBusControllerReference(busCon);

                    // reconnect received and transmitted messages to clone bus
                    foreach (var busMessage in rxMessages)
                    {
                        // The clone has every rx message Id, because
                        // ImportBusWithTransceivedMessages copied them.
                        var newMsg = clone.BusMessages[busMessage.Id];
                        busCon.AddRxMessageReference(newMsg);
                    }

                    foreach (var txItem in txMessages)
                    {
                        // Tx entries without a message have nothing to remap and are skipped.
                        if (txItem.BusMessageToTransmit != null)
                        {
                            var newMsg = clone.BusMessages[txItem.BusMessageToTransmit.Id];

                            busCon.AddTxMessageReference(newMsg, txItem.PduIdentifier);
                        }
                    }
                }
            }

        }

        /// <summary>
        /// remove buses from project
        /// </summary>
        /// <param name="vpu">
        /// The VPU Object.
        /// </param>
        private void RemoveBusesInformation(IVpu vpu)
        {
            if (vpu == null)
            {
                return;
            }

            // The loop runs backwards because RemoveBusController at the end of each pass removes
            // from BusControllers.
            for (int i = vpu.BusControllers.Count - 1; i >= 0; i--)
            {
                var busController = vpu.BusControllers.ElementAt(i);
                // Controllers without a bus are kept on the VPU.
                if (busController.ConnectedBus != null)
                {
                    // save bus for clone disconnection
                    var bus = busController.ConnectedBus;

                    // get clone bus to possibly remove all messages
                    RemoveBusWithTransceivedMessages(busController, bus);

                    // save messages for later recreation of messages and disconnection
                    var rxMessages = busController.RxMessages.ToArray();
                    // Messages no other controller uses were already removed from the bus above,
                    // while this controller was still connected. For them Contains below is false,
                    // so references are removed only for messages the bus still has.
                    var txMessages = busController.TxMessages.ToArray();

                    // disconnect active bus /aka 'clone bus'
                    busController.DisconnectFromBus();

                    // remove busController from clone bus
                    bus.RemoveBusControllerReference(busController);

                    // disconnect tx and rx messages
                    foreach (var busMessage in rxMessages)
                    {
                        if (bus.BusMessages.Contains(busMessage.Id))
                        {
                            var newMsg = bus.BusMessages[busMessage.Id];
                            busController.RemoveRxMessageReference(newMsg);
                        }
                    }

                    foreach (var txItem in txMessages)
                    {
                        if ((txItem.BusMessageToTransmit != null) && bus.BusMessages.Contains(txItem.BusMessageToTransmit.Id))
                        {
                            busController.RemoveTxMessageReference(txItem);
                        }
                    }

                    vpu.RemoveBusController(busController);
                }
            }
        }

        /// <summary>
        /// remove buses without connected VPUs.
        /// This method has to be called after removing a VPU.
        /// </summary>
        private void RemoveBuses()
        {
            bool removeAllBusses = false;
            // With no VPUs, or none with bus controllers, every bus is removed; otherwise only
            // buses that no controller of any VPU is connected to.
            if (this.Vpus.Count == 0)
            {
                removeAllBusses = true;
            }
            else if (this.Vpus.Count(vpu => vpu.BusControllers.Any()) == 0)
            {
                removeAllBusses = true;
            }

            if (removeAllBusses)
            {
                for (int i = this.simulationSystem.Buses.Count - 1; i >= 0; i--)
                {
                    var bus = this.simulationSystem.Buses.ElementAt(i);
                    this.simulationSystem.RemoveBus(bus);
                }

                this.Buses.Clear();
            }
            else
            {
                // ToList takes a snapshot before RemoveBus changes the system's buses.
                foreach (var bus in this.simulationSystem.Buses.Where(bus => this.simulationSystem.Vpus.All(vpu => vpu.BusControllers.All(controller => controller.ConnectedBus != bus))).ToList())
                {
                    this.simulationSystem.RemoveBus(bus);
                    // Every system bus needs an entity with the same Id in Buses; otherwise First
                    // throws InvalidOperationException.
                    this.Buses.Remove(this.Buses.First(entity => entity.Id == bus.Id));
                }
            }
        }

        /// <summary>
        /// Imports the bus with transceived messages.
        /// Clones bus into active simulation System and returns a reference of it.
        /// </summary>
        /// <param name="controller">The bus controller. As this can be <c>null</c>, an not importable model can be produced.</param>
        /// <param name="bus">The bus.</param>
        /// <returns>A reference to the cloned bus.</returns>
        private IBus ImportBusWithTransceivedMessages(IBusController controller, IBus bus)
        {
            // Without a controller the source bus itself is returned and no messages are imported.
            if (controller == null)
            {
                return bus;
            }

            if (bus == null)
            {
                return null;
            }

            // search for bus if it already exists in active Project
            IBus clone = null;

            // A bus already in this system with the same Id is reused, and only messages it lacks
            // are added.
            if (this.simulationSystem.Buses.Contains(bus.Id))
            {
                clone = this.simulationSystem.Buses[bus.Id];
            }

            // if bus is not already in system add a new bus
            if (clone == null)
            {
                // The new bus keeps the source Id and protocol, gets a name unique among Buses,
                // and gets a matching entity.
                clone = this.simulationSystem.AddNewBus(bus.Id, bus.ProtocolType);
                clone.Name = this.NewBusName(bus.Name);
                clone.BitsPerSecond = bus.BitsPerSecond;
                this.Buses.Add(new Bus(clone));
            }

            // ImportMessages
            ImportBusMessages(controller.RxMessages, clone);
            // Tx entries without a message are skipped.
            ImportBusMessages(controller.TxMessages.Where(item => item.BusMessageToTransmit != null).Select(item => item.BusMessageToTransmit), clone);

            return clone;
        }

        /// <summary>
        /// Removes the bus which has been imported with messaes only by VPU that shall be removed.
        /// </summary>
        /// <param name="controller">The controller.</param>
        /// <param name="bus">The bus.</param>
        private void RemoveBusWithTransceivedMessages(IBusController controller, IBus bus)
        {
            if (controller == null)
            {
                return;
            }

            // Messages still received or sent by another controller on the same bus are kept.
            // Except uses default equality and also removes duplicates.
            var usedMessages = this.simulationSystem.Vpus.SelectMany(vpu => vpu.BusControllers)
                .Where(other => other != controller && other.ConnectedBus == bus)
                .SelectMany(other => other.RxMessages.Concat(other.TxMessages.Select(item => item.BusMessageToTransmit)))
                .ToList();

            // remove Messages
            RemoveBusMessages(controller.RxMessages.Except(usedMessages), bus);
            RemoveBusMessages(controller.TxMessages.Where(item => item.BusMessageToTransmit != null).Select(item => item.BusMessageToTransmit).Except(usedMessages), bus);

        }

        /// <summary>
        /// Creates the name of the new bus.
        /// </summary>
        /// <param name="busName">Name of the bus.</param>
        /// <returns>A Unique bus name.</returns>
        private string NewBusName(string busName)
        {
            // On each clash the next counter is appended to the current name, so suffixes
            // accumulate: with CAN and CAN2 taken, CAN becomes CAN2 and then CAN23. Names compare
            // case-sensitively against Buses.
            int i = 1;
            bool newFactorRequired = true;
            while (newFactorRequired)
            {
                newFactorRequired = false;

                // search for existing vBus configurations
                i++;
                if (this.Buses.Any(bus => bus.Name == busName))
                {
                    busName += i;
                    newFactorRequired = true;
                }
            }

            return busName;
        }

        /// <summary>
        /// import messages into destination message collection
        /// </summary>
        /// <param name="messageCollection">
        /// The message collection.
        /// </param>
        /// <param name="bus">
        /// The destination bus.
        /// </param>
        private static void ImportBusMessages(IEnumerable<IBusMessage> messageCollection, IBus bus)
        {
            // A null collection, a null bus or null items are ignored.
            if (messageCollection == null)
            {
                return;
            }

            if (bus == null)
            {
                return;
            }

            foreach (var item in messageCollection)
            {
                if (item != null)
                {
                    // ensure no duplicated message ids are present
                    if (!bus.BusMessages.Contains(item.Id))
                    {
                        // Only Id, frame identifier, length and name are copied into the new
                        // message.
                        var msg = bus.AddNewBusMessage(item.Id);
                        msg.FrameIdentifier = item.FrameIdentifier;               
                        msg.LengthInBit = item.LengthInBit;
                        msg.Name = item.Name;
                    }
                }
            }
        }

        /// <summary>
        /// Removes the the messages in transmitted and received messages of a bus.
        /// </summary>
        /// <param name="messageCollection">The message collection.</param>
        /// <param name="bus">The bus.</param>
        private static void RemoveBusMessages(IEnumerable<IBusMessage> messageCollection, IBus bus)
        {
            if (messageCollection == null)
            {
                return;
            }

            if (bus == null)
            {
                return;
            }

            foreach (var item in messageCollection)
            {
                // Only messages still on the bus are removed, so a repeated call removes nothing
                // more.
                if ((item != null) && bus.BusMessages.Contains(item.Id))
                {
                    bus.RemoveBusMessage(item);
                }
            }
        }

        /// <summary>
        /// remove automation unit
        /// </summary>
        /// <param name="vpuEntity">
        /// automation unit to be deleted
        /// </param>
        public void RemoveVpu(IVpuEntity vpuEntity)
        {
            // The entity must be one held in Vpus, as decided by Contains; otherwise
            // ArgumentException.
            if (this.Vpus.Contains(vpuEntity))
            {
                if (this.Vpus.All(vpu => vpu.Name != vpuEntity.Name))
                {
                    throw new ArgumentException(string.Format("VPU with this name '{0}' is not exists in OSA file", vpuEntity.Name));
                }

                // Order matters. Bus information is removed while the VPU is still in the system,
                // so the shared-message check sees all other controllers. RemoveBuses runs after
                // Vpus.Remove, so the removed VPU no longer counts. Connections are rebuilt last.
                this.RemoveBusesInformation(((VpuEntity)vpuEntity).internalVpu);

                this.simulationSystem.RemoveVpu(((VpuEntity)vpuEntity).internalVpu);
                
                this.Vpus.Remove(vpuEntity);
                this.RemoveBuses();
                this.InitVpuConnections();
                StateManager.Instance.ProjectLoadedChanged();
                StateManager.Instance.ProjectLoadedNoDownload();

                // if VPU is running set it to stopped
                OffSimControlComponent.SimulationControlPart.Submit(new RemoveVpuMessage(vpuEntity.Name), OffSimMessageType.ExecuteAction);
                
                return;
            }

            throw new ArgumentException("Given VPU is not exists");
        }

        /// <summary>
        /// remove VPU by given vpu name
        /// </summary>
        /// <param name="vpuName"> name object inVpu </param>
        public void RemoveVpu(string vpuName)
        {
            // The name matches exactly and case-sensitively, and the first match is removed. An
            // unknown name throws ArgumentException.
            var vpus = this.Vpus.Where(vpu => vpu.Name.Equals(vpuName));
            var enumerable = vpus as IVpuEntity[] ?? vpus.ToArray();

            if (!enumerable.Any())
            {
                throw new ArgumentException("VPU with this name '" + vpuName + "' is not exists in OSA file");
            }

            this.RemoveVpu(enumerable.First());
        }
    }
}
