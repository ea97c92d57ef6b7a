// Stand-in for torneTec.Veos.Common.Components.PersistenceManager: the component that provides IPersistenceManager
// to the host's component container.
using torneTec.Veos.Common.Libraries.VeosCore.ComponentFoundation;

namespace torneTec.Veos.Common.Components.PersistenceManager
{
    /// <summary>
    /// Provides an <see cref="OsaPersistenceManager"/> as <see cref="IPersistenceManager"/>.
    /// </summary>
    [MultiPortProviderAttribute(typeof(IPersistenceManager))]
    public class PersistenceManagerComponent : ComponentBase
    {
        /// <summary>
        /// Creates the persistence manager part.
        /// </summary>
        protected override void CreateParts()
        {
            this.CreateIncludedComponentPart<OsaPersistenceManager>();
        }
    }
}
