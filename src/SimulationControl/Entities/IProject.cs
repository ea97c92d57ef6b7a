using System;
using System.Collections.Generic;
using System.Drawing;

namespace torneTec.Veos.Components.SimulationControl.Entities
{
    /// <summary>
    /// A simulation project: the entities of an OSA file.
    /// </summary>
    public interface IProject
    {
        Image Image { get; }

        string Name { get; }

        string ProjectAuthor { get; set; }

        string ProjectDescription { get; set; }

        string ProjectName { get; set; }

        string ProjectCreated { get; }

        IProjectConfigurationEntity ProjectConfiguration { get; }

        IEntityList<IVpuEntity> Vpus { get; }

        IEntityList<IBusEntity> Buses { get; }

        /// <summary>
        /// Gets the port element connections: (destination element, connection) to source element.
        /// </summary>
        Dictionary<Tuple<IVpuPortDataElementEntity, IVpuPortElementConnectionEntity>, IVpuPortDataElementEntity> VpuPortElementConnections { get; }

        /// <summary>
        /// Gets the full path of the OSA file, or an empty string.
        /// </summary>
        string OSAFile { get; }

        /// <summary>
        /// Gets or sets the OSA file of the project.
        /// </summary>
        string SystemFile { get; set; }

        /// <summary>
        /// Gets a value indicating whether ports are being connected by name.
        /// </summary>
        bool AutoconnectActive { get; }

        void InitVpuConnections();

        int ConnectUnconnectedPortsByName();

        void ConnectVpuPorts(string sourceVpu, string sourcePortName, string destVpu, string destPortName, uint sourceElementIndex, uint destElementIndex);

        void ImportVpu(IVpuEntity vpuEntity, bool importConnectedBuses);

        void RemoveVpu(IVpuEntity vpuEntity);

        void RemoveVpu(string vpuName);
    }
}
