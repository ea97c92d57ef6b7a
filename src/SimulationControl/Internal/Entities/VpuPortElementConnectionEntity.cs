using System.Collections.Generic;
using System.Drawing;
using torneTec.Veos.Common.Libraries.VeosObjectModel;
using torneTec.Veos.Components.SimulationControl.Entities;

namespace torneTec.Veos.Components.SimulationControl.Internal.Entities
{
    /// <summary>
    /// VPU port element connection wrapper.
    /// </summary>
    public class VpuPortElementConnectionEntity : IVpuPortElementConnectionEntity
    {

        /// <summary>
        /// Initializes a new instance of the <see cref="VpuPortElementConnectionEntity" /> class.
        /// </summary>
        /// <param name="project">The parent OSIM of this port.</param>
        /// <param name="vpuPortElementConnection">VPU port element connection that is wrapped.</param>
        public VpuPortElementConnectionEntity(IVpuPortElementConnection vpuPortElementConnection, IProject project)
        {
            // The wrapped connection and the project are fixed here and cannot be replaced later,
            // because their setters are private.
            this.VpuPortElementConnection = vpuPortElementConnection;
            this.Project = project;
            // Destinations starts as an empty list rather than null, so callers can add to it at
            // once. Source stays null until a caller sets it.
            this.Destinations = new List<IVpuPortDataElementEntity>();
        }

        /// <summary>
        /// Gets the project.
        /// </summary>
        /// <value>The project.</value>
        public IProject Project
        {
            get;
            private set;
        }

        /// <summary>
        /// Gets the wrapped VPU port element connection.
        /// </summary>
        /// <value>The VPU port element connection.</value>
        public IVpuPortElementConnection VpuPortElementConnection
        {
            get;
            private set;
        }

        /// <summary>
        /// Gets the source.
        /// </summary>
        /// <value>The source.</value>
        public IVpuPortDataElementEntity Source
        {
            get;
            set;
        }

        /// <summary>
        /// Gets the target.
        /// </summary>
        /// <value>The target.</value>
        public IList<IVpuPortDataElementEntity> Destinations
        {
            get;
            set;
        }

        /// <summary>
        /// Gets the InitialValue.
        /// </summary>
        /// <value>The InitialValue.</value>
        public double InitialValue
        {
            get
            {
                // This value is read from the wrapped connection on every access and is never
                // cached, so it always matches the model.
                return this.VpuPortElementConnection.InitialValue;
            }
        }

        /// <summary>
        /// Gets the image.
        /// </summary>
        /// <value>The image.</value>
        public Image Image
        {
            get
            {
                // The icon belongs to the source port of the owning connection, so every element
                // connection under one owner shows the same image.
                return this.VpuPortElementConnection.Owner.SourcePort.TypeIcon;
            }
        }

        /// <summary>
        /// Gets the name of the port.
        /// </summary>
        /// <value>The name of the port.</value>
        public string Name
        {
            get
            {
                // The name is always empty.
                return string.Empty;
            }
        }
    }
}
