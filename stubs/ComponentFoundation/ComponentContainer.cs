// Stand-in for the host's component container: loads components, hands on the parts they provide, shuts them down.
using System;
using System.Collections.Generic;
using System.Linq;

namespace torneTec.Veos.Common.Libraries.VeosCore.ComponentFoundation
{
    /// <summary>
    /// Holds the loaded components.
    /// </summary>
    public class ComponentContainer
    {
        private static readonly ComponentContainer DefaultContainer = new ComponentContainer();

        private readonly List<ComponentBase> components = new List<ComponentBase>();

        /// <summary>
        /// Gets the container of the host.
        /// </summary>
        public static ComponentContainer Default
        {
            get { return DefaultContainer; }
        }

        /// <summary>
        /// Loads components: creates every component's parts, then connects each one's required ports.
        /// </summary>
        public void LoadComponents(params ComponentBase[] newComponents)
        {
            foreach (var component in newComponents)
            {
                this.components.Add(component);
                component.Create();
            }

            foreach (var component in newComponents)
            {
                component.ConnectRequired();
            }
        }

        /// <summary>
        /// Gets the part of type <typeparamref name="T"/> of the loaded component that provides it.
        /// </summary>
        /// <param name="throwIfNotProvided">True to throw when no loaded component provides it; otherwise null is returned.</param>
        public T GetProvidedComponentPart<T>(bool throwIfNotProvided) where T : class
        {
            var component = this.FindProvider(typeof(T));
            var part = component == null ? null : component.Parts.OfType<T>().FirstOrDefault();
            if (part == null && throwIfNotProvided)
            {
                throw new InvalidOperationException("No loaded component provides " + typeof(T).FullName);
            }

            return part;
        }

        /// <summary>
        /// Shuts down and unloads the component that provides <typeparamref name="T"/>.
        /// </summary>
        /// <returns>True if the component was shut down.</returns>
        public bool ShutDownComponent<T>()
        {
            var component = this.FindProvider(typeof(T));
            if (component == null)
            {
                return false;
            }

            this.components.Remove(component);
            return component.ShutDownRequest();
        }

        private ComponentBase FindProvider(Type portType)
        {
            return this.components.LastOrDefault(
                component => component.GetType()
                    .GetCustomAttributes(typeof(MultiPortProviderAttribute), true)
                    .Cast<MultiPortProviderAttribute>()
                    .Any(attribute => attribute.PortType == portType));
        }
    }
}
