/*
 * Describes a port of a VPU as a project entity: mostly text properties, whether it is scalar or
 * vector with its array size, the data elements it holds, and methods that add or remove a
 * connection to another port's data element, either without indexes or at given element indexes.
 */
using System.Collections.Generic;
using System.Drawing;
using torneTec.Veos.Common.Libraries.VeosObjectModel;

namespace torneTec.Veos.Components.SimulationControl.Entities
{
    /// <summary>
    /// A port of a VPU.
    /// </summary>
    public interface IVpuPortEntity
    {
        IVpuPortBase VpuPortBase { get; }

        Image Image { get; }

        string Name { get; }

        string Description { get; }

        string Origin { get; }

        string Unit { get; }

        string InitialValue { get; }

        /// <summary>
        /// The one settable property of the port, and it is a number, while InitialValue is text.
        /// </summary>
        double InitialValueChangeable { get; set; }

        string Direction { get; }

        string ReceivesFrom { get; }

        bool IsScalarPort { get; }

        bool IsVectorPort { get; }

        uint PortArraySize { get; }

        string SendsToDisplay { get; }

        IEnumerable<string> SendsTo { get; }

        IEnumerable<IVpuPortDataElementEntity> DataElements { get; }

        IProject Project { get; }

        void AddVpuPortConnection(IVpuPortDataElementEntity vpuPortDataElement);

        void AddVpuPortConnection(uint elementIndex, IVpuPortDataElementEntity vpuPortDataElement);

        void RemoveVpuPortConnection(IVpuPortDataElementEntity vpuPortDataElement);

        void RemoveVpuPortConnection(IVpuPortDataElementEntity vpuPortDataElement, uint sourcePortElementIndex, uint targetPortElementIndex);

        void SetBrowsableAttribute(bool incomingPort);
    }
}
