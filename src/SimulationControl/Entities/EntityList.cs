using System.Collections.Generic;

namespace torneTec.Veos.Components.SimulationControl.Entities
{
    /// <summary>
    /// A list of project entities.
    /// </summary>
    /// <typeparam name="T">The type of the entities.</typeparam>
    public class EntityList<T> : List<T>, IEntityList<T>
    {
    }
}
