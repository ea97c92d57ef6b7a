/*
 * Declares one VPU of a project: its name, identifiers and numeric settings, its ports and bus
 * controllers, and a link back to its owning IProject. Only ComPortId, Drift and Offset are
 * settable here. The example host finds a VPU by Name and lists and connects its VpuPorts.
 */
using System;
using System.Drawing;
using torneTec.Veos.Common.Libraries.VeosObjectModel;

namespace torneTec.Veos.Components.SimulationControl.Entities
{
    /// <summary>
    /// A VPU of a project.
    /// </summary>
    public interface IVpuEntity
    {
        Image Image { get; }

        VpuKind VpuKind { get; }

        string Name { get; }

        uint ComPortId { get; set; }

        uint SerialBaudRate { get; }

        string TsmIdentifier { get; }

        double Drift { get; set; }

        double Offset { get; set; }

        string Author { get; }

        string Date { get; }

        string Description { get; }

        uint XcpOnEthPort1 { get; }

        uint XcpOnEthPort2 { get; }

        IEntityList<IVpuPortEntity> VpuPorts { get; }

        IEntityList<IBusControllerEntity> BusControllers { get; }

        IProject Project { get; }

        Guid Id { get; }
    }
}
