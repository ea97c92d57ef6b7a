// Stand-in for torneTec.Veos.Common.Components.PersistenceManager: a working persistence manager that reads and
// writes .osa archives as plain XML (format: see OsaArchive.cs).
using System;
using System.IO;
using System.Xml.Linq;
using torneTec.Veos.Common.Components.PersistenceManager.Exceptions;
using torneTec.Veos.Common.Libraries.VeosObjectModel;

namespace torneTec.Veos.Common.Components.PersistenceManager
{
    /// <summary>
    /// Reads and writes simulation systems as .osa archives.
    /// </summary>
    public class OsaPersistenceManager : IPersistenceManager
    {
        private PersistenceSettings settings = new PersistenceSettings();

        /// <inheritdoc/>
        public ISimulationSystem CreateSimulationSystem(Guid id, string name)
        {
            return new SimulationSystem(id, name);
        }

        /// <inheritdoc/>
        public PersistenceSettings CreateNewPersistenceSettings()
        {
            return new PersistenceSettings();
        }

        /// <inheritdoc/>
        public void ApplySettings(PersistenceSettings settings)
        {
            this.settings = settings;
        }

        /// <inheritdoc/>
        public ISimulationApplication LoadArchive(string path)
        {
            try
            {
                var fullPath = Path.GetFullPath(path);
                return new SimulationApplication(OsaArchive.Read(XDocument.Load(fullPath, LoadOptions.SetLineInfo)), fullPath);
            }
            catch (Exception exception)
            {
                throw new PersistenceManagerException(string.Format("Cannot load '{0}': {1}", path, exception.Message), exception);
            }
            finally
            {
                this.ResetIfAsked();
            }
        }

        /// <inheritdoc/>
        /// <exception cref="PersistenceManagerException">The system is not one of this object model.</exception>
        public void SaveArchive(string path, ISimulationSystem simulationSystem)
        {
            try
            {
                var system = simulationSystem as SimulationSystem
                    ?? throw new PersistenceManagerException("Only a simulation system of this object model can be saved.");
                OsaArchive.Write(system).Save(path);
                if (this.settings.UpdateVariableDescriptions)
                {
                    OsaArchive.WriteVariableDescriptions(system).Save(Path.ChangeExtension(path, ".vdf"));
                }
            }
            finally
            {
                this.ResetIfAsked();
            }
        }

        private void ResetIfAsked()
        {
            if (this.settings.ResetOptionsAfterExecution)
            {
                this.settings = new PersistenceSettings();
            }
        }
    }
}
