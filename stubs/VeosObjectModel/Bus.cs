// Stand-in for torneTec.Veos.Common.Libraries.VeosObjectModel: working buses, bus messages and bus controllers.
using System;
using System.Collections.Generic;
using System.Linq;

namespace torneTec.Veos.Common.Libraries.VeosObjectModel
{
    /// <summary>A bus with its messages.</summary>
    internal class Bus : ModelItem, IBus
    {
        internal readonly List<BusController> Controllers = new List<BusController>();
        private readonly IdCollection<IBusMessage> messages = new IdCollection<IBusMessage>(message => message.Id);
        private string name;
        private uint bitsPerSecond;

        public Bus(SimulationSystem system, Guid id, BusProtocolType protocolType)
        {
            this.OwnerSystem = system;
            this.Id = id;
            this.ProtocolType = protocolType;
            this.name = protocolType.ToString();
        }

        public Guid Id { get; }

        public string Name { get => this.name; set => this.Set(ref this.name, value); }

        public uint BitsPerSecond { get => this.bitsPerSecond; set => this.Set(ref this.bitsPerSecond, value); }

        public BusProtocolType ProtocolType { get; }

        public IIdCollection<IBusMessage> BusMessages => this.messages;

        internal SimulationSystem OwnerSystem { get; set; }

        internal override SimulationSystem System => this.OwnerSystem;

        public IBusMessage AddNewBusMessage(Guid id)
        {
            var message = new BusMessage(this, id);
            this.messages.Add(message);
            this.Changed(nameof(this.BusMessages));
            return message;
        }

        public void RemoveBusMessage(IBusMessage message)
        {
            if (this.messages.Remove(message))
            {
                this.Controllers.ForEach(c => c.DropMessage(message));
                this.Changed(nameof(this.BusMessages));
            }
        }

        public void AddBusControllerReference(IBusController busController)
        {
            var controller = (BusController)busController;
            if (!this.Controllers.Contains(controller))
            {
                this.Controllers.Add(controller);
                this.Changed(nameof(this.Controllers));
            }
        }

        public void RemoveBusControllerReference(IBusController busController)
        {
            if (this.Controllers.Remove((BusController)busController))
            {
                this.Changed(nameof(this.Controllers));
            }
        }
    }

    /// <summary>A message on a bus.</summary>
    internal class BusMessage : ModelItem, IBusMessage
    {
        private readonly Bus bus;
        private string name = string.Empty;
        private uint frameIdentifier;
        private uint lengthInBit;

        public BusMessage(Bus bus, Guid id)
        {
            this.bus = bus;
            this.Id = id;
        }

        public Guid Id { get; }

        public string Name { get => this.name; set => this.Set(ref this.name, value); }

        public uint FrameIdentifier { get => this.frameIdentifier; set => this.Set(ref this.frameIdentifier, value); }

        public uint LengthInBit { get => this.lengthInBit; set => this.Set(ref this.lengthInBit, value); }

        internal override SimulationSystem System => this.bus.System;
    }

    /// <summary>A transmitted message of a bus controller.</summary>
    internal class BusTxItem : IBusTxItem
    {
        public BusTxItem(IBusMessage message, uint pduIdentifier)
        {
            this.BusMessageToTransmit = message;
            this.PduIdentifier = pduIdentifier;
        }

        public IBusMessage BusMessageToTransmit { get; }

        public uint PduIdentifier { get; }
    }

    /// <summary>A bus controller of a VPU.</summary>
    internal class BusController : ModelItem, IBusController
    {
        private readonly Vpu vpu;
        private readonly List<IBusMessage> rx = new List<IBusMessage>();
        private readonly List<BusTxItem> tx = new List<BusTxItem>();

        public BusController(Vpu vpu, uint controllerId, string name, BusControllerType controllerType)
        {
            this.vpu = vpu;
            this.ControllerId = controllerId;
            this.Name = name;
            this.ControllerType = controllerType;
        }

        public string Name { get; }

        public uint ControllerId { get; }

        public BusControllerType ControllerType { get; }

        public IBus ConnectedBus { get; private set; }

        public IReadOnlyList<IBusMessage> RxMessages => this.rx.ToArray();

        public IReadOnlyList<IBusTxItem> TxMessages => this.tx.ToArray();

        internal override SimulationSystem System => this.vpu.OwnerSystem;

        public void ConnectToBus(IBus bus)
        {
            this.ConnectedBus = bus;
            this.Changed(nameof(this.ConnectedBus));
        }

        public void DisconnectFromBus()
        {
            this.ConnectedBus = null;
            this.rx.Clear();
            this.tx.Clear();
            this.Changed(nameof(this.ConnectedBus));
        }

        public void AddRxMessageReference(IBusMessage message)
        {
            this.rx.Add(message);
            this.Changed(nameof(this.RxMessages));
        }

        public void RemoveRxMessageReference(IBusMessage message)
        {
            if (this.rx.Remove(message))
            {
                this.Changed(nameof(this.RxMessages));
            }
        }

        public void AddTxMessageReference(IBusMessage message, uint pduIdentifier)
        {
            this.tx.Add(new BusTxItem(message, pduIdentifier));
            this.Changed(nameof(this.TxMessages));
        }

        public void RemoveTxMessageReference(IBusTxItem txItem)
        {
            if (this.tx.Remove((BusTxItem)txItem))
            {
                this.Changed(nameof(this.TxMessages));
            }
        }

        /// <summary>Drops the references to a message removed from the bus.</summary>
        internal void DropMessage(IBusMessage message)
        {
            this.rx.Remove(message);
            this.tx.RemoveAll(item => item.BusMessageToTransmit == message);
        }
    }
}
