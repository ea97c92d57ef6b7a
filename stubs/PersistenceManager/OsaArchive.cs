// Stand-in for torneTec.Veos.Common.Components.PersistenceManager: the .osa format of this stand-in, plain XML a person
// can write by hand (see examples/SimulationHost/Sample.osa). Ids are GUIDs; a port element is referred to by VPU name,
// port name and element index (default 0). Elements, in this order of reading:
//   SimulationSystem id name > MetaData author description generationDate
//   ProjectConfiguration projectName realTimeFactor breakAtTime stepTime simulationTime simulationLog busSimulationLog
//     > VpuConfiguration vpu comPort drift offset name (optional per VPU)
//   Bus id name protocol bitsPerSecond > Message id name frameId lengthInBit
//   Vpu id name kind baudRate tsm > MetaData, Xcp enabled internalPort externalPort (absent: no XCP),
//     ScalarPort name direction unit origin description initialValue accessIndex,
//     VectorPort name direction unit origin description > Element name initialValue accessIndex,
//     BusController id name type bus > Rx message, Tx message pdu
//   Connection vpu port element > Destination vpu port element
using System;
using System.IO;
using System.Linq;
using System.Xml;
using System.Xml.Linq;
using torneTec.Veos.Common.Libraries.VeosObjectModel;

namespace torneTec.Veos.Common.Components.PersistenceManager
{
    /// <summary>
    /// Reads and writes the XML of .osa archives and variable description files.
    /// </summary>
    internal static class OsaArchive
    {
        /// <summary>Reads a simulation system; a bad document throws.</summary>
        public static SimulationSystem Read(XDocument document)
        {
            var root = document.Root;
            if (root.Name != "SimulationSystem")
            {
                throw Error(root, "the root element must be SimulationSystem");
            }

            var system = new SimulationSystem(Guid.Parse(Required(root, "id")), Required(root, "name"));
            ReadMetaData(root, system.MetaData);
            var config = root.Element("ProjectConfiguration") ?? new XElement("ProjectConfiguration");
            var configuration = system.Configuration;
            configuration.ProjectName = Text(config, "projectName");
            configuration.RealTimeFactor = (double?)config.Attribute("realTimeFactor") ?? configuration.RealTimeFactor;
            configuration.BreakAtTime = (double?)config.Attribute("breakAtTime") ?? 0;
            configuration.StepTime = (double?)config.Attribute("stepTime") ?? configuration.StepTime;
            configuration.SimulationTime = (double?)config.Attribute("simulationTime") ?? 0;
            configuration.EnableSimulationLog = (bool?)config.Attribute("simulationLog") ?? false;
            configuration.EnableBusSimulationLog = (bool?)config.Attribute("busSimulationLog") ?? false;

            foreach (var busElement in root.Elements("Bus"))
            {
                var bus = system.AddNewBus(Guid.Parse(Required(busElement, "id")), ParseEnum<BusProtocolType>(busElement, "protocol"));
                bus.Name = (string)busElement.Attribute("name") ?? bus.Name;
                bus.BitsPerSecond = (uint?)busElement.Attribute("bitsPerSecond") ?? 0;
                foreach (var messageElement in busElement.Elements("Message"))
                {
                    var message = bus.AddNewBusMessage(Guid.Parse(Required(messageElement, "id")));
                    message.Name = Text(messageElement, "name");
                    message.FrameIdentifier = (uint?)messageElement.Attribute("frameId") ?? 0;
                    message.LengthInBit = (uint?)messageElement.Attribute("lengthInBit") ?? 0;
                }
            }

            foreach (var vpuElement in root.Elements("Vpu"))
            {
                system.AddVpu(ReadVpu(vpuElement, system));
            }

            foreach (var element in config.Elements("VpuConfiguration"))
            {
                var vpuName = Required(element, "vpu");
                var vpuConfiguration = system.Configuration.Configurations.FirstOrDefault(c => c.ReferencedVpu.Name == vpuName)
                    ?? throw Error(element, "no VPU named '" + vpuName + "'");
                vpuConfiguration.ComPort = ParseEnum(element, "comPort", SerialPortEnum.None);
                vpuConfiguration.Drift = (double?)element.Attribute("drift") ?? 0;
                vpuConfiguration.Offset = (double?)element.Attribute("offset") ?? 0;
                vpuConfiguration.VpuName = (string)element.Attribute("name") ?? vpuName;
            }

            foreach (var connectionElement in root.Elements("Connection"))
            {
                var source = FindElement(system, connectionElement);
                var connection = system.Connections.FirstOrDefault(c => c.Element.Source == source) ?? system.AddConnection(source);
                foreach (var destinationElement in connectionElement.Elements("Destination"))
                {
                    var destination = FindElement(system, destinationElement);
                    connection.ConnectToVpuPort(destination.Source == null ? destination : throw Error(destinationElement, "already connected"));
                }
            }

            return system;
        }

        /// <summary>Writes a simulation system.</summary>
        public static XDocument Write(SimulationSystem system)
        {
            var c = system.Configuration;
            return new XDocument(new XElement(
                "SimulationSystem",
                Attributes("id", system.Id, "name", system.Name),
                WriteMetaData(system.MetaData),
                new XElement(
                    "ProjectConfiguration",
                    Attributes("projectName", c.ProjectName, "realTimeFactor", c.RealTimeFactor, "breakAtTime", c.BreakAtTime, "stepTime", c.StepTime),
                    Attributes("simulationTime", c.SimulationTime, "simulationLog", c.EnableSimulationLog, "busSimulationLog", c.EnableBusSimulationLog),
                    c.Configurations.Select(v => new XElement(
                        "VpuConfiguration",
                        Attributes("vpu", v.ReferencedVpu.Name, "comPort", v.ComPort, "drift", v.Drift, "offset", v.Offset, "name", v.VpuName)))),
                system.BusList.Select(bus => new XElement(
                    "Bus",
                    Attributes("id", bus.Id, "name", bus.Name, "protocol", bus.ProtocolType, "bitsPerSecond", bus.BitsPerSecond),
                    bus.BusMessages.Select(m => new XElement(
                        "Message",
                        Attributes("id", m.Id, "name", m.Name, "frameId", m.FrameIdentifier, "lengthInBit", m.LengthInBit))))),
                system.VpuList.Select(WriteVpu),
                system.Connections.Select(connection => new XElement(
                    "Connection",
                    ElementReference(connection.Element.Source),
                    connection.Element.Targets.Select(d => new XElement("Destination", ElementReference(d)))))));
        }

        /// <summary>Writes the variable description file: each VPU's port variables.</summary>
        public static XDocument WriteVariableDescriptions(SimulationSystem system)
        {
            return new XDocument(new XElement(
                "VariableDescriptions",
                Attributes("system", system.Name),
                system.VpuList.Select(vpu => new XElement(
                    "Vpu",
                    Attributes("name", vpu.Name),
                    vpu.Ports.SelectMany(port => port.Items).Select(e => new XElement(
                        "Variable",
                        Attributes("name", e.Name, "port", e.Port.Name, "element", e.ElementIndex, "accessIndex", e.InternalAccessIndex),
                        Attributes("direction", e.Port.Direction, "unit", e.Port.Unit, "initialValue", e.InitialValue)))))));
        }

        private static Vpu ReadVpu(XElement vpuElement, SimulationSystem system)
        {
            var xcp = vpuElement.Element("Xcp");
            var vpu = new Vpu(Guid.Parse(Required(vpuElement, "id")), Required(vpuElement, "name"))
            {
                VpuKind = ParseEnum(vpuElement, "kind", VpuKind.VirtualEcu),
                PreBuildSerialCommunicationBaudRate = (uint?)vpuElement.Attribute("baudRate") ?? 0,
                TargetSimulationModule = new TargetSimulationModule(Text(vpuElement, "tsm")),
                TargetSoftware = new TargetSoftware(
                    xcp != null && ((bool?)xcp.Attribute("enabled") ?? true),
                    (uint?)xcp?.Attribute("internalPort") ?? 0,
                    (uint?)xcp?.Attribute("externalPort") ?? 0)
            };
            ReadMetaData(vpuElement, vpu.MetaData);

            uint accessIndex = 0;
            foreach (var portElement in vpuElement.Elements().Where(e => e.Name == "ScalarPort" || e.Name == "VectorPort"))
            {
                var name = Required(portElement, "name");
                var direction = ParseEnum<VpuPortDirection>(portElement, "direction");
                var scalar = portElement.Name == "ScalarPort";
                var port = scalar ? new ScalarVpuPort(vpu, name, direction) : (VpuPortBase)new VectorialVpuPort(vpu, name, direction);
                port.Description = Text(portElement, "description");
                port.Origin = Text(portElement, "origin");
                port.Unit = Text(portElement, "unit");
                foreach (var element in scalar ? new[] { portElement } : portElement.Elements("Element"))
                {
                    accessIndex = (uint?)element.Attribute("accessIndex") ?? accessIndex;
                    var elementName = scalar ? name : (string)element.Attribute("name") ?? name + "[" + port.Items.Count + "]";
                    port.AddElement(elementName, (double?)element.Attribute("initialValue") ?? 0, accessIndex++);
                }

                vpu.Ports.Add(port);
            }

            foreach (var controllerElement in vpuElement.Elements("BusController"))
            {
                var controller = new BusController(
                    vpu,
                    (uint?)controllerElement.Attribute("id") ?? 0,
                    Text(controllerElement, "name"),
                    ParseEnum(controllerElement, "type", BusControllerType.Can));
                vpu.Controllers.Add(controller);
                if (controllerElement.Attribute("bus") != null)
                {
                    var bus = ById(system.Buses, controllerElement, "bus");
                    controller.ConnectToBus(bus);
                    bus.AddBusControllerReference(controller);
                    foreach (var rx in controllerElement.Elements("Rx"))
                    {
                        controller.AddRxMessageReference(ById(bus.BusMessages, rx, "message"));
                    }

                    foreach (var tx in controllerElement.Elements("Tx"))
                    {
                        controller.AddTxMessageReference(ById(bus.BusMessages, tx, "message"), (uint?)tx.Attribute("pdu") ?? 0);
                    }
                }
            }

            return vpu;
        }

        private static XElement WriteVpu(Vpu vpu)
        {
            var software = vpu.TargetSoftware;
            return new XElement(
                "Vpu",
                Attributes("id", vpu.Id, "name", vpu.Name, "kind", vpu.VpuKind),
                Attributes("baudRate", vpu.PreBuildSerialCommunicationBaudRate, "tsm", vpu.TargetSimulationModule.TsmIdentifier),
                WriteMetaData(vpu.MetaData),
                new XElement(
                    "Xcp",
                    Attributes("enabled", software.Configuration.HasXcp, "internalPort", software.InternalXcpService.TcpPort, "externalPort", software.ExternalXcpService.TcpPort)),
                vpu.Ports.Select(port => new XElement(
                    port is ScalarVpuPort ? "ScalarPort" : "VectorPort",
                    Attributes("name", port.Name, "direction", port.Direction, "unit", port.Unit, "origin", port.Origin, "description", port.Description),
                    port is ScalarVpuPort
                        ? (object)ElementValues(port.Items[0])
                        : port.Items.Select(e => new XElement("Element", Attributes("name", e.Name), ElementValues(e))))),
                vpu.Controllers.Select(controller => new XElement(
                    "BusController",
                    Attributes("id", controller.ControllerId, "name", controller.Name, "type", controller.ControllerType, "bus", controller.ConnectedBus?.Id),
                    controller.RxMessages.Select(m => new XElement("Rx", Attributes("message", m.Id))),
                    controller.TxMessages.Select(t => new XElement("Tx", Attributes("message", t.BusMessageToTransmit.Id, "pdu", t.PduIdentifier))))));
        }

        private static void ReadMetaData(XElement owner, IMetaData metaData)
        {
            var element = owner.Element("MetaData") ?? new XElement("MetaData");
            metaData.Author = Text(element, "author");
            metaData.Description = Text(element, "description");
            metaData.GenerationDate = (DateTime?)element.Attribute("generationDate") ?? default(DateTime);
        }

        private static XElement WriteMetaData(IMetaData metaData)
        {
            return new XElement(
                "MetaData",
                Attributes("author", metaData.Author, "description", metaData.Description, "generationDate", metaData.GenerationDate));
        }

        private static XAttribute[] ElementValues(VpuPortDataElement element)
        {
            return Attributes("initialValue", element.InitialValue, "accessIndex", element.InternalAccessIndex);
        }

        private static XAttribute[] ElementReference(VpuPortDataElement element)
        {
            return Attributes("vpu", element.Port.Vpu.Name, "port", element.Port.Name, "element", element.ElementIndex);
        }

        private static VpuPortDataElement FindElement(SimulationSystem system, XElement reference)
        {
            var vpuName = Required(reference, "vpu");
            var portName = Required(reference, "port");
            var index = (int?)reference.Attribute("element") ?? 0;
            var port = system.VpuList.Where(v => v.Name == vpuName).SelectMany(v => v.Ports).FirstOrDefault(p => p.Name == portName);
            return port != null && index >= 0 && index < port.Items.Count
                ? port.Items[index]
                : throw Error(reference, string.Format("no element {0}.{1}[{2}]", vpuName, portName, index));
        }

        private static T ById<T>(IIdCollection<T> items, XElement reference, string attribute)
        {
            var id = Guid.Parse(Required(reference, attribute));
            return items.Contains(id) ? items[id] : throw Error(reference, attribute + " " + id + " not found");
        }

        private static T ParseEnum<T>(XElement element, string attribute, T fallback)
            where T : struct
        {
            return element.Attribute(attribute) == null ? fallback : ParseEnum<T>(element, attribute);
        }

        private static T ParseEnum<T>(XElement element, string attribute)
            where T : struct
        {
            T value;
            return Enum.TryParse(Required(element, attribute), true, out value) && Enum.IsDefined(typeof(T), value)
                ? value
                : throw Error(element, string.Format("attribute '{0}' must be one of {1}", attribute, string.Join(", ", Enum.GetNames(typeof(T)))));
        }

        private static string Required(XElement element, string attribute)
        {
            return (string)element.Attribute(attribute) ?? throw Error(element, "attribute '" + attribute + "' missing");
        }

        private static string Text(XElement element, string attribute)
        {
            return (string)element.Attribute(attribute) ?? string.Empty;
        }

        /// <summary>Makes attributes of name and value pairs, leaving out null values.</summary>
        private static XAttribute[] Attributes(params object[] namesAndValues)
        {
            return Enumerable.Range(0, namesAndValues.Length / 2)
                .Where(i => namesAndValues[(2 * i) + 1] != null)
                .Select(i => new XAttribute((string)namesAndValues[2 * i], namesAndValues[(2 * i) + 1]))
                .ToArray();
        }

        private static InvalidDataException Error(XElement element, string text)
        {
            return new InvalidDataException(string.Format("<{0}> at line {1}: {2}", element.Name, ((IXmlLineInfo)element).LineNumber, text));
        }
    }
}
