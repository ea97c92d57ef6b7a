// Stand-in for torneTec.Veos.Common.Components.PersistenceManager.Exceptions: the exception of a failed load.
using System;

namespace torneTec.Veos.Common.Components.PersistenceManager.Exceptions
{
    /// <summary>
    /// Thrown when the persistence manager cannot read or write an archive.
    /// </summary>
    public class PersistenceManagerException : Exception
    {
        public PersistenceManagerException(string message, Exception innerException = null)
            : base(message, innerException)
        {
        }
    }
}
