using System;
using System.Drawing;

namespace torneTec.Veos.Components.SimulationControl.Entities
{
    /// <summary>
    /// A bus of a project.
    /// </summary>
    public interface IBusEntity
    {
        Image Image { get; }

        string Name { get; }

        Guid Id { get; }

        /// <summary>
        /// Transfer rate of the bus in bits per second.
        /// </summary>
        uint BitsPerSecond { get; }

        string Type { get; }
    }
}
