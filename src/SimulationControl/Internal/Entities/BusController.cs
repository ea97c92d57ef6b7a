/*
 * Exposes a bus controller from the object model as an entity for a property display, reading most
 * values from the wrapped IBusController on every access. Icon, name and port are hidden from the
 * display, while controller id, the name of the connected bus and the controller type are shown
 * together in the information category.
 */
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

        [OsimCategory(CategoryNames.CategoryInformation, 1)]
        [OsimDisplayName(PropertyNames.BusControllerId)]
        [OsimDescription(PropertyNames.BusControllerId)]
        public uint ControllerId
        {
            get { return busController.ControllerId; }
        }

        [OsimCategory(CategoryNames.CategoryInformation, 1)]
        [OsimDescription(PropertyNames.BusControllerConnectedTo)]
        [OsimDisplayName(PropertyNames.BusControllerConnectedTo)]
        public string ConnectedTo
        {
            // Goes through the controller's connected bus at each read, so the shown name follows
            // whatever bus the controller is connected to at that moment.
            get { return busController.ConnectedBus.Name; }
        }

        [OsimCategory(CategoryNames.CategoryInformation, 1)]
        [OsimDescription(PropertyNames.BusControllerType)]
        [OsimDisplayName(PropertyNames.BusControllerType)]
        public string Type
        {
            get { return busController.ControllerType.ToString(); }
        }
    }
}
