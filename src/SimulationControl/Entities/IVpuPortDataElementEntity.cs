/*
 * Declares one data element of a VPU port, tying it to its host port, its project and the
 * underlying object-model element. ConnectedTo holds a list of elements and ReceivedFrom a single
 * one, each with a display string. InitialValue is read-only, while InitialValueChangeable can be
 * set.
 */
using System.Collections.Generic;
using System.Drawing;
using torneTec.Veos.Common.Libraries.VeosObjectModel;

namespace torneTec.Veos.Components.SimulationControl.Entities
{
    /// <summary>
    /// A data element of a VPU port.
    /// </summary>
    public interface IVpuPortDataElementEntity
    {
        IVpuPortEntity HostVpuPort { get; }

        string SendsToDisplay { get; }

        IList<IVpuPortDataElementEntity> ConnectedTo { get; }

        IVpuPortDataElementEntity ReceivedFrom { get; }

        bool IsConnected { get; }

        string ReceivedFromDisplay { get; }

        string VpuName { get; }

        IProject Project { get; set; }

        string VpuPortName { get; }

        Image Image { get; }

        string Name { get; }

        IVpuPortBase VpuPortBase { get; }

        double InitialValue { get; }

        double InitialValueChangeable { get; set; }

        uint InternalAccessIndex { get; }

        uint ElementIndex { get; }

        IVpuPortDataElement VpuPortDataElement { get; }

        void SetBrowsableAttribute(bool incomingPort);
    }
}
