using System;
using System.Collections.Generic;
using System.IO;
using torneTec.Veos.Common.Components.PersistenceManager;
using torneTec.Veos.Common.Libraries.VeosCore.ComponentFoundation;
using torneTec.Veos.Common.Libraries.VeosTypes;
using torneTec.Veos.Components.SimulationControl;
using Xunit;

namespace torneTec.Veos.Components.SimulationControl.Tests
{
    /// <summary>
    /// The component is a process-wide singleton: every test runs in this one collection.
    /// </summary>
    [CollectionDefinition("Component")]
    public class ComponentCollection : ICollectionFixture<ComponentFixture>
    {
    }

    /// <summary>
    /// Loads the persistence manager and SimulationControl into the container, as the host does.
    /// </summary>
    public class ComponentFixture : IDisposable
    {
        public ComponentFixture()
        {
            this.Load();
            this.Folder = Path.Combine(Path.GetTempPath(), "SimulationControlTests-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(this.Folder);
        }

        public ISimulationControl Control { get; private set; }

        /// <summary>
        /// Gets a folder of this test run for the files the tests write.
        /// </summary>
        public string Folder { get; private set; }

        /// <summary>
        /// Gets the messages submitted since the last <see cref="Reset"/>.
        /// </summary>
        public List<IOffSimRawMessage> Messages { get; } = new List<IOffSimRawMessage>();

        /// <summary>
        /// Gets the path of the sample .osa shipped with the example host.
        /// </summary>
        public string SampleOsa
        {
            get { return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Sample.osa"); }
        }

        public void Load()
        {
            ComponentContainer.Default.LoadComponents(new PersistenceManagerComponent(), new OffSimControlComponent());
            this.Control = ComponentContainer.Default.GetProvidedComponentPart<ISimulationControl>(true);
            // Batch mode makes the FirstLaunchFlag setter a no-op that raises no FirstRunDetected
            // (see HostTests), so a shared control never triggers first-run handling.
            this.Control.IsBatchModeActive = true;
            // Each Load subscribes only the new control. The list outlives reloads, so messages of
            // a shut-down control stay until the next Reset.
            this.Control.SubmitMessage += (message, type) => this.Messages.Add(message);
        }

        /// <summary>
        /// Closes the current project, discarding it, and forgets the messages.
        /// </summary>
        public ISimulationControl Reset()
        {
            // Close(true) discards edits, so Reset succeeds even when an earlier test left the
            // project dirty.
            this.Control.Close(true);
            this.Messages.Clear();
            return this.Control;
        }

        /// <summary>
        /// Copies the sample .osa into the test folder and opens it.
        /// </summary>
        public string OpenSample()
        {
            // A fresh copy per call keeps Sample.osa untouched and lets tests save or edit without
            // affecting each other. Reset comes first because Open is refused while the current
            // project is dirty.
            var file = Path.Combine(this.Folder, Guid.NewGuid().ToString("N") + ".osa");
            File.Copy(this.SampleOsa, file);
            Assert.True(this.Reset().Open(file));
            return file;
        }

        public void Dispose()
        {
            // Same order as HostTests: shut down the control, then unload it from the container.
            this.Control.ShutDown();
            ComponentContainer.Default.ShutDownComponent<ISimulationControl>();
            Directory.Delete(this.Folder, true);
        }
    }
}
