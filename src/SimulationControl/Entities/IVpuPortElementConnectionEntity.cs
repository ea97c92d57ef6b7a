using System.Collections.Generic;
using System.Drawing;
using torneTec.Veos.Common.Libraries.VeosObjectModel;

namespace torneTec.Veos.Components.SimulationControl.Entities
{
    /// <summary>
    /// A connection from one source port element to its destination elements.
    /// </summary>
    public interface IVpuPortElementConnectionEntity
    {
        IProject Project { get; }

        IVpuPortElementConnection VpuPortElementConnection { get; }

        IVpuPortDataElementEntity Source { get; set; }

        IList<IVpuPortDataElementEntity> Destinations { get; set; }

        double InitialValue { get; }

        Image Image { get; }

        string Name { get; }
    }
}
