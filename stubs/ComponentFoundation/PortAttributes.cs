// Stand-in for the host's component container: the attributes by which a component names the ports it provides and consumes.
using System;

namespace torneTec.Veos.Common.Libraries.VeosCore.ComponentFoundation
{
    /// <summary>
    /// Names a port (an interface) whose part the component provides.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class MultiPortProviderAttribute : Attribute
    {
        public MultiPortProviderAttribute(Type portType)
        {
            this.PortType = portType;
        }

        public Type PortType { get; private set; }
    }

    /// <summary>
    /// Names a port (an interface) that the component consumes from another component.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class MultiPortConsumerAttribute : Attribute
    {
        public MultiPortConsumerAttribute(Type portType)
        {
            this.PortType = portType;
        }

        public Type PortType { get; private set; }
    }
}
