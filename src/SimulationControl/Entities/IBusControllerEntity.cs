/*
 * Declares a read-only view of a bus controller: its six properties have only getters, so nothing
 * can be changed through this interface.
 */
using System.Drawing;
using torneTec.Veos.Common.Libraries.VeosObjectModel;

namespace torneTec.Veos.Components.SimulationControl.Entities
{
    /// <summary>
    /// A bus controller of a VPU.
    /// </summary>
    public interface IBusControllerEntity
    {
        Image Image { get; }

        string Name { get; }

        IVpuPortBase VpuPortBase { get; }

        uint ControllerId { get; }

        string ConnectedTo { get; }

        string Type { get; }
    }
}
