/*
 * Wraps a model port, scalar or vector, as an entity for property display. Plain properties read
 * through to the port, and the connection properties search the owning simulation system's
 * connection list. One data-element entity per port element is built in the constructor. A
 * connection is added per source element: an existing connection from that element is reused,
 * otherwise one is created, and the destination element is then attached. Removal goes through the
 * project's element-connection map. SetBrowsableAttribute flips Browsable flags by reflection, so
 * incoming and outgoing, scalar and vector ports each show a different set of properties.
 */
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
    /// This class represents an VpuPortEntity
    /// </summary>
    internal class VpuPortEntity : IVpuPortEntity
    {
        /// <summary>
        /// The wrapped model port. Every getter below reads it on each call, so displayed values
        /// follow later edits to the model.
        /// </summary>
        private readonly IVpuPortBase vpuPort;
        /// <summary>
        /// Filled only in the constructor: one entry for a scalar port, one per entry of Elements
        /// for a vector port, and none for any other port kind.
        /// </summary>
        private readonly IList<IVpuPortDataElementEntity> portElements;

        /// <summary>
        /// Initializes a new instance of the <see cref="VpuPortEntity"/> class.
        /// </summary>
        /// <param name="vpuPort">The vpu port.</param>
        /// <param name="project">The project.</param>
        public VpuPortEntity(IVpuPortBase vpuPort, IProject project)
        {
            this.vpuPort = vpuPort;
            Project = project;
            this.portElements = new List<IVpuPortDataElementEntity>();

            // The kind checks read the vpuPort field, so that field has to be assigned before this
            // point.
            if (IsScalarPort)
            {
                var scalarPort = (IScalarVpuPort)vpuPort;
                // Passing this gives each element entity a reference back to its host port entity.
                this.portElements.Add(new VpuPortDataElementEntity(scalarPort.Element, this.Project, this));
            }
            else if (IsVectorPort)
            {
                var vectorPort = (IVectorialVpuPort)vpuPort;
                // Entities are added in the order of Elements, so list positions match the port's
                // element order.
                foreach (var portElement in vectorPort.Elements)
                {
                    this.portElements.Add(new VpuPortDataElementEntity(portElement, this.Project, this));
                }
            }
        }

        #region Properties
        /// <summary>
        /// Gets the underlying <see cref="IVpuPortBase"/>.
        /// </summary>
        /// <value>The vpu port base.</value>
        [Browsable(false)]
        public IVpuPortBase VpuPortBase
        {
            get { return this.vpuPort; }
        }

        /// <summary>
        /// Gets the image.
        /// </summary>
        /// <value>The image.</value>
        [Browsable(false)]
        public Image Image
        {
            get { return this.vpuPort.TypeIcon; }
        }

        /// <summary>
        /// Gets the name.
        /// </summary>
        /// <value>The name.</value>
        [OsimDisplayName(PropertyNames.Name)]
        [OsimCategory(CategoryNames.CategoryGeneral, 1)]
        [OsimDescription(PropertyNames.Name)]
        public string Name
        {
            get { return this.vpuPort.Name; }
        }

        /// <summary>
        /// Gets the description or an empty string, if it is not set.
        /// </summary>
        /// <value>The description.</value>
        [OsimDisplayName(PropertyNames.Description)]
        [OsimCategory(CategoryNames.CategoryGeneral, 1)]
        [OsimDescription(PropertyNames.Description)]
        public string Description
        {
            get { return this.vpuPort.Description; }
        }

        /// <summary>
        /// Gets the origin.
        /// </summary>
        /// <value>The origin.</value>
        [OsimCategory(CategoryNames.CategoryDefinition, 2)]
        [OsimDisplayName(PropertyNames.VpuPortOrigin)]
        [OsimDescription(PropertyNames.VpuPortOrigin)]
        public string Origin
        {
            get { return this.vpuPort.Origin; }
        }

        /// <summary>
        /// Gets the unit.
        /// </summary>
        /// <value>The unit.</value>
        [OsimDisplayName(PropertyNames.VpuPortUnit)]
        [OsimCategory(CategoryNames.CategoryDefinition, 2)]
        [OsimDescription(PropertyNames.VpuPortUnit)]
        public string Unit
        {
            get { return this.vpuPort.Unit; }
        }

        /// <summary>
        /// Gets the initial value or an empty string if it is not set.
        /// </summary>
        /// <value>The initial value.</value>
        [OsimCategory(CategoryNames.CategoryDefinition, 2)]
        [Browsable(false)]
        [OsimDescription(PropertyNames.VpuPortInitValue)]
        [OsimDisplayName(PropertyNames.VpuPortInitValue)]
        public string InitialValue
        {
            get
            {
                // The value is formatted with the invariant culture, so 2.5 reads "2.5" even in
                // locales that use a decimal comma.
                if (this.vpuPort is IScalarVpuPort)
                {
                    return (this.vpuPort as IScalarVpuPort).Element.InitialValue.ToString(CultureInfo.InvariantCulture);
                }

                if (this.vpuPort is IVectorialVpuPort)
                {
                    var initValueString = string.Empty;
                    for (var i = 0;
                         i < (this.vpuPort as IVectorialVpuPort).Elements.Count();
                         i++)
                    {
                        // A separator goes before every element but the first, so values 1.5, 0
                        // and 2 give "1.5, 0, 2", and an empty Elements gives "".
                        if (initValueString.Length > 0)
                        {
                            initValueString += ", ";
                        }

                        initValueString += (this.vpuPort as IVectorialVpuPort).Elements[i].InitialValue.ToString(CultureInfo.InvariantCulture);
                    }

                    return initValueString;
                }

                // Ports that are neither scalar nor vector have no initial value text.
                return string.Empty;
            }
        }

        /// <summary>
        /// Gets the changeable initial value.
        /// </summary>
        /// <value>The changeable initial value.</value>
        [Browsable(false)]
        [OsimCategory(CategoryNames.CategoryDefinition, 2)]
        [OsimDescription(PropertyNames.VpuPortInitValue)]
        [OsimDisplayName(PropertyNames.VpuPortInitValue)]
        public double InitialValueChangeable
        {
            get
            {
                if (this.vpuPort is IScalarVpuPort)
                {
                    return (this.vpuPort as IScalarVpuPort).Element.InitialValue;
                }

                // Vector ports report 0 here, which is not taken from any of their elements.
                return 0;
            }

            set
            {
                var scalarPort = this.vpuPort as IScalarVpuPort;
                // The value is written straight into the model element. For non-scalar ports the
                // assignment is silently ignored.
                if (scalarPort != null)
                {
                    scalarPort.Element.InitialValue = value;
                }
            }
        }

        /// <summary>
        /// Gets the direction.
        /// </summary>
        /// <value>The direction.</value>
        [OsimDescription(PropertyNames.VpuPortDirection)]
        [OsimCategory(CategoryNames.CategoryDefinition, 2)]
        [OsimDisplayName(PropertyNames.VpuPortDirection)]
        public string Direction
        {
            // Shows the enum member name of the port's direction.
            get { return this.vpuPort.Direction.ToString(); }
        }

        /// <summary>
        /// Gets the description for the source of the incoming signal.
        /// </summary>
        /// <value>The receives from.</value>
        [OsimDisplayName(PropertyNames.VpuPortReceivesFrom)]
        [OsimCategory(CategoryNames.CategoryConnections, 3)]
        [OsimDescription(PropertyNames.VpuPortReceivesFrom)]
        public string ReceivesFrom
        {
            get
            {
                var simulationSystem = this.vpuPort.Owner.Owner;
                // Only the first connection that lists this port among its destinations is used.
                var connection = simulationSystem.VpuPortConnections.FirstOrDefault(conn => conn.DestinationPorts.Contains(this.vpuPort));

                if (connection != null && connection.SourcePort != null)
                {
                    // The text is "OwnerName.PortName", e.g. owner "Ctrl" and port "Out1" give
                    // "Ctrl.Out1".
                    return connection.SourcePort.Owner.Name + "." + connection.SourcePort.Name;
                }

                return string.Empty;
            }
        }

        /// <summary>
        /// Gets a value indicating whether the underlying vpu port it is a scalar port.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is scalar port; otherwise, <c>false</c>.
        /// </value>
        [Browsable(false)]
        public bool IsScalarPort
        {
            get { return vpuPort is IScalarVpuPort; }
        }

        /// <summary>
        /// Gets a value indicating whether the underlying vpu port is a vector port.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is vector port; otherwise, <c>false</c>.
        /// </value>
        [Browsable(false)]
        public bool IsVectorPort
        {
            get { return vpuPort is IVectorialVpuPort; }
        }

        /// <summary>
        /// Gets the size of the port array.
        /// </summary>
        /// <value>The size of the port array.</value>
        [OsimDisplayName(PropertyNames.VpuPortArraySize)]
        [Browsable(false)]
        [OsimCategory(CategoryNames.CategoryDefinition, 2)]
        [OsimDescription(PropertyNames.VpuPortArraySize)]
        public uint PortArraySize
        {
            get
            {
                if (!this.IsVectorPort)
                {
                    // Scalar ports, and any other non-vector port, count as a size of 1.
                    return 1;
                }

                return ((IVectorialVpuPort)this.vpuPort).ArraySize;
            }
        }

        /// <summary>
        /// Gets the targets which send a signal to this port.
        /// </summary>
        /// <value>The send to display.</value>
        [OsimCategory(CategoryNames.CategoryConnections, 3)]
        [OsimDescription(PropertyNames.VpuPortSendsTo)]
        [OsimDisplayName(PropertyNames.VpuPortSendsTo)]
        public string SendsToDisplay
        {
            // Joins the names from SendsTo with ", " through VpuPortsToString.
            get { return VpuPortsToString(this.SendsTo); }
        }

        [Browsable(false)]
        public IEnumerable<string> SendsTo
        {
            get
            {
                var simulationSystem = this.vpuPort.Owner.Owner;
                // Matches a connection whose whole-port source is this port; only the first such
                // connection is read.
                var connection = simulationSystem.VpuPortConnections.FirstOrDefault(conn => conn.SourcePort == this.vpuPort);

                // With no matching connection the sequence is empty. As an iterator, it repeats
                // the search each time it is enumerated.
                if (connection != null)
                {
                    foreach (var port in connection.DestinationPorts)
                    {
                        yield return port.Owner.Name + "." + port.Name;
                    }
                }
            }
        }

        [Browsable(false)]
        public IEnumerable<IVpuPortDataElementEntity> DataElements
        {
            // Returns the list built in the constructor, not a copy.
            get { return this.portElements; }
        }

        [Browsable(false)]
        public IProject Project { get; private set; }
        #endregion

        #region Methods
        /// <summary>
        /// Adds a VpuPortConnection to the underlying <see cref="IVpuPortBase"/>.
        /// </summary>
        /// <param name="vpuPortDataElement">The data element.</param>
        /// <exception cref="System.Exception">Destination Vpu port element already connected</exception>
        public void AddVpuPortConnection(IVpuPortDataElementEntity vpuPortDataElement)
        {
            // The guard runs before anything is looked up or changed, so a rejected call leaves
            // the model untouched.
            if (vpuPortDataElement.IsConnected)
            {
                throw new Exception("Destination Vpu port element already connected");
            }

            var simulationSystem = this.vpuPort.Owner.Owner;
            // The argument has to be the concrete VpuPortDataElementEntity; any other
            // implementation makes this cast throw InvalidCastException.
            var destinationDataElement = (VpuPortDataElementEntity)vpuPortDataElement;

            // This overload is only valid on scalar ports; the cast throws for any other kind. The
            // index overload routes only scalar ports here.
            var currentPort = (IScalarVpuPort)this.vpuPort;
            // If no connection from this port's element exists yet, AddNewVpuPortConnection
            // creates one. Each source element therefore fans out to its destinations through a
            // single connection.
            var connection =
                simulationSystem.VpuPortConnections.FirstOrDefault(
                    conn =>
                        {
                            var firstSourceElement = conn.SourceElements.FirstOrDefault();
                            // A connection is recognised by its first source element having this
                            // port's element as Source. Connections with no source elements are
                            // skipped.
                            return firstSourceElement != null && firstSourceElement.Source == currentPort.Element;
                        }) ?? simulationSystem.AddNewVpuPortConnection(this.vpuPort);

            // Attaches the destination's underlying model element to the found or new connection.
            connection.ConnectToVpuPort(destinationDataElement.VpuPortDataElement);
        }

        /// <summary>
        /// Adds a VpuPortConnection to the underlying <see cref="IVpuPortBase"/>.
        /// </summary>
        /// <param name="elementIndex">Index of the element.</param>
        /// <param name="vpuPortDataElement">The data element.</param>
        /// <exception cref="System.Exception">Destination Vpu port element already connected</exception>
        public void AddVpuPortConnection(uint elementIndex, IVpuPortDataElementEntity vpuPortDataElement)
        {
            if (vpuPortDataElement.IsConnected)
            {
                throw new Exception("Destination Vpu port element already connected");
            }

            // Dispatches on port kind. For a port that is neither scalar nor vector, the call does
            // nothing after the guard.
            if (this.IsVectorPort)
            {
                var simulationSystem = this.vpuPort.Owner.Owner;
                var currentPort = (IVectorialVpuPort)this.vpuPort;
                var connection =
                    simulationSystem.VpuPortConnections.FirstOrDefault(
                        conn =>
                            {
                                // The element at elementIndex must exist in Elements; the indexed
                                // lookup runs once for each connection examined.
                                var firstSourceElement = conn.SourceElements.FirstOrDefault();
                                return firstSourceElement != null &&
                                       firstSourceElement.Source == currentPort.Elements[elementIndex];
                            }) ??
                    simulationSystem.AddNewVpuPortConnection(currentPort, elementIndex);

                // Unlike the scalar overload, this reads VpuPortDataElement through the interface,
                // with no cast to the concrete class.
                connection.ConnectToVpuPort(vpuPortDataElement.VpuPortDataElement);
            }
            else if (this.IsScalarPort)
            {
                // For scalar ports elementIndex is not used, and the already-connected guard runs
                // a second time inside the other overload.
                AddVpuPortConnection(vpuPortDataElement);
            }
        }

        public void RemoveVpuPortConnection(IVpuPortDataElementEntity vpuPortDataElement)
        {
            // Keys are pairs: Item1 is compared with Equals against the given element entity, and
            // Item2 holds the element connection. Only the first match is taken.
            var connection = this.Project.VpuPortElementConnections.Keys.FirstOrDefault(k => k.Item1.Equals(vpuPortDataElement));
            if (connection == null)
            {
                // If nothing is registered for this element, the call is a no-op.
                return;
            }

            // The map entry is removed before the model reference. The element's host port must be
            // scalar, or the cast below throws InvalidCastException.
            this.Project.VpuPortElementConnections.Remove(connection);
            var elementConnection = connection.Item2;
            elementConnection.VpuPortElementConnection.RemoveDestinationPortReference((IScalarVpuPort)vpuPortDataElement.HostVpuPort.VpuPortBase);
        }

        public void RemoveVpuPortConnection(IVpuPortDataElementEntity vpuPortDataElement, uint sourcePortElementIndex, uint targetPortElementIndex)
        {
            var connection = this.Project.VpuPortElementConnections.Keys.FirstOrDefault(k => k.Item1.Equals(vpuPortDataElement));
            if (connection == null)
            {
                return;
            }

            this.Project.VpuPortElementConnections.Remove(connection);
            var elementConnection = connection.Item2;
            // The vector variant needs the element's host port to be vector and passes
            // targetPortElementIndex, so only that element's destination reference is removed.
            elementConnection.VpuPortElementConnection.RemoveDestinationPortReference((IVectorialVpuPort)vpuPortDataElement.HostVpuPort.VpuPortBase, targetPortElementIndex);
        }

        /// <summary>
        /// Sets the browsable attributes.
        /// </summary>
        /// <param name="incomingPort">if set to <c>true</c> [incoming port].</param>
        public void SetBrowsableAttribute(bool incomingPort)
        {
            var portEntityType = this.GetType();
            // Covers every public property of the runtime type, including ones that carry no
            // Browsable attribute in the source.
            var classProperties = portEntityType.GetProperties();

            foreach (var property in classProperties)
            {
                var descriptor = TypeDescriptor.GetProperties(this.GetType())[property.Name];
                var attribute = (BrowsableAttribute)descriptor.Attributes[typeof(BrowsableAttribute)];
                // The private field "browsable" is found by reflection. Setting it changes the
                // flag on the attribute object that TypeDescriptor handed back for this property.
                var field = attribute.GetType().GetField("browsable",
                                                     System.Reflection.BindingFlags.Instance |
                                                     System.Reflection.BindingFlags.NonPublic);

                // Properties start hidden, and only the cases that set true make them visible.
                var isBrowsable = false;

                switch (property.Name)
                {
                    case "InitialValue":
                        // The text form is shown for outgoing ports and for incoming vector ports.
                        // For an incoming scalar port it is hidden, and the editable double takes
                        // its place.
                        if (incomingPort && !this.IsVectorPort)
                        {
                            break;
                        }
                        isBrowsable = true;
                        break;
                    case "InitialValueChangeable":
                        // Shown only when incomingPort is true and the port is scalar. For an
                        // outgoing scalar port InitialValue shows and this stays hidden; for an
                        // incoming scalar port it is the reverse.
                        if (!(incomingPort && this.IsScalarPort))
                        {
                            break;
                        }
                        isBrowsable = true;
                        break;
                    case "PortArraySize":
                        // The array size is shown only for vector ports, where it can differ from
                        // 1.
                        if (!this.IsVectorPort)
                        {
                            break;
                        }
                        isBrowsable = true;
                        break;
                    // These entity-internal members are always hidden, whatever the port kind or
                    // direction.
                    case "DataElements":
                        break;
                    case "Image":
                        break;
                    case "IsScalarPort":
                        break;
                    case "IsVectorPort":
                        break;
                    case "Project":
                        break;
                    case "SendsTo":
                        break;
                    case "VpuPortBase":
                        break;
                    default:
                        // Every other property, such as Name, Description, Origin, Unit,
                        // Direction, ReceivesFrom and SendsToDisplay, is always shown.
                        isBrowsable = true;
                        break;
                }

                // If the private field could not be found, the property keeps whatever flag its
                // attribute already had.
                if (field != null)
                {
                    field.SetValue(attribute, isBrowsable);
                }
            }
        }
        #endregion

        #region Helpers
        /// <summary>
        /// Joins strings with ", ", e.g. "A.x" and "B.y" give "A.x, B.y"; an empty sequence gives
        /// "".
        /// </summary>
        private static string VpuPortsToString(IEnumerable<string> vpuPortStrings)
        {
            var vpuPortConnected = string.Empty;
            bool first = true;

            foreach (var text in vpuPortStrings)
            {
                // The first flag keeps a separator from being placed before the first item.
                if (first)
                {
                    first = false;
                }
                else
                {
                    vpuPortConnected += ", ";
                }

                vpuPortConnected += text;
            }

            return vpuPortConnected;
        }
        #endregion
    }
}
