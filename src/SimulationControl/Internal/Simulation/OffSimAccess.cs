using System;
using System.Linq;
using torneTec.Veos.Common.Components.VeosAccess;
using torneTec.Veos.Common.Libraries.VeosTypes;
using torneTec.Veos.Components.SimulationControl.Entities;
using System.Windows.Forms;

namespace torneTec.Veos.Components.SimulationControl.Internal.Simulation
{
    /// <summary>
    /// Off line simulation access.
    /// </summary>
    internal class OffSimAccess
    {
        /// <summary>
        /// The singleton instance.
        /// </summary>
        private static OffSimAccess instance = new OffSimAccess();

        /// <summary>
        /// The project.
        /// </summary>
        private IProject project;

        /// <summary>
        /// The simulation object model access.
        /// </summary>
        private IVeosAccess veosAccess = new VeosAccess();

        /// <summary>
        /// The currently loaded OSA file.
        /// </summary>
        private string activeOsaFile = string.Empty;

        /// <summary>
        /// Prevents a default instance of the <see cref="OffSimAccess" /> class from being created.
        /// </summary>
        private OffSimAccess()
        {
        }

        /// <summary>
        /// Occurs when the simulation is completed.
        /// </summary>
        public event SimulationCompletedDelegate SimulationCompleted
        {
            add
            {
                // The simulation is looked up through the kernel on each add or remove.
                // Unsubscribing therefore reaches whichever simulation object the kernel returns
                // at that moment.
                veosAccess.SimulatorKernel.Simulation.SimulationCompleted += value;
            }

            remove
            {
                veosAccess.SimulatorKernel.Simulation.SimulationCompleted -= value;
            }
        }

        /// <summary>
        /// Occurs when the simulation is paused.
        /// </summary>
        public event Action SimulationPaused
        {
            add
            {
                veosAccess.SimulatorKernel.Simulation.SimulationPaused += value;
            }

            remove
            {
                veosAccess.SimulatorKernel.Simulation.SimulationPaused -= value;
            }
        }

        /// <summary>
        /// Occurs when the simulation has been started.
        /// </summary>
        public event Action SimulationStarted
        {
            add
            {
                veosAccess.SimulatorKernel.Simulation.SimulationStarted += value;
            }

            remove
            {
                veosAccess.SimulatorKernel.Simulation.SimulationStarted -= value;
            }
        }

        /// <summary>
        /// Occurs when the connection is lost.
        /// </summary>
        public event Action ConnectionLost
        {
            add
            {
                // Unlike the other events, this one hangs on the access object itself rather than
                // on the simulation.
                veosAccess.ConnectionLost += value;
            }

            remove
            {
                veosAccess.ConnectionLost -= value;
            }
        }

        /// <summary>
        /// Occurs when the simulation is resumed after a pause.
        /// </summary>
        public event Action SimulationResumedFromPause
        {
            add
            {
                veosAccess.SimulatorKernel.Simulation.SimulationResumedFromPause += value;
            }

            remove
            {
                veosAccess.SimulatorKernel.Simulation.SimulationResumedFromPause -= value;
            }
        }

        /// <summary>
        /// Gets an instance of the OffSimAccess object.
        /// </summary>
        /// <value>The OffSimAccess instance.</value>
        public static OffSimAccess Instance
        {
            get
            {
                // The single instance is built when the class is first used. It creates its
                // VeosAccess at that point but does not connect.
                return instance;
            }
        }

        /// <summary>
        /// Gets a value indicating whether project exists.
        /// </summary>
        /// <value>
        /// 	<c>true</c> if the project exists; otherwise, <c>false</c>.
        /// </value>
        public bool ProjectExist
        {
            get
            {
                return project != null;
            }
        }

        /// <summary>
        /// Gets a value indicating whether this instance is initialized.
        /// </summary>
        /// <value>
        /// 	<c>true</c> if this instance is initialized; otherwise, <c>false</c>.
        /// </value>
        public bool IsInitialized
        {
            get
            {
                return veosAccess.IsConnected;
            }
        }

        /// <summary>
        /// Gets the simulation.
        /// </summary>
        /// <value>The simulation.</value>
        public ISimulation Simulation
        {
            get
            {
                return veosAccess.SimulatorKernel.Simulation;
            }
        }

        /// <summary>
        /// Gets a value indicating whether this instance is simulation initialized.
        /// </summary>
        /// <value>
        /// 	<c>true</c> if this instance is simulation initialized; otherwise, <c>false</c>.
        /// </value>
        public bool IsSimulationInitialized
        {
            get
            {
                // IsInitialized is tested first, so the kernel is not queried while disconnected.
                // The same order holds in each state property below.
                return IsInitialized && veosAccess.SimulatorKernel.Simulation.SimulationSystem != null;
            }
        }

        /// <summary>
        /// Gets a value indicating whether this instance is simulation running.
        /// </summary>
        /// <value>
        /// 	<c>true</c> if this instance is simulation running; otherwise, <c>false</c>.
        /// </value>
        public bool IsSimulationRunning
        {
            get
            {
                return IsInitialized && veosAccess.SimulatorKernel.Simulation.State == SimulatorState.SimulationRunning;
            }
        }

        /// <summary>
        /// Gets a value indicating whether this instance is simulation paused.
        /// </summary>
        /// <value>
        /// 	<c>true</c> if this instance is simulation paused; otherwise, <c>false</c>.
        /// </value>
        public bool IsSimulationPaused
        {
            get
            {
                return IsInitialized && veosAccess.SimulatorKernel.Simulation.State == SimulatorState.SimulationPaused;
            }
        }

        /// <summary>
        /// Gets a value indicating whether this instance is simulation ready.
        /// </summary>
        /// <value>
        /// 	<c>true</c> if this instance is simulation ready; otherwise, <c>false</c>.
        /// </value>
        public bool IsSimulationReady
        {
            get
            {
                return IsInitialized && veosAccess.SimulatorKernel.Simulation.State == SimulatorState.SimulationReady;
            }
        }

        /// <summary>
        /// Gets a value indicating whether this instance is simulation invalid.
        /// </summary>
        /// <value>
        /// 	<c>true</c> if this instance is simulation invalid; otherwise, <c>false</c>.
        /// </value>
        public bool IsSimulationInvalid
        {
            get
            {
                return IsInitialized && veosAccess.SimulatorKernel.Simulation.State == SimulatorState.SimulationInvalid;
            }
        }

        /// <summary>
        /// Connects to the specific SimulationModulLib
        /// </summary>
        public void Connect()
        {
            // Connect does nothing when already connected. The message handler is therefore
            // attached only once, on the change to connected.
            if (veosAccess.IsConnected == false)
            {
                 veosAccess.Connect();
                 // Full access is claimed directly after connecting and released in Disconnect
                 // before the connection closes.
                 veosAccess.SimulatorKernel.RestrictAccess(AccessLevel.Full);
               
                ConnectEvents();
            }
        }

        /// <summary>
        /// Disconnects from the SimulationModulLib.
        /// </summary>
        public void Disconnect()
        {
            // Handlers are removed before the connection check, so this also runs when already
            // disconnected.
            DisconnectEvents();

            if (veosAccess.IsConnected == true)
            {
                veosAccess.SimulatorKernel.UnrestrictAccess();
                veosAccess.Disconnect();
            }
        }

        /// <summary>
        /// Configures the simulation.
        /// </summary>
        public void ConfigureSimulation(IProject project)
        {
            // A null project leaves both the stored project and the simulation untouched.
            if (project != null)
            {
                // An already stored project is kept, but the preferences always come from the
                // project passed in, even when that is a different one.
                if (this.project == null)
                {
                    this.project = project;
                }

                SimulationInitializer.SetSimulationPreferences(this.veosAccess.SimulatorKernel.Simulation, project);
            }
        }

        /// <summary>
        /// Initializes the simulation using the specified osa filename and ProjectVm.
        /// </summary>
        /// <param name="osaFilename">The OSA filename.</param>
        /// <param name="project">The project viewmodel.</param>
        public void InitializeSimulation(string osaFilename, IProject project)
        {
            this.activeOsaFile = osaFilename;
            this.project = project;
            // The simulation is reset before it is initialized with the new file. The project must
            // not be null here, because its Vpus are read at once.
            veosAccess.SimulatorKernel.Simulation.Reset();

            // This query is deferred, so it runs when Initialize enumerates it. It yields one (Id,
            // ComPortId) pair per VPU.
            var vpuComPortTupleList = from vpu in this.project.Vpus
                                      select new System.Collections.Generic.KeyValuePair<System.Guid,uint>(vpu.Id, vpu.ComPortId);
                                        

            veosAccess.SimulatorKernel.Simulation.Initialize(this.activeOsaFile, vpuComPortTupleList);
            // The project is already stored at this point, so this call only applies its
            // preferences to the fresh simulation.
            ConfigureSimulation(project);
        }

        /// <summary>
        /// Updates the simulation.
        /// </summary>
        /// <param name="osaFilename">The OSA filename.</param>
        /// <param name="project">The project.</param>
        public void UpdateSimulation(string osaFilename, IProject project)
        {
            // This only records the file and project. Nothing is sent to the simulator here.
            this.activeOsaFile = osaFilename;
            this.project = project;
        }

        /// <summary>
        /// Starts the simulation.
        /// </summary>
        public void StartSimulation()
        {
            // A paused simulation passes this check, so Start also works from pause. Preferences
            // are applied again before each start, so configuration changes take effect.
            if (!IsInitialized || IsSimulationRunning)
            {
                return;
            }

            ConfigureSimulation(this.project);
            veosAccess.SimulatorKernel.Simulation.Start(false);
        }

        /// <summary>
        /// Step the simulation.
        /// </summary>
        public void StepSimulation()
        {
            // This uses the same guard as Start, so a step can be taken from the ready or the
            // paused state.
            if (!IsInitialized || IsSimulationRunning)
            {
                return;
            }

            ConfigureSimulation(this.project);
            veosAccess.SimulatorKernel.Simulation.Step(false);
        }

        /// <summary>
        /// Pauses the simulation.
        /// </summary>
        public void PauseSimulation()
        {
           // Pause is ignored unless the simulation is currently running.
           if (!IsInitialized || !IsSimulationRunning)
           {
                return;
           }
           
        veosAccess.SimulatorKernel.Simulation.Pause();
        }

        /// <summary>
        /// Stops the simulation.
        /// </summary>
        public void StopSimulation()
        {
            // Stop is accepted from the running or the paused state and ignored in any other
            // state.
            if (!IsInitialized || (!IsSimulationRunning && !IsSimulationPaused))
            {
                return;
            }

            veosAccess.SimulatorKernel.Simulation.Stop();
        }

        /// <summary>
        /// Connect the disp event.
        /// </summary>
        private void ConnectEvents()
        {
            veosAccess.SimulatorKernel.MessageOccurred += OnMessageOccurred;
        }

        /// <summary>
        /// Disconnect the disp event.
        /// </summary>
        private void DisconnectEvents()
        {
            veosAccess.SimulatorKernel.MessageOccurred -= OnMessageOccurred;
        }

        /// <summary>
        /// Called when [message occurred].
        /// </summary>
        /// <param name="message">The message.</param>
        /// <param name="messageType">Type of the message.</param>
        /// <returns>An empty string.</returns>
        private string OnMessageOccurred(IOffSimRawMessage message, OffSimMessageType messageType)
        {
            // Kernel messages go to the control part. The empty string is the handler's only
            // reply.
            OffSimControlComponent.SimulationControlPart.Submit(message, messageType);
            return string.Empty;
        }
    }
}
