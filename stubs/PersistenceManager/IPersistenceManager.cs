// Stand-in for torneTec.Veos.Common.Components.PersistenceManager (reads and writes .osa archives): the port
// SimulationControl calls and its settings, written from how it calls them.
using System;
using torneTec.Veos.Common.Libraries.VeosObjectModel;

namespace torneTec.Veos.Common.Components.PersistenceManager
{
    /// <summary>
    /// Creates simulation systems and reads and writes them as .osa archives.
    /// </summary>
    public interface IPersistenceManager
    {
        /// <summary>Creates an empty simulation system.</summary>
        ISimulationSystem CreateSimulationSystem(Guid id, string name);

        /// <summary>Creates settings holding the default options.</summary>
        PersistenceSettings CreateNewPersistenceSettings();

        /// <summary>Makes the settings' options those of the next loads and saves.</summary>
        void ApplySettings(PersistenceSettings settings);

        /// <summary>Reads an archive; every failure is thrown as <see cref="Exceptions.PersistenceManagerException"/>.</summary>
        ISimulationApplication LoadArchive(string path);

        /// <summary>Writes a simulation system to an archive; file system exceptions are let through.</summary>
        void SaveArchive(string path, ISimulationSystem simulationSystem);
    }

    /// <summary>
    /// Options of the loads and saves of an <see cref="IPersistenceManager"/>.
    /// </summary>
    public class PersistenceSettings
    {
        /// <summary>
        /// Gets or sets whether the archive is opened where it lies rather than unpacked into a work folder.
        /// A plain XML archive is always read where it lies, so this option changes nothing here.
        /// </summary>
        public bool OpenSimulationApplicationExternally { get; set; }

        /// <summary>Gets or sets whether the options go back to their defaults after the next load or save.</summary>
        public bool ResetOptionsAfterExecution { get; set; }

        /// <summary>Gets or sets whether a save also writes the variable description file (.vdf) beside the archive.</summary>
        public bool UpdateVariableDescriptions { get; set; }
    }
}
