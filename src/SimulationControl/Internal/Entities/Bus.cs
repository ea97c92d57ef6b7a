/*
 * Exposes a bus from the object model as a read-only entity whose properties all forward to the
 * wrapped IBus on each read, so no values are cached here. The attributes shape how the properties
 * appear in a property display: the icon and Id are hidden, Name sits in the general category, and
 * bit rate and protocol type sit together in the definition category.
 */
using System;
using System.ComponentModel;
using System.Drawing;

using torneTec.Veos.Common.Libraries.VeosObjectModel;
using torneTec.Veos.Components.SimulationControl.Entities;

namespace torneTec.Veos.Components.SimulationControl.Internal.Entities
{
    internal class Bus 
        : IBusEntity
    {
        private readonly IBus bus;

        public Bus(IBus bus)
        {
            this.bus = bus;
        }

        [Browsable(false)]
        public System.Drawing.Image Image
        {
            get { return bus.TypeIcon; }
        }

        [OsimDisplayName(PropertyNames.Name)]
        [OsimDescription(PropertyNames.Name)]
        [OsimCategory(CategoryNames.CategoryGeneral, 1)]
        public string Name
        {
            get { return bus.Name; }
        }

        [Browsable(false)]
        public Guid Id
        {
            get { return bus.Id; }
        }

        [OsimCategory(CategoryNames.CategoryDefinition, 2)]
        [OsimDescription(PropertyNames.BusBitsPerSecond)]
        [OsimDisplayName(PropertyNames.BusBitsPerSecond)]
        public uint BitsPerSecond
        {
            get { return bus.BitsPerSecond; }
        }

        [OsimDisplayName(PropertyNames.BusType)]
        [OsimCategory(CategoryNames.CategoryDefinition, 2)]
        [OsimDescription(PropertyNames.BusType)]
        public string Type
        {
            get { return bus.ProtocolType.ToString(); }
        }

        /// <summary>
        /// Explicit interface member that forwards to the public property, so callers going through
        /// IBusEntity and callers using the class directly see the same bit rate.
        /// </summary>
        uint IBusEntity.BitsPerSecond
        {
            get { return this.BitsPerSecond; }
        }
    }
}
