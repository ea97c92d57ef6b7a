// Stand-in for the host's component container (torneTec.Veos.Common.Libraries.VeosCore.ComponentFoundation):
// a plain replacement, written from how SimulationControl calls it, that lets a component run in a host.
using System.Collections.Generic;

namespace torneTec.Veos.Common.Libraries.VeosCore.ComponentFoundation
{
    /// <summary>
    /// Base of a component that a <see cref="ComponentContainer"/> loads.
    /// </summary>
    public abstract class ComponentBase
    {
        private readonly List<object> parts = new List<object>();

        /// <summary>
        /// Gets the parts the component has created.
        /// </summary>
        internal IEnumerable<object> Parts
        {
            get { return this.parts; }
        }

        internal void Create()
        {
            this.CreateParts();
        }

        internal void ConnectRequired()
        {
            this.ConnectRequiredInternal();
        }

        internal bool ShutDownRequest()
        {
            return this.ShutDownRequestImpl();
        }

        /// <summary>
        /// Enables a derived class to instantiate its parts.
        /// </summary>
        protected abstract void CreateParts();

        /// <summary>
        /// Enables a derived class to connect the ports it consumes, once every component has created its parts.
        /// </summary>
        protected virtual void ConnectRequiredInternal()
        {
        }

        /// <summary>
        /// Creates a part of this component.
        /// </summary>
        protected T CreateIncludedComponentPart<T>() where T : new()
        {
            var part = new T();
            this.parts.Add(part);
            return part;
        }

        /// <summary>
        /// Executes the shut down request.
        /// </summary>
        protected virtual bool ShutDownRequestImpl()
        {
            return true;
        }
    }
}
