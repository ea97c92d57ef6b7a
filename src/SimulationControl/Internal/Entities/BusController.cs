using System;
using System.ComponentModel;
using System.Drawing;

using torneTec.Veos.Common.Libraries.VeosObjectModel;
using torneTec.Veos.Components.SimulationControl.Entities;

namespace torneTec.Veos.Components.SimulationControl.Internal.Entities
{
    internal class BusController 
        : IBusControllerEntity
    {
        private IBusController busController;

        public BusController(IBusController busController)
        {
            this.busController = busController;
        }

        [Browsable(false)]
        public System.Drawing.Image Image
        {
            get { return busController.TypeIcon; }
        }

        [Browsable(false)]
        public string Name
        {
            get { return busController.Name; }
        }

        [Browsable(false)]
        public IVpuPortBase VpuPortBase { get; private set; }

        [OsimCategory("CategoryInformation", 1)]
        [OsimDisplayName("BusControllerId")]
        [OsimDescription("BusControllerId")]
        public uint ControllerId
        {
            get { return busController.ControllerId; }
        }

        [OsimCategory("CategoryInformation", 1)]
        [OsimDescription("BusControllerConnectedTo")]
        [OsimDisplayName("BusControllerConnectedTo")]
        public string ConnectedTo
        {
            get { return busController.ConnectedBus.Name; }
        }

        [OsimCategory("CategoryInformation", 1)]
        [OsimDescription("BusControllerType")]
        [OsimDisplayName("BusControllerType")]
        public string Type
        {
            get { return busController.ControllerType.ToString(); }
        }
    }
}
