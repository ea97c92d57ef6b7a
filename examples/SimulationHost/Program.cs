// Example host: loads the persistence manager and SimulationControl into the component container, as the host
// program does, and calls ISimulationControl with the commands it reads from standard input (see README.md).
using System;
using System.ComponentModel;
using System.Linq;
using torneTec.Veos.Common.Components.PersistenceManager;
using torneTec.Veos.Common.Libraries.VeosCore.ComponentFoundation;
using torneTec.Veos.Components.SimulationControl;
using torneTec.Veos.Components.SimulationControl.Entities;

namespace torneTec.Veos.Examples.SimulationHost
{
    internal static class Program
    {
        [STAThread]
        private static void Main()
        {
            // Both components are loaded into the shared default container in one call, and the
            // ISimulationControl part requested on the next line is taken from what was loaded
            // here.
            ComponentContainer.Default.LoadComponents(new PersistenceManagerComponent(), new OffSimControlComponent());
            var control = ComponentContainer.Default.GetProvidedComponentPart<ISimulationControl>(true);
            // Both handlers are attached before the input loop, so messages and state changes
            // raised by any later command appear on the console between command outputs.
            control.SubmitMessage += (message, type) => Console.WriteLine("message ({0}): {1}", type, message);
            control.StateChanged += state => Console.WriteLine("state: {0} / {1}", state.ProjectState.State, state.SimulatorState.State);

            string line;
            // The loop ends at end of input, when ReadLine returns null, or at a line that trims
            // to exactly "quit". Matching is case-sensitive, so "Quit" is passed to Run and
            // reported as an unknown command.
            while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
            {
                // Only spaces separate words, and empty entries are dropped, so "open   a.osa"
                // gives ["open", "a.osa"]. A blank line gives an empty array and is skipped.
                var args = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                try
                {
                    if (args.Length > 0)
                    {
                        Run(control, args);
                    }
                }
                catch (Exception exception)
                {
                    // Any failing command is reported here and the loop carries on. Examples: a
                    // missing argument raises IndexOutOfRangeException, a bad number raises
                    // FormatException from uint.Parse, and a name with no match raises
                    // InvalidOperationException from Single.
                    Console.WriteLine("error: {0}: {1}", exception.GetType().Name, exception.Message);
                }
            }

            // After the loop, the control is shut down first and then its component in the
            // container.
            control.ShutDown();
            ComponentContainer.Default.ShutDownComponent<ISimulationControl>();
        }

        /// <summary>
        /// Dispatches on the first word, and the remaining words are positional arguments.
        /// CurrentProject is read once before the switch, so commands that use project while no
        /// project is open throw NullReferenceException, which Main catches and prints.
        /// </summary>
        private static void Run(ISimulationControl control, string[] args)
        {
            var project = control.CurrentProject;
            switch (args[0])
            {
                case "new": Console.WriteLine(control.New()); break;
                case "open": Console.WriteLine(control.Open(args[1])); break;
                case "save": Console.WriteLine(control.Save(args[1])); break;
                // The close is discarding only when the second word is exactly "discard". Any
                // other word, or none, passes false.
                case "close": Console.WriteLine(control.Close(args.Length > 1 && args[1] == "discard")); break;
                case "download": Console.WriteLine(control.Download()); break;
                case "start": Console.WriteLine(control.Start()); break;
                case "step": Console.WriteLine(control.Step()); break;
                case "pause": Console.WriteLine(control.Pause()); break;
                case "stop": Console.WriteLine(control.Stop()); break;
                case "time": Console.WriteLine("time {0}, factor {1}, {2}", control.SimulationTime, control.AccelerationFactor, control.SimulatorState); break;
                case "vpus": Console.WriteLine(string.Join(", ", control.GetVpusFromOsa(args[1]).Select(vpu => vpu.Name))); break;
                case "buses": Console.WriteLine(string.Join(", ", control.GetBusesFromOsa(args[1]).Select(bus => bus.Name + " " + bus.BitsPerSecond))); break;
                // Single requires exactly one VPU with that name in the file. Any fourth word,
                // whatever it says, passes true: "import a.osa V1 x" imports with connected buses.
                case "import": project.ImportVpu(control.GetVpusFromOsa(args[1]).Single(vpu => vpu.Name == args[2]), args.Length > 3); break;
                case "remove": project.RemoveVpu(args[1]); break;
                case "connect-by-name": Console.WriteLine(control.ConnectUnconnectedPortsByName()); break;
                case "connect":
                    // Arguments are source VPU, source port, destination VPU and destination port,
                    // followed by optional source and destination element indices that default to
                    // 0. "connect A out B in 2" gives source index 2 and destination index 0.
                    project.ConnectVpuPorts(args[1], args[2], args[3], args[4], args.Length > 5 ? uint.Parse(args[5]) : 0, args.Length > 6 ? uint.Parse(args[6]) : 0);
                    project.InitVpuConnections();
                    break;
                case "disconnect":
                    var port = (IVpuPortEntity)Find(project, args[1] + "." + args[2]);
                    var index = args.Length > 3 ? uint.Parse(args[3]) : 0;
                    // ElementAt throws for an index past the last data element. "disconnect A out
                    // 1" picks the second element.
                    var element = port.DataElements.ElementAt((int)index);
                    // Scalar ports use the one-argument overload, while other ports also pass 0
                    // and the element index.
                    if (port.IsScalarPort) port.RemoveVpuPortConnection(element); else port.RemoveVpuPortConnection(element, 0, index);
                    project.InitVpuConnections();
                    break;
                case "show": Show(control); break;
                case "props":
                    var entity = Find(project, args[1]);
                    foreach (PropertyDescriptor property in TypeDescriptor.GetProperties(entity))
                    {
                        // Only browsable properties are listed, each with its display name,
                        // category, current value and description.
                        if (property.IsBrowsable) Console.WriteLine("{0} [{1}] = {2}  ({3})", property.DisplayName, property.Category, property.GetValue(entity), property.Description);
                    }
                    break;
                case "set":
                    var target = Find(project, args[1]);
                    // Find ignores case, so "simulationtime" matches SimulationTime. An unknown
                    // name gives null, and the next line then throws.
                    var descriptor = TypeDescriptor.GetProperties(target).Find(args[2], true);
                    // All words after the property name are joined by single spaces and converted
                    // with the invariant culture: "set config SimulationTime 2.5" sets 2.5.
                    descriptor.SetValue(target, descriptor.Converter.ConvertFromInvariantString(string.Join(" ", args.Skip(3))));
                    break;
                // Only "on" turns batch mode on, and any other word turns it off.
                case "batch": control.IsBatchModeActive = args[1] == "on"; break;
                case "settings":
                    // With a value, the property is looked up on the interface by its exact name
                    // and set from bool.Parse, which accepts "true" or "false" in any case. An
                    // unknown name makes GetProperty return null and the call throw. Without a
                    // value, the settings are only printed.
                    if (args.Length > 2) typeof(ISimulationControl).GetProperty(args[1]).SetValue(control, bool.Parse(args[2]));
                    Console.WriteLine("HideReadonlyProperties {0}, ExportVariableDescriptionFilesAfterSaving {1}, FirstLaunchFlag {2}", control.HideReadonlyProperties, control.ExportVariableDescriptionFilesAfterSaving, control.FirstLaunchFlag);
                    break;
                default: Console.WriteLine("unknown command: " + args[0]); break;
            }
        }

        /// <summary>
        /// Finds what a property grid would show: "project", "config", a VPU's name or VPU.PORT.
        /// </summary>
        private static object Find(IProject project, string what)
        {
            if (what == "project") return project;
            if (what == "config") return project.ProjectConfiguration;
            var names = what.Split('.');
            var vpu = project.Vpus.Single(v => v.Name == names[0]);
            // "A" returns VPU A and "A.out" returns its port out. Parts after the second dot are
            // ignored, and Single throws on no match or on duplicate names.
            return names.Length == 1 ? (object)vpu : vpu.VpuPorts.Single(p => p.Name == names[1]);
        }

        private static void Show(ISimulationControl control)
        {
            var project = control.CurrentProject;
            Console.WriteLine("state: {0} / {1}, dirty {2}", control.State.ProjectState.State, control.State.SimulatorState.State, control.IsDirty);
            // The state and dirty flag are printed even when no project is open, but the listing
            // of VPUs and buses stops here.
            if (project == null) return;
            Console.WriteLine("project {0} ({1})", project.ProjectName, project.OSAFile);
            foreach (var vpu in project.Vpus)
            {
                Console.WriteLine("  vpu {0}", vpu.Name);
                foreach (var port in vpu.VpuPorts)
                {
                    Console.WriteLine("    port {0} {1}: receives from [{2}], sends to [{3}]", port.Name, port.Direction, port.ReceivesFrom, port.SendsToDisplay);
                }
            }

            foreach (var bus in project.Buses)
            {
                Console.WriteLine("  bus {0} {1} {2}", bus.Name, bus.Type, bus.BitsPerSecond);
            }
        }
    }
}
