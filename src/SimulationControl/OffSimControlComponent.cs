using System.Threading;
using torneTec.Veos.Common.Components.PersistenceManager;
using torneTec.Veos.Common.Libraries.VeosCore.ComponentFoundation;

namespace torneTec.Veos.Components.SimulationControl
{
    using System.Globalization;
    using Internal;

    /// <summary>
    /// Component for controlling the SimulationManager
    /// </summary>
    [MultiPortProvider(typeof(ISimulationControl)), MultiPortConsumer(typeof(IPersistenceManager))]
    public class OffSimControlComponent : ComponentBase
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="OffSimControlComponent"/> class.
        /// </summary>
        public OffSimControlComponent()
        {
            // force US culture in backend
            Thread.CurrentThread.CurrentCulture = new CultureInfo("en-US");
        }

        /// <summary>
        /// Static, so every instance shares one part; each CreateParts call replaces it, and the
        /// instance whose CreateParts ran last owns it.
        /// </summary>
        internal static SimulationControlPart SimulationControlPart { get; private set; }

        protected override void ConnectRequiredInternal()
        {
            SimulationControlPart.RpPersistenceManager = ComponentContainer.Default.GetProvidedComponentPart<IPersistenceManager>(false);
        }

        /// <summary>
        /// Enables a derived class to instantiate its parts.
        /// </summary>
        protected override void CreateParts()
        {
            SimulationControlPart = CreateIncludedComponentPart<SimulationControlPart>();
        }

        /// <summary>
        /// Executes the shut down request.
        /// </summary>
        /// <returns>
        /// 	<c>true</c> if shut down was successful; otherwise, <c>false</c>.
        /// </returns>
        protected override bool ShutDownRequestImpl()
        {
            // The result of shutting down the persistence manager is discarded, so only the base
            // request decides the returned value.
            ComponentContainer.Default.ShutDownComponent<IPersistenceManager>();

            return base.ShutDownRequestImpl();
        } 
    }
}
