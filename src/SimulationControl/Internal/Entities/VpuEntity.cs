using System.ComponentModel;
using System.Drawing;
using System.Globalization;

using torneTec.Veos.Common.Libraries.VeosObjectModel;
using torneTec.Veos.Components.SimulationControl.Entities;

namespace torneTec.Veos.Components.SimulationControl.Internal.Entities
{
    /// <summary>
    /// VPU entity.
    /// </summary>
    internal class VpuEntity : IVpuEntity
    {
        /// <summary>
        /// Prefix for serial COM ports.
        /// </summary>
        private const string SerialCommunicationPortPrefix = "ComPort";
      
        /// <summary>
        /// Internal VPU.
        /// </summary>
        internal readonly IVpu internalVpu;

        /// <summary>
        /// Configuration of the VPU.
        /// </summary>
        private readonly IVpuConfiguration vpuConfiguration;

        /// <summary>
        /// Initializes a new instance of the <see cref="VpuEntity" /> class.
        /// </summary>
        /// <param name="internalVpu">VPU that is wrapped.</param>
        /// <param name="vpuConfiguration">The VPU configuration.</param>
        /// <param name="project">The parent OSIM of this port.</param>
        public VpuEntity(IVpu internalVpu, IVpuConfiguration vpuConfiguration, IProject project)
        {
            this.internalVpu = internalVpu;
            this.vpuConfiguration = vpuConfiguration;
            // Project must be assigned before the port loop, because each VpuPortEntity is built
            // with it.
            Project = project;

            // Port and controller wrappers are built once, here; this class never rebuilds them
            // when the wrapped VPU's collections change.
            this.VpuPorts = new EntityList<IVpuPortEntity>();
            foreach (IVpuPortBase port in this.internalVpu.VpuPorts)
            {
                this.VpuPorts.Add(new VpuPortEntity(port, Project));
            }

            this.BusControllers = new EntityList<IBusControllerEntity>();
            foreach (IBusController currController in this.internalVpu.BusControllers)
            {
                // Controllers get no project reference, unlike ports.
                this.BusControllers.Add(new BusController(currController));
            }
        }

        /// <summary>
        /// Gets the image.
        /// </summary>
        /// <value>The image.</value>
        [Browsable(false)]
        public Image Image
        {
            get
            {
                return internalVpu.TypeIcon;
            }
        }

        /// <summary>
        /// Gets the type of the VPU.
        /// </summary>
        /// <value>The type of the VPU.</value>
        [Browsable(false)]
        public VpuKind VpuKind
        {
            get { return internalVpu.VpuKind; }
        }

        /// <summary>
        /// Gets the name of the Vpu.
        /// </summary>
        /// <value>The name of the VPU.</value>
        [OsimCategory(CategoryNames.CategoryGeneral, 1)]
        [OsimDisplayName(PropertyNames.Name)]
        public string Name
        {
            get { return internalVpu.Name; }
        }

        /// <summary>
        /// Gets or sets the com port identifier.
        /// </summary>
        /// <value>The com port identifier.</value>
        [OsimDescription(PropertyNames.VpuComPortId)]
        [OsimDisplayName(PropertyNames.VpuComPortId)]
        [OsimCategory(CategoryNames.CategoryBuildTimeOptions, 2)]
        public uint ComPortId
        {
            get
            {
                // Reads back the enum's underlying value, so None reads back as whatever number
                // None is defined as.
                return (uint)vpuConfiguration.ComPort;
            }

            set
            {
                // The number must match a member named "ComPort" plus that number, e.g. 3 needs
                // "ComPort3"; the name check is case-sensitive.
                if (System.Enum.IsDefined(typeof(SerialPortEnum), SerialCommunicationPortPrefix + value))
                {
                    SerialPortEnum newValue;
                    // Numeric text parses to the member whose underlying value equals the number,
                    // not by name, so each ComPortN must have the value N for the two checks to
                    // pick the same port.
                    bool conversionSucceeded = System.Enum.TryParse(value.ToString(System.Globalization.CultureInfo.InvariantCulture), out newValue);
                    if (conversionSucceeded)
                    {
                        vpuConfiguration.ComPort = newValue;
                    }
                    else
                    {
                        vpuConfiguration.ComPort = SerialPortEnum.None;
                    }
                }
                else
                {
                    // Any number without a matching ComPortN member clears the setting to None
                    // rather than keeping the previous port.
                    vpuConfiguration.ComPort = SerialPortEnum.None;
                }
            }
        }

        /// <summary>
        /// Gets the serial baud rate.
        /// </summary>
        /// <value>The serial baud rate.</value>
        [OsimDescription(PropertyNames.VpuSerialBaudRate)]
        [OsimCategory(CategoryNames.CategoryBuildTimeOptions, 2)]
        [OsimDisplayName(PropertyNames.VpuSerialBaudRate)]
        public uint SerialBaudRate
        {
            // Read-only; the baud rate comes from the build, not from the editable VPU
            // configuration.
            get { return (uint)internalVpu.PreBuildSerialCommunicationBaudRate; }
        }

        /// <summary>
        /// Gets the TSM id.
        /// </summary>
        /// <value>The TSM id.</value>
        [OsimDisplayName(PropertyNames.VpuTsmIdentifier)]
        [OsimCategory(CategoryNames.CategoryBuildTimeOptions, 2)]
        [OsimDescription(PropertyNames.VpuTsmIdentifier)]
        public string TsmIdentifier
        {
            // Dereferences TargetSimulationModule with no null check.
            get { return internalVpu.TargetSimulationModule.TsmIdentifier; }
        }

        /// <summary>
        /// Gets or sets the drift.
        /// </summary>
        /// <value>The drift.</value>
        [OsimDescription(PropertyNames.VpuDrift)]
        [OsimCategory(CategoryNames.CategoryBuildTimeOptions, 2)]
        [OsimDisplayName(PropertyNames.VpuDrift)]
        public double Drift
        {
            get
            {
                return vpuConfiguration.Drift;
            }

            set
            {
                vpuConfiguration.Drift = value;
            }
        }

        /// <summary>
        /// Gets or sets the offset.
        /// </summary>
        /// <value>The offset.</value>
        [OsimDescription(PropertyNames.VpuOffset)]
        [OsimCategory(CategoryNames.CategoryBuildTimeOptions, 2)]
        [OsimDisplayName(PropertyNames.VpuOffset)]
        public double Offset
        {
            get
            {
                return vpuConfiguration.Offset;
            }

            set
            {
                vpuConfiguration.Offset = value;
            }
        }

        /// <summary>
        /// Gets the author.
        /// </summary>
        /// <value>The author.</value>
        [OsimDisplayName(PropertyNames.Author)]
        [OsimCategory(CategoryNames.CategoryGeneral, 1)]
        public string Author
        {
            get
            {
                return internalVpu.MetaData.Author;
            }
        }

        /// <summary>
        /// Gets the creation date.
        /// </summary>
        /// <value>The creation date.</value>
        [OsimDisplayName(PropertyNames.CreationDate)]
        [OsimCategory(CategoryNames.CategoryGeneral, 1)]
        public string Date
        {
            get
            {
                // Long date and long time in the current culture, joined by one space, so the text
                // changes with the user's regional settings.
                return string.Format(
                    CultureInfo.CurrentCulture,
                    "{0} {1}",
                    internalVpu.MetaData.GenerationDate.ToLongDateString(),
                    internalVpu.MetaData.GenerationDate.ToLongTimeString());
            }
        }

        /// <summary>
        /// Gets the description.
        /// </summary>
        /// <value>The description.</value>
        [OsimDisplayName(PropertyNames.Description)]
        [OsimCategory(CategoryNames.CategoryGeneral, 1)]
        public string Description
        {
            get
            {
                return internalVpu.MetaData.Description;
            }
        }

        /// <summary>
        /// Gets the TCP port of the internal XCP service.
        /// </summary>
        /// <value>
        /// 	The TCP port if the VPU has XCP; otherwise, 0.
        /// </value>
        [OsimDisplayName(PropertyNames.VpuXcpOnEthPort1)]
        [OsimDescription(PropertyNames.VpuXcpOnEthPort1)]
        [OsimCategory(CategoryNames.CategoryBuildTimeOptions, 2)]
        public uint XcpOnEthPort1
        {
            get
            {
                // The service is only read when HasXcp is set; 0 stands for "no XCP".
                if (internalVpu.TargetSoftware.Configuration.HasXcp)
                {
                    return internalVpu.TargetSoftware.InternalXcpService.TcpPort;
                }

                return 0;
            }
        }

        /// <summary>
        /// Gets the TCP port of the external XCP service.
        /// </summary>
        /// <value>
        /// 	The TCP port if the VPU has XCP; otherwise, 0.
        /// </value>
        [OsimDisplayName(PropertyNames.VpuXcpOnEthPort2)]
        [OsimDescription(PropertyNames.VpuXcpOnEthPort2)]
        [OsimCategory(CategoryNames.CategoryBuildTimeOptions, 2)]
        public uint XcpOnEthPort2
        {
            get
            {
                if (internalVpu.TargetSoftware.Configuration.HasXcp)
                {
                    return internalVpu.TargetSoftware.ExternalXcpService.TcpPort;
                }

                return 0;
            }
        }

        /// <summary>
        /// Gets the VPU ports.
        /// </summary>
        /// <value>The VPU ports.</value>
        [Browsable(false)]
        public IEntityList<IVpuPortEntity> VpuPorts { get; private set; }

        /// <summary>
        /// Gets the bus controllers.
        /// </summary>
        /// <value>The bus controllers.</value>
        [Browsable(false)]
        public IEntityList<IBusControllerEntity> BusControllers
        {
            get;
            private set;
        }

        /// <summary>
        /// Gets the OSIM the port belongs to.
        /// </summary>
        /// <value>The assigned osim.</value>
        [Browsable(false)]
        public IProject Project { get; private set; }

        /// <summary>
        /// Gets the id.
        /// </summary>
        /// <value>The id.</value>
        [Browsable(false)]
        public System.Guid Id
        {
            // The wrapper's identity is the wrapped VPU's Id.
            get { return internalVpu.Id; }
        }
    }
}
