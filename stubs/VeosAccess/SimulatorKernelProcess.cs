// Stand-in for the simulator kernel program that torneTec.Veos.Common.Components.VeosAccess talks to: here it
// runs in process, as static state that outlives every client, and a test can end it as if the program died.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using torneTec.Veos.Common.Libraries.VeosTypes;
using torneTec.Veos.Common.Libraries.WcfTypes;

namespace torneTec.Veos.Common.Components.VeosAccess
{
    /// <summary>The simulator kernel program: one per process, with one simulation, shared by all connected clients.</summary>
    public static class SimulatorKernelProcess
    {
        private static readonly object Sync = new object();
        private static readonly List<VeosAccess> Clients = new List<VeosAccess>();
        private static VeosAccess owner;

        /// <summary>Gets the simulation of the kernel.</summary>
        internal static Simulation Simulation { get; } = new Simulation();

        /// <summary>
        /// Ends the kernel as if its program died: its simulation is gone, every connected client loses its
        /// connection (raising <see cref="IVeosAccess.ConnectionLost"/>), and the next connection finds a fresh kernel.
        /// </summary>
        public static void Terminate()
        {
            VeosAccess[] lost;
            lock (Sync)
            {
                lost = Clients.ToArray();
                Clients.Clear();
                owner = null;
            }

            Simulation.Reset();
            foreach (var client in lost)
            {
                client.OnConnectionLost();
            }
        }

        /// <summary>Adds a client that connects.</summary>
        internal static void Attach(VeosAccess client)
        {
            lock (Sync)
            {
                Clients.Add(client);
            }
        }

        /// <summary>Removes a client that disconnects, with any access it claimed.</summary>
        internal static void Detach(VeosAccess client)
        {
            lock (Sync)
            {
                Clients.Remove(client);
                Restrict(client, false);
            }
        }

        /// <summary>Gives a client the access to the kernel (<paramref name="claim"/>), or takes it back.</summary>
        /// <exception cref="InvalidOperationException">Another client holds the access.</exception>
        internal static void Restrict(VeosAccess client, bool claim)
        {
            lock (Sync)
            {
                if (claim && owner != null && owner != client)
                {
                    throw new InvalidOperationException("The simulator kernel is in use by another client.");
                }

                owner = claim ? client : (owner == client ? null : owner);
            }
        }

        /// <summary>Sends a message of the kernel to every connected client.</summary>
        internal static void Report(IOffSimRawMessage message)
        {
            VeosAccess[] clients;
            lock (Sync)
            {
                clients = Clients.ToArray();
            }

            foreach (var client in clients)
            {
                client.OnMessage(message, OffSimMessageType.Information);
            }
        }
    }

    /// <summary>
    /// A message of the kernel (module "VeosKernel", 10/1). Codes: 1 initialized (VPU count, .osa file with link);
    /// 2 started, 3 resumed, 4 paused (simulation name, time in s); 5 ended (name, time, completion reason).
    /// </summary>
    internal class KernelMessage : OffSimRawMessage
    {
        private KernelMessage(int code, string text)
            : base(Severity.Information)
        {
            this.ModuleName = "VeosKernel";
            this.MainModuleNumber = 10;
            this.SubModuleNumber = 1;
            this.MessageCode = code;
            this.DialogFormat = DialogFormat.NoDialog;
            this.AddParameter(text);
        }

        internal static KernelMessage Initialized(int vpuCount, string osaFile)
        {
            var message = new KernelMessage(1, vpuCount.ToString(CultureInfo.InvariantCulture));
            message.AddParameter(Path.GetFileName(osaFile), osaFile);
            return message;
        }

        internal static KernelMessage At(int code, string simulationName, double time)
        {
            var message = new KernelMessage(code, simulationName);
            message.AddParameter(time.ToString("0.###", CultureInfo.InvariantCulture));
            return message;
        }

        internal static KernelMessage Ended(string simulationName, double time, SimulationCompletionReason reason)
        {
            var message = At(5, simulationName, time);
            message.AddParameter(reason.ToString());
            return message;
        }
    }
}
