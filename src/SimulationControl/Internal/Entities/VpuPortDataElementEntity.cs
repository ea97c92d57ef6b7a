using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Linq;

using torneTec.Veos.Common.Libraries.VeosObjectModel;
using torneTec.Veos.Components.SimulationControl.Entities;

namespace torneTec.Veos.Components.SimulationControl.Internal.Entities
{
    /// <summary>
    /// VPU port data element wrapper.
    /// </summary>
    public class VpuPortDataElementEntity : IVpuPortDataElementEntity
    {
        /// <summary>
        /// VPU port data element.
        /// </summary>
        private readonly IVpuPortDataElement vpuPortDataElement;

        /// <summary>
        /// VPU port the VPU port data element belongs to.
        /// </summary>
        private readonly IVpuPortEntity vpuPort;

        /// <summary>
        /// Project this entity belongs to.
        /// </summary>
        private IProject project;

        /// <summary>
        /// Initializes a new instance of the <see cref="VpuPortDataElementEntity" /> class.
        /// </summary>
        /// <param name="project">The parent OSIM of this port.</param>
        /// <param name="vpuPortElement">VPU port data element that is wrapped.</param>
        /// <param name="vpuPortEntity">The VPU port the VPU port data element belongs to.</param>
        public VpuPortDataElementEntity(IVpuPortDataElement vpuPortElement, IProject project, IVpuPortEntity vpuPortEntity)
        {
            vpuPortDataElement = vpuPortElement;
            Project = project;
            // The project is not checked for null, yet ConnectedTo and ReceivedFrom dereference
            // it.
            this.vpuPort = vpuPortEntity;
        }

        /// <summary>
        /// Gets the vpu port, where the element is owned by.
        /// </summary>
        /// <value>The host VPU port.</value>
        [Browsable(false)]
        public IVpuPortEntity HostVpuPort
        {
            get
            {
                return vpuPort;
            }
        }

        /// <summary>
        /// Gets the connected to.
        /// </summary>
        /// <value>The connected to.</value>
        [OsimCategory(CategoryNames.CategoryConnections, 3)]
        [Browsable(false)]
        [OsimDisplayName(PropertyNames.VpuPortSendsTo)]
        [OsimDescription(PropertyNames.VpuPortSendsTo)]
        public string SendsToDisplay
        {
            get
            {
                // Returns an empty string, never null, when there are no destinations;
                // ReceivedFromDisplay instead returns null.
                string toReturn = string.Empty;

                if (this.ConnectedTo != null)
                {
                    foreach (IVpuPortDataElementEntity currSender in this.ConnectedTo)
                    {
                        if (toReturn.Length > 0)
                        {
                            toReturn += ", ";
                        }

                        // Each destination is written as "Vpu.Port[index]", comma-separated, e.g.
                        // "A.P[0], B.Q[2]".
                        toReturn += string.Format(CultureInfo.CurrentCulture, "{0}.{1}[{2}]", currSender.VpuName, currSender.VpuPortName, currSender.ElementIndex);
                    }
                }

                return toReturn;
            }
        }

        /// <summary>
        /// Gets the connected to.
        /// </summary>
        /// <value>The connected to.</value>
        [Browsable(false)]
        public IList<IVpuPortDataElementEntity> ConnectedTo
        {
            get
            {
                // Returns null, not an empty list, both when the project has no connections and
                // when none belongs to this element; callers must check for null.
                if (!this.project.VpuPortElementConnections.Any())
                {
                    return null;
                }

                // Matches on the dictionary value by reference, so only this exact wrapper
                // instance is found, not another wrapper around the same element. For a struct
                // pair, FirstOrDefault gives a default pair with a null Key when nothing matches,
                // which is why Key is tested next.
                KeyValuePair<Tuple<IVpuPortDataElementEntity, IVpuPortElementConnectionEntity>, IVpuPortDataElementEntity> connection = this.project.VpuPortElementConnections.FirstOrDefault(v => v.Value == this);
                return connection.Key != null ? connection.Key.Item2.Destinations : null;
            }
        }

        /// <summary>
        /// Gets the source element reference.
        /// </summary>
        /// <value>The source element reference.</value>
        [Browsable(false)]
        public IVpuPortDataElementEntity ReceivedFrom
        {
            get
            {
                // The project's connections are only searched when the wrapped element has a
                // source reference; without one this is always null.
                if (this.vpuPortDataElement.SourceElementReference != null)
                {
                    // Here this element is looked up as Item1 of a key, and the value is the
                    // source; ConnectedTo looks it up as the value instead.
                    Tuple<IVpuPortDataElementEntity, IVpuPortElementConnectionEntity> connection = this.project.VpuPortElementConnections.Keys.FirstOrDefault(k => k.Item1 == this);
                    if (connection != null)
                    {
                        return this.project.VpuPortElementConnections[connection];
                    }
                }

                return null;
            }
        }

        /// <summary>
        /// Gets a value indicating whether this instance is connected.
        /// </summary>
        /// <value>
        /// 	<c>true</c> if this instance is connected; otherwise, <c>false</c>.
        /// </value>
        [Browsable(false)]
        public bool IsConnected
        {
            get { return vpuPortDataElement.IsConnected; }
        }

        /// <summary>
        /// Gets the source element reference as a string.
        /// </summary>
        /// <value>The source element reference as a string.</value>
        [OsimDisplayName(PropertyNames.VpuPortReceivesFrom)]
        [OsimDescription(PropertyNames.VpuPortReceivesFrom)]
        [OsimCategory(CategoryNames.CategoryConnections, 3)]
        public string ReceivedFromDisplay
        {
            get
            {
                if (this.ReceivedFrom == null)
                {
                    return null;
                }

                // Same "Vpu.Port[index]" form as SendsToDisplay; each ReceivedFrom access repeats
                // the lookup.
                return string.Format(CultureInfo.CurrentCulture, "{0}.{1}[{2}]", this.ReceivedFrom.VpuName, this.ReceivedFrom.VpuPortName, this.ReceivedFrom.ElementIndex);
            }
        }

        /// <summary>
        /// Gets the VPU where the port belongs to.
        /// </summary>
        /// <value>The name of the VPU.</value>
        [Browsable(false)]
        public string VpuName
        {
            // The element's owner is the port and the port's owner is the VPU.
            get { return this.VpuPortDataElement.Owner.Owner.Name; }
        }

        /// <summary>
        /// Gets or sets the parent OSIM of this port.
        /// </summary>
        /// <value>The parent OSIM of this port.</value>
        [Browsable(false)]
        public IProject Project
        {
            get { return this.project; }
            set { this.project = value; }
        }

        /// <summary>
        /// Gets the name of the VPU port.
        /// </summary>
        /// <value>The name of the VPU port.</value>
        [Browsable(false)]
        public string VpuPortName
        {
            get { return this.VpuPortDataElement.Owner.Name; }
        }

        /// <summary>
        /// Gets the image.
        /// </summary>
        /// <value>The image.</value>
        [Browsable(false)]
        public Image Image
        {
            get
            {
                return vpuPortDataElement.TypeIcon;
            }
        }

        /// <summary>
        /// Gets the name of the port.
        /// </summary>
        /// <value>The name of the port.</value>
        [OsimDisplayName(PropertyNames.Name)]
        [OsimCategory(CategoryNames.CategoryGeneral, 1)]
        [OsimDescription(PropertyNames.Name)]
        public string Name
        {
            get { return vpuPortDataElement.Name; }
        }

        /// <summary>
        /// Gets the VPU port where the VPU port element is defined.
        /// </summary>
        /// <value>The VPU port base.</value>
        [Browsable(false)]
        public IVpuPortBase VpuPortBase
        {
            get { return this.VpuPortDataElement.Owner; }
        }

        /// <summary>
        /// Gets the init value of the port as read only.
        /// </summary>
        /// <value>The init value of the port.</value>
        [Browsable(false)]
        [OsimDisplayName(PropertyNames.VpuPortInitValue)]
        [OsimCategory(CategoryNames.CategoryDefinition, 2)]
        [OsimDescription(PropertyNames.VpuPortInitValue)]
        public double InitialValue
        {
            // InitialValue and InitialValueChangeable share one stored value;
            // SetBrowsableAttribute shows only one of them, read-only for outgoing ports and
            // editable for incoming ones.
            get { return vpuPortDataElement.InitialValue; }
        }

        /// <summary>
        /// Gets or sets the init value of the port as changeable.
        /// </summary>
        /// <value>The init value of the port.</value>
        [Browsable(false)]
        [OsimDisplayName(PropertyNames.VpuPortInitValue)]
        [OsimCategory(CategoryNames.CategoryDefinition, 2)]
        [OsimDescription(PropertyNames.VpuPortInitValue)]
        public double InitialValueChangeable
        {
            get { return vpuPortDataElement.InitialValue; }
            set { vpuPortDataElement.InitialValue = value; }
        }

        /// <summary>
        /// Gets the internal access index.
        /// </summary>
        /// <value>The internal access index.</value>
        [Browsable(false)]
        public uint InternalAccessIndex
        {
            get { return this.vpuPortDataElement.InternalAccessIndex; }
        }

        /// <summary>
        /// Gets the element index.
        /// </summary>
        /// <value>The element index.</value>
        [Browsable(false)]
        public uint ElementIndex
        {
            get { return this.vpuPortDataElement.ElementIndex; }
        }

        /// <summary>
        /// Gets the VPU port data element.
        /// </summary>
        /// <value>The VPU port data element.</value>
        [Browsable(false)]
        public IVpuPortDataElement VpuPortDataElement
        {
            get { return this.vpuPortDataElement; }
        }

        /// <summary>
        /// Sets the browsable attributes for incoming or outgoing ports.
        /// </summary>
        /// <param name="incomingPort">true for incoming ports, false for outgoing ports.</param>
        public void SetBrowsableAttribute(bool incomingPort)
        {
            // TypeDescriptor hands out cached descriptors per type, so these changes apply to
            // every instance of this class, and the last call decides.
            Type t = this.GetType();

            System.Reflection.PropertyInfo[] properties = t.GetProperties();
            foreach (var p in properties)
            {
                // Get Meta Data class  
                PropertyDescriptor descriptor = TypeDescriptor.GetProperties(this.GetType())[p.Name];

                // Get Browsable Attribute  
                BrowsableAttribute attribute = (BrowsableAttribute)descriptor.Attributes[typeof(BrowsableAttribute)];

                // Get private browsable field  
                System.Reflection.FieldInfo field = attribute.GetType().GetField("browsable", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);

                // Left false for InitialValue on incoming ports and InitialValueChangeable on
                // outgoing ports, which hides them.
                bool value = false;

                // Cases match property names as strings, so renaming a property needs the matching
                // case changed too. Names not listed, such as ReceivedFromDisplay, fall to the
                // default and become visible.
                switch (p.Name)
                {
                    case "InitialValue":
                        if (!incomingPort)
                        {
                            value = true;
                        }

                        break;
                    case "InitialValueChangeable":
                        if (incomingPort)
                        {
                            value = true;
                        }

                        break;
                    case "Name":
                    // SendsToDisplay is declared with Browsable(false) but is made visible here.
                    case "SendsToDisplay":
                        value = true;
                        break;
                    case "ConnectedTo":
                    case "ElementIndex":
                    case "HostVpuPort":
                    case "Image":
                    case "InternalAccessIndex":
                    case "IsConnected":
                    case "Project":
                    case "ReceivedFrom":
                    case "VpuName":
                    case "VpuPortBase":
                    case "VpuPortDataElement":
                    case "VpuPortName":
                        value = false;
                        break;
                    default:
                        value = true;
                        break;
                }

                // Set the flag to visible  
                if (field != null)
                {
                    // The field name is a private detail of BrowsableAttribute; when it is not
                    // found, the field is null and visibility stays unchanged.
                    field.SetValue(attribute, value);
                }
            }
        }
    }
}
