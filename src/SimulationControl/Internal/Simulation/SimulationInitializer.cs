/*
 * Copies a project's name and configuration onto a simulation's settings, turning an acceleration
 * factor of zero into a non-real-time run at factor 1.0 and any other factor into a real-time run
 * at that factor.
 */
using torneTec.Veos.Common.Components.VeosAccess;
using torneTec.Veos.Components.SimulationControl.Entities;
namespace torneTec.Veos.Components.SimulationControl.Internal.Simulation
{
    /// <summary>
    /// Simulation initializer.
    /// </summary>
    internal static class SimulationInitializer
    {
        /// <summary>
        /// Sets the sim pref.
        /// </summary>
        /// <param name="simulation">The simulation.</param>
        /// <param name="project">The project.</param>
        internal static void SetSimulationPreferences(ISimulation simulation, IProject project)
        {
            // The project and its ProjectConfiguration must not be null; the shown caller,
            // ConfigureSimulation, skips this call for a null project.
            simulation.SimulationName = project.ProjectName;
            simulation.PauseTime = project.ProjectConfiguration.BreakAtTime;
            simulation.StepTime = project.ProjectConfiguration.SingleStepTime;
            simulation.EnableLogging = project.ProjectConfiguration.EnableSimulationLog;
            simulation.EnableBusLogging = project.ProjectConfiguration.EnableBusSimulationLog;
            simulation.StopTime = project.ProjectConfiguration.SimulationTime;
            // Exact comparison: a factor of 0.0 gives factor 1.0 with real time off, while 2.0
            // gives real time on at 2.0.
            if (project.ProjectConfiguration.AccelerationFactor == 0.0)
            {
                simulation.RealTimeAccelerationFactor = 1.0;
                simulation.EnableRealTimeSimulation = false;
            }
            else
            {
                simulation.RealTimeAccelerationFactor = project.ProjectConfiguration.AccelerationFactor;
                simulation.EnableRealTimeSimulation = true;
            }
        }
    }
}
