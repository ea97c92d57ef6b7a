/*
 * Declares a project's simulation settings, most of them read-write, plus an image. The example
 * host reaches it as "config" through IProject.ProjectConfiguration and reads or sets these
 * properties by name through TypeDescriptor.
 */
using System.Drawing;

namespace torneTec.Veos.Components.SimulationControl.Entities
{
    /// <summary>
    /// The simulation configuration of a project.
    /// </summary>
    public interface IProjectConfigurationEntity
    {
        Image Image { get; }

        string Name { get; set; }

        double AccelerationFactor { get; set; }

        double BreakAtTime { get; set; }

        bool EnableSimulationLog { get; set; }

        bool EnableBusSimulationLog { get; set; }

        double SimulationTime { get; set; }

        double SingleStepTime { get; set; }

        string ProjectName { get; set; }
    }
}
