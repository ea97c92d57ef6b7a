// Stand-in for torneTec.Veos.Common.Components.VeosAccess.VeosAccess: a client's link to the simulator kernel.
// The real kernel is a separate program; here it runs in process (see SimulatorKernelProcess).
using System;
using torneTec.Veos.Common.Libraries.VeosTypes;

namespace torneTec.Veos.Common.Components.VeosAccess
{
    /// <summary>
    /// A client's link to the simulator kernel. Its kernel and simulation objects, and the handlers of their events,
    /// stay across connections, except the handlers of <see cref="ISimulatorKernel.MessageOccurred"/>: the kernel's
    /// message channel belongs to one connection and is dropped when it ends (disconnected or lost).
    /// </summary>
    public class VeosAccess : IVeosAccess
    {
        private readonly KernelLink kernel;

        /// <summary>Initializes a new instance of the <see cref="VeosAccess"/> class, not connected.</summary>
        public VeosAccess()
        {
            this.kernel = new KernelLink(this);
        }

        /// <summary>Occurs when the kernel has gone away while connected.</summary>
        public event Action ConnectionLost;

        /// <summary>Gets a value indicating whether the link is connected to the kernel.</summary>
        public bool IsConnected { get; private set; }

        /// <summary>Gets the kernel.</summary>
        public ISimulatorKernel SimulatorKernel
        {
            get { return this.kernel; }
        }

        /// <summary>Connects to the kernel; the kernel keeps the simulation it has.</summary>
        public void Connect()
        {
            if (!this.IsConnected)
            {
                this.IsConnected = true;
                SimulatorKernelProcess.Attach(this);
            }
        }

        /// <summary>
        /// Disconnects from the kernel and gives back any access it claimed; the kernel and its simulation stay.
        /// </summary>
        public void Disconnect()
        {
            if (this.IsConnected)
            {
                this.OnConnectionEnded();
                SimulatorKernelProcess.Detach(this);
            }
        }

        /// <summary>Called by the kernel when it goes away.</summary>
        internal void OnConnectionLost()
        {
            this.OnConnectionEnded();
            this.ConnectionLost?.Invoke();
        }

        /// <summary>Marks the link disconnected and drops the message channel of the connection.</summary>
        private void OnConnectionEnded()
        {
            this.IsConnected = false;
            this.kernel.DropMessageHandlers();
        }

        /// <summary>Called by the kernel when it reports a message.</summary>
        internal void OnMessage(IOffSimRawMessage message, OffSimMessageType messageType)
        {
            this.kernel.OnMessage(message, messageType);
        }

        /// <summary>The kernel as this client sees it.</summary>
        private class KernelLink : ISimulatorKernel
        {
            private readonly VeosAccess access;

            internal KernelLink(VeosAccess access)
            {
                this.access = access;
            }

            public event MessageOccurredDelegate MessageOccurred;

            public ISimulation Simulation
            {
                get { return SimulatorKernelProcess.Simulation; }
            }

            public void RestrictAccess(AccessLevel level)
            {
                SimulatorKernelProcess.Restrict(this.access, true);
            }

            public void UnrestrictAccess()
            {
                SimulatorKernelProcess.Restrict(this.access, false);
            }

            internal void OnMessage(IOffSimRawMessage message, OffSimMessageType messageType)
            {
                this.MessageOccurred?.Invoke(message, messageType);
            }

            internal void DropMessageHandlers()
            {
                this.MessageOccurred = null;
            }
        }
    }
}
