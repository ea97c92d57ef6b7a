using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.IO;
using System.Collections.Concurrent;
using System.ComponentModel;
using torneTec.Veos.Common.Components.PersistenceManager;
using torneTec.Veos.Common.Components.PersistenceManager.Exceptions;
using torneTec.Veos.Common.Libraries.VeosObjectModel;
using torneTec.Veos.Common.Libraries.VeosTypes;
using torneTec.Veos.Common.Libraries.WcfTypes;
using torneTec.Veos.Common.Components.VeosAccess;
using torneTec.Veos.Components.SimulationControl.Entities;
using torneTec.Veos.Components.SimulationControl.Exceptions;
using torneTec.Veos.Components.SimulationControl.Internal.Entities;
using torneTec.Veos.Components.SimulationControl.Internal.Simulation;
using torneTec.Veos.Components.SimulationControl.Internal.States;
using torneTec.Veos.Components.SimulationControl.Messages;
using torneTec.Veos.Components.SimulationControl.States;

namespace torneTec.Veos.Components.SimulationControl.Internal
{
	/// <summary>
	/// Class implementation of the SimulationControl interface.
	/// </summary>
	internal class SimulationControlPart : ISimulationControl
	{
		#region private fields

		private bool kernelEventsConnected;

		private bool isBatchModeActive;

		private bool messageResourceHandlerConnected;

		private FileInfo osaFile;
		private ISimulationSystem simulationSystem;

		#endregion

		#region constructor

		#region public

		/// <summary>
		/// Default constructor.
		/// </summary>
		public SimulationControlPart()
		{
			// Every state change reported by the shared StateManager is forwarded through
			// StateChanged.
			StateManager.Instance.StateChanged += FireStateChanged;
		}

		#endregion

		#endregion

		#region public events

		/// <summary>
		/// Event launches after changing component state.
		/// </summary>
		public event StateChangedHandler StateChanged;

		/// <summary>
		/// Event launches when Setup Desk gets message.
		/// </summary>
		public event SubmitMessageEventHandler SubmitMessage;

		/// <summary>
		/// Event that launches after simulation was completed.
		/// </summary>
		public event SimulationNotificationHandler SimulationCompleted;

		/// <summary>
		/// Event that launches after simulation was paused.
		/// </summary>
		public event SimulationNotificationHandler SimulationPaused;

		/// <summary>
		/// Event that launches when simulation connection was lost.
		/// </summary>
		public event SimulationNotificationHandler ConnectionLost;

		/// <summary>
		/// Event that launches after simulation was started.
		/// </summary>
		public event SimulationNotificationHandler SimulationStarted;

		/// <summary>
		/// Event that launches when simulation was resumed from pause.
		/// </summary>
		public event SimulationNotificationHandler SimulationResumedFromPause;

		/// <summary>
		/// Event launches when project was changed.
		/// </summary>
		public event EntityPropertyChangedEventHandler ProjectChanged;

		/// <summary>
		/// Event launches when project was closed.
		/// </summary>
		public event Action<object> ProjectClosed;

		/// <summary>
		/// Event launches when project was saved.
		/// </summary>
		public event Action<object> ProjectSaved;

		/// <summary>
		/// Event launches when project was opened.
		/// </summary>
		public event Action<object> ProjectOpened;

		/// <summary>
		/// Event launches when project was loaded.
		/// </summary>
		public event Action<object> ProjectLoaded;

		/// <summary>
		/// Event launches when the first run is detected, i.e. also when SetupDesk has been updated.
		/// </summary>
		public event Action<object> FirstRunDetected;

		/// <summary>
		/// Event launches before changing state to Simulation.
		/// </summary>
		public event Action<object> SimulationEntering;

		/// <summary>
		/// Event that launches when connection state was changed.
		/// </summary>
		public event SimulationNotificationHandler ConnectionStateChanged;

		#endregion

		#region public property

		/// <summary>
		/// Gets or sets a instance of IPersistenceManager.
		/// </summary>
		public IPersistenceManager RpPersistenceManager { get; set; }

		/// <summary>
		/// Gets current project.
		/// </summary>
		/// <value>Returns null if not project is loaded.</value>
		public IProject CurrentProject { get; private set; }

		/// <summary>
		/// Gets or sets a value indicating whether the batch mode is active or not. In batch mode no messages (error messages) should be shown 
		/// nor should messages be published to the message subscribers.
		/// </summary>
		/// <value>
		/// 	<c>true</c> if batch mode is active; otherwise, <c>false</c>.
		/// </value>
		public bool IsBatchModeActive
		{
			get { return isBatchModeActive; }
			set { isBatchModeActive = value; }
		}

		/// <summary>
		/// Gets or sets a boolean value representing whether various visualization nodes are visible. 
		/// </summary>
		public bool Visible { get; set; }

		/// <summary>
		/// Gets or sets a boolean value representing the visibility of read-only
		/// parameter entities in the project browser tree.
		/// </summary>
		/// <value>If true, no read-only parameter entities will be shown in the project browser tree,
		/// otherwise they will be.</value>
		public bool HideReadonlyProperties
		{
			get { return Properties.Settings.Default.HideReadonlyProperties; }
			set
			{
				// The setting is saved at once. StateChanged is raised so listeners can refresh.
				Properties.Settings.Default.HideReadonlyProperties = value;
				Properties.Settings.Default.Save();
				FireStateChanged();
			}
		}

        /// <summary>
        /// Gets or sets a boolean value representing whether variable description
        /// files are exported when the project is saved.
        /// </summary>
        /// <value>If true, variable description files are exported after saving,
        /// otherwise they are not.</value>
        public bool ExportVariableDescriptionFilesAfterSaving
        {
            get { return Properties.Settings.Default.ExportVariableDescriptionFilesAfterSaving; }
            set
            {
                Properties.Settings.Default.ExportVariableDescriptionFilesAfterSaving = value;
                Properties.Settings.Default.Save();
                FireStateChanged();
            }
        }

        /// <summary>
        /// Gets or sets a boolean value representing if SetupDesk was launched after update. 
        /// Automatically updates properties in Settings.
        /// </summary>
		public bool FirstLaunchFlag 
        {
            get { return Properties.Settings.Default.FirstLaunch; }
            set 
            {
                // In batch mode the write is dropped entirely: nothing is saved and
                // FirstRunDetected is not raised.
                if (!IsBatchModeActive)
                {
                    Properties.Settings.Default.FirstLaunch = value;
                    Properties.Settings.Default.Save();
                    this.InvokeFirstRunDetected();
                }
            }
		}

		/// <summary>
		/// Gets is project had changed since last save.
		/// </summary>
		public bool IsDirty { get; private set; }

		/// <summary>
		/// Gets current simulation time.
		/// </summary>
		/// <value>
		/// Returns 0 if simulation is not loaded.
		/// </value>
		public double SimulationTime
		{
			get
			{
				// OffSimAccess is only queried while the state reports a loaded simulation.
				// Otherwise a fixed fallback is returned.
				if (!StateManager.Instance.CurrentState.SimulatorState.IsSimulationLoaded)
				{
					return 0.0;
				}

				return OffSimAccess.Instance.Simulation.CurrentTime;
			}
		}

		/// <summary>
		/// Gets simulation real-time acceleration factor.
		/// </summary>
		/// <value>
		/// Returns 0 if simulation is null.
		/// </value>
		public double AccelerationFactor
		{
			get
			{
				if (StateManager.Instance.CurrentState.SimulatorState.IsSimulationLoaded)
				{
					return OffSimAccess.Instance.Simulation.RealTimeAccelerationFactor;
				}
				return 0.0;
			}
		}

		/// <summary>
		/// Gets current state of the simulation.
		/// </summary>
		/// <value>
		/// Returns value Disconnected if simulation is not loaded.
		/// </value>
		public string SimulatorState
		{
			get
			{
				if (StateManager.Instance.CurrentState.SimulatorState.IsSimulationLoaded)
				{
					return OffSimAccess.Instance.Simulation.State.ToString();
				}
				return Properties.Resources.SimStateDisconnected;
			}
		}

		/// <summary>
		/// Gets current state of the control.
		/// </summary>
		public IControlState State
		{
			get { return StateManager.Instance.CurrentState; }
		}

		#endregion public property

		#region protected method
        
		protected virtual void OnProjectLoaded(object obj)
		{
			if (ProjectLoaded != null)
			{
				ProjectLoaded(obj);
			}
		}
		#endregion protected method

		#region ISimulationControl Members

		/// <summary>
		/// Gets all the Entities belonging to VPUs from the Osa file.
		/// </summary>
		public System.Collections.Generic.List<IVpuEntity> VpuEntities { get; private set; }

		/// <summary>
		/// Tries to create a new project.
		/// </summary>
		/// <returns>Success indication.</returns>
		public bool New()
		{
            // Refuses while there are unsaved changes and only informs the user. In the shown code
            // IsDirty is cleared only by Close and by a successful Save.
            if (IsDirty)
            {
                Submit(new DirtyProjectPresentMessage(),OffSimMessageType.Information);
                // if false then the user needs to save his VEOS project file.
                return false;
            }

			if (CurrentProject != null)
			{
				// Handlers are detached from the old simulation system before it is replaced, so
				// it can no longer raise ProjectChanged or ConnectionStateChanged here.
				DisconnectEvents();
			}
			// With no OSA file, Download fails in CheckOsaFile until the project has been saved.
			osaFile = null;
			// Each new system gets a fresh Guid and the name "System". The author is the current
			// Windows user name, and the generation date is local time.
			simulationSystem = RpPersistenceManager.CreateSimulationSystem(Guid.NewGuid(), "System");
			simulationSystem.MetaData.Author = Environment.UserName;
			simulationSystem.MetaData.GenerationDate = DateTime.Now;
		    CurrentProject = new Project(simulationSystem);
            ConnectEvents();
            StateManager.Instance.ProjectLoadedChanged();
            Submit(new CreateNewMessage(CurrentProject.Name), OffSimMessageType.Information);
			InvokeProjectOpened(this);
            return true;
		}

		/// <summary>
		/// Sends ProjectLoaded and ProjectLoadedNoDownload states notification
		/// </summary>
		public void NotifyConnectionChange()
		{
            // Both transitions are reported, in this order, whenever port connections change.
            StateManager.Instance.ProjectLoadedChanged();
            StateManager.Instance.ProjectLoadedNoDownload();            
		}

        /// <summary>
        /// Connects ConnectionStateChanged event
        /// </summary>
        public void ConnectEventConnectionStateChanged()
        {          
            // Requires simulationSystem to be set by New or Open. Subscribing twice makes the
            // handler run twice per change.
            simulationSystem.ConnectionStateChanged += OnConnectionStateChanged;
        }

        /// <summary>
        /// Disconnects ConnectionStateChanged event
        /// </summary>
        public void DisconnectEventConnectionStateChanged()
        {
            simulationSystem.ConnectionStateChanged -= OnConnectionStateChanged;
        }

		/// <summary>
		/// Opens an archived existing project from the provided .osa file.
		/// </summary>
		/// <param name="osaFile">Relative or absolute path to an osa file.</param>
		/// <returns>Success indication.</returns>
		public bool Open(string osaFile)
		{
            if (IsDirty)
            {
                Submit(new DirtyProjectPresentMessage(), OffSimMessageType.Information);
                return false;
            }
			// The OSA file is assigned before loading, so it still names the requested file when
			// the load fails.
			this.osaFile = new FileInfo(osaFile);
			if (CurrentProject != null)
			{
				DisconnectEvents();
			}
            try
			{
				// Settings are applied to the shared persistence manager before every archive
				// load.
				var settings = RpPersistenceManager.CreateNewPersistenceSettings();
				settings.OpenSimulationApplicationExternally = true;
				settings.ResetOptionsAfterExecution = true;
				RpPersistenceManager.ApplySettings(settings);

				ISimulationApplication simulationApplication = RpPersistenceManager.LoadArchive(this.osaFile.FullName);
				this.simulationSystem = simulationApplication.SimulationSystem;
				// SystemFile is taken from the loaded archive, and Close later saves to it.
				CurrentProject = new Project(this.simulationSystem) { SystemFile = simulationApplication.ApplicationFilePath };
                ConnectEvents();
                StateManager.Instance.ProjectLoaded();
				InvokeProjectOpened(this);
                return true;
			}
			catch (PersistenceManagerException)
			{
				Submit(new LoadFileFailedMessage(this.osaFile.Name, EncodeUrl(this.osaFile.FullName)), OffSimMessageType.Information);
				CurrentProject = null;
				StateManager.Instance.ProjectClosed();
				return false;
			}
		}

		/// <summary>
		/// Tries to close the currently opened project.
		/// </summary>
		/// <param name="discardChanges">True to discard possible changes made to the project.</param>
		/// <returns>Success indication.</returns>
		public bool Close(bool discardChanges)
		{
            bool result = true;
            if (CurrentProject != null)
            {
                string projectName = CurrentProject.Name;
                OffSimRawMessage message = null;

                // Unless changes are discarded, the project must be saved first. If no file name
                // is obtained, for example in batch mode or when the dialog is cancelled, closing
                // fails and the project stays open.
                if (!discardChanges)
                {
                    AskForSystemFile();
                    if (CurrentProject.SystemFile == null)
                    {
                        result = false;
                        message = new CloseProjectFailedMessage(projectName);
                    }
                    else
                    {
                        result = Save(CurrentProject.SystemFile);
                    }
                }

                // The teardown order is: state, project reference, project events, OSA file,
                // kernel events, ProjectClosed, and finally the simulator connection.
                if (result)
                {
                    StateManager.Instance.ProjectClosed();
					CurrentProject = null;
                    DisconnectEvents();
                    osaFile = null;

                    message = new CloseProjectFinishedMessage(projectName);

                    DisconnectKernelEvents();

                    InvokeProjectClosed(this);
                    StateManager.Instance.ProjectClosed();

                    OffSimAccess.Instance.Disconnect();

                    // IsDirty is cleared so that a following New or Open is not refused.
                    IsDirty = false;
                }
                else                
                {
                    result = false;
                    message = new CloseProjectFailedMessage(projectName);
                }
                Submit(message, OffSimMessageType.Information);
            }
			// With no open project there is nothing to close, and true is returned.
			return result;
		}

		private void AskForSystemFile()
		{
			// The dialog is only shown when no path is known and batch mode is off, so batch runs
			// never show UI.
			if ((string.IsNullOrEmpty(CurrentProject.SystemFile)) &&
				(!IsBatchModeActive))
			{
				SaveFileDialog saveFileDialog = new SaveFileDialog { Filter = "OSA files (*.osa)|*.osa" };
				if (saveFileDialog.ShowDialog() == DialogResult.OK)
				{
					CurrentProject.SystemFile = saveFileDialog.FileName;
				}
			}
		}
		/// <summary>
		/// Starts simulation initialization. 
		/// </summary>
		/// <void>
		/// Can throw exception.
		/// </void>
		public bool Download()
		{
			bool result = false;

			// Both checks submit a message and then throw NoProjectException, so a download needs
			// a project that was opened or saved to an OSA file.
			CheckProject();
			CheckOsaFile();
			// When the state does not allow a download, false is returned without any message.
			if(StateManager.Instance.CurrentState.SimulatorState.IsDownloadAvailable)
			{
				OffSimRawMessage message = null;
				try
				{
					// The Downloading state is entered before connecting. Any failure below ends
					// in DownloadCancelled in the finally block.
					StateManager.Instance.Downloading();
					Submit(new StartDownloadMessage(), OffSimMessageType.Start);

					CheckProject();
					OffSimAccess.Instance.Connect();
					ConnectKernelEvents();

					// If the simulator already holds this OSA file in a known state, its Pause,
					// Run or Stop state is mirrored instead of initializing again.
					if (OffSimAccess.Instance.Simulation.IsOsaFileInitialized(osaFile.FullName) &&
						OffSimAccess.Instance.Simulation.State != torneTec.Veos.Common.Libraries.VeosTypes.SimulatorState.Unknown)
					{
						if (OffSimAccess.Instance.Simulation.State == torneTec.Veos.Common.Libraries.VeosTypes.SimulatorState.Pause)
						{
							StateManager.Instance.SimulationPaused();
						}
						if (OffSimAccess.Instance.Simulation.State == torneTec.Veos.Common.Libraries.VeosTypes.SimulatorState.Run)
						{
							StateManager.Instance.SimulationStarted();
						}
						if (OffSimAccess.Instance.Simulation.State == torneTec.Veos.Common.Libraries.VeosTypes.SimulatorState.Stop)
						{
							StateManager.Instance.SimulationStopped();
						}

						message = new ContinuingSimulationMessage();

						// The simulation is updated and SimulationEntering is raised only when
						// OffSimAccess has no project yet.
						if (!OffSimAccess.Instance.ProjectExist)
						{
							OffSimAccess.Instance.UpdateSimulation(osaFile.FullName, CurrentProject);
							InvokeSimulationEntering(this); 
						}

					}
					else
					{
						OffSimAccess.Instance.InitializeSimulation(osaFile.FullName, CurrentProject);

						StateManager.Instance.Downloaded();
						message = new DownloadFinishedMessage();
					}
					result = true;
				}
				catch (System.Exception exception)
				{
					// Any failure is reported, and the connection is dropped. Because result stays
					// false, the finally block then reports the failure.
					Submit(new InitializeFailedMessage(exception.Message), OffSimMessageType.Information);
					OffSimAccess.Instance.Disconnect();
				}
				finally
				{
					// Each download attempt that passes the state check submits exactly one Finish
					// message, matching the Start message above.
					if (!result)
					{
						message = new DownloadFailedMessage();
						StateManager.Instance.DownloadCancelled();
					}
					Submit(message, OffSimMessageType.Finish);
				}
			}
			return result;
		}

		/// <summary>
		/// Gets all the VPU Entities from an Osa file.
		/// </summary>
		/// <param name="osaFile">Name of the Osa file</param>
		/// <returns>List of 'VPU' objects IVpuEntity</returns>
		public IList<IVpuEntity> GetVpusFromOsa(string osaFile)
		{
			// VpuEntities is replaced on every call. When the file cannot be read, it stays empty.
			VpuEntities = new List<IVpuEntity>();
			ISimulationSystem simulationSystem = LoadSimulationSystem(osaFile);

			if(simulationSystem != null)
			{
				var projConfig = simulationSystem.ProjectConfiguration;

				foreach (var vpu in simulationSystem.Vpus)
				{
					var vpuConfigs = projConfig.VpuConfigurations;
					// A VPU without a matching configuration gets null. The entities are bound to
					// CurrentProject, not to the system loaded from the file.
					var result = vpuConfigs.Where(conf => conf.ReferencedVpu.Id == vpu.Id).FirstOrDefault();
					VpuEntities.Add(new VpuEntity(vpu, result, CurrentProject));
				}
			}
			return VpuEntities;
		}

		/// <summary>
		/// Gets all the bus entities from an Osa file.
		/// </summary>
		/// <param name="osaFile">Name of the Osa file</param>
		/// <returns>List of 'Bus' objects IBusEntity</returns>
		public IEnumerable<IBusEntity> GetBusesFromOsa(string osaFile)
		{
			ISimulationSystem simulationSystem = LoadSimulationSystem(osaFile);
			if (simulationSystem == null)
			{
				return new List<IBusEntity>();
			}
			return simulationSystem.Buses.Select(bus => (IBusEntity)new Bus(bus)).ToList();
		}

		/// <summary>
		/// Loads the simulation system of another Osa file.
		/// </summary>
		/// <param name="osaFile">Name of the Osa file</param>
		/// <returns>The simulation system, or null if the file could not be read</returns>
		private ISimulationSystem LoadSimulationSystem(string osaFile)
		{
			// Empty or whitespace-only paths are rejected, and so are paths to files that do not
			// exist. These two cases throw, but read failures return null.
			if (string.IsNullOrWhiteSpace(osaFile))
			{
				throw new ArgumentNullException("osaFile");
			}
			if (!File.Exists(osaFile))
			{
				throw new ArgumentException("Osa file does not exist");
			}

			ISimulationSystem simulationSystem;
			try
			{
				var settings = RpPersistenceManager.CreateNewPersistenceSettings();
				settings.OpenSimulationApplicationExternally = true;
				settings.ResetOptionsAfterExecution = true;
				RpPersistenceManager.ApplySettings(settings);

				ISimulationApplication simulationApplication = RpPersistenceManager.LoadArchive(osaFile);
				simulationSystem = simulationApplication.SimulationSystem;
			}
			catch (Exception)
			{
				// Every load failure is swallowed and turned into null.
				simulationSystem = null;
			}
			return simulationSystem;
		}

		/// <summary>
		/// Pauses the simulation process.
		/// </summary>
		/// <void>
		/// Can throw exception.
		/// </void>
		public bool Pause()
		{
			bool result = false;
			// Returns false without a message when the current state does not allow pausing. Step
			// and Stop behave the same way.
			if(StateManager.Instance.CurrentState.SimulatorState.IsPauseAvailable)
			{
				OffSimAccess.Instance.PauseSimulation();
				result = true;
			}

			return result;
		}

		/// <summary>
		/// Tries to save changes to the provided .osa file.
		/// </summary>
		/// <param name="filename">Absolute or relative path to an osa file.</param>
		/// <returns>Success indication.</returns>
		public bool Save(string filename)
		{
			bool result = false;

			this.osaFile = new FileInfo(filename);
			if (this.osaFile == null)
			{
				this.SetOsaFile();
			}

            // The URL is built up front so the failure messages below can include it.
            string projectURL = EncodeUrl(osaFile.FullName);
          
			// The project's SystemFile is set to the absolute path before saving and keeps it even
			// if the save fails.
			this.UpdateOsaFileReference();

			OffSimRawMessage message = null;
			try
			{
				// The success message is prepared first, and each catch block replaces it.
				message = new SaveFileFinishedMessage(this.CurrentProject.Name, this.osaFile.Name, projectURL);
				var settings = RpPersistenceManager.CreateNewPersistenceSettings();
			    // Fresh settings are applied on every save. Exporting variable descriptions
			    // follows the user setting.
			    settings.UpdateVariableDescriptions = this.ExportVariableDescriptionFilesAfterSaving;
				RpPersistenceManager.ApplySettings(settings);
				RpPersistenceManager.SaveArchive(osaFile.FullName, this.simulationSystem);
				result = true;
				// On success the state returns to ProjectLoaded, and InvokeProjectSaved clears
				// IsDirty.
				StateManager.Instance.ProjectLoaded();
				this.InvokeProjectSaved(this);
			}
			catch (PersistenceManagerException)
			{
				// A persistence failure returns false without submitting any message.
				message = null;
				result = false;
			}
			catch (DirectoryNotFoundException)
			{
				DirectoryInfo inexistentDirectory = osaFile.Directory;
				if (inexistentDirectory != null)
				{
					// The message is only built when the path has a parent directory. Otherwise
					// nothing is submitted.
					message = new SaveFileNoDirectoryMessage(inexistentDirectory.FullName, EncodeUrl(inexistentDirectory.FullName));
				}
			}
			catch (UnauthorizedAccessException)
			{
                message = new SaveFileUnauthorizedAccessMessage(osaFile.Name, projectURL);
			}
			catch (Exception exception)
			{
				message = new SaveFileFailedMessage(exception.Message);
			}
			if (message != null)
			{
				Submit(message, OffSimMessageType.Information);
			}
			return result;
		}

		/// <summary>
		/// Disconnect from all services before closing.
		/// <note type="note">
		/// Do not call during project switching.
		/// </note>
		/// </summary>
		public void ShutDown()
		{
			OffSimAccess.Instance.Disconnect();
		}

		/// <summary>
		/// Starts simulation. 
		/// </summary>
		/// <void>
		/// Can throw exception.
		/// </void>
		public bool Start()
		{
			bool result = false;
			// Throws NoProjectException when no project is open, even before the state check.
			CheckProject();

			if(StateManager.Instance.CurrentState.SimulatorState.IsStartAvailable)
			{
				try
				{
					OffSimAccess.Instance.StartSimulation();
					result = true;
				}
				catch
				{
					// Any exception from the simulator is reported and turned into false.
					Submit(new StartSimulationFailedMessage(), OffSimMessageType.Information);
					result = false;
				}
			}
			return result;
		}

		/// <summary>
		/// Runs simulation in step-by-step mode.
		/// </summary>
		/// <void>
		/// Can throw exception.
		/// </void>
		public bool Step()
		{
			bool result = false;
			if(StateManager.Instance.CurrentState.SimulatorState.IsStepAvailable)
			{
				OffSimAccess.Instance.StepSimulation();
				result = true;
			}

			return result;
		}

		/// <summary>
		/// Stopes the simulation process.
		/// </summary>
		/// <void>
		/// Can throw exception.
		/// </void>
		public bool Stop()
		{
			bool result = false;
			// Checking.
			if(StateManager.Instance.CurrentState.SimulatorState.IsStopAvailable)
			{
				OffSimAccess.Instance.StopSimulation();
				result = true;
			}
			return result;
		}

        /// <summary>
        /// Automatically connects all unconnected port connectors by name
        /// </summary>
	    public int ConnectUnconnectedPortsByName()
	    {
	        int result = 0;
            if (CurrentProject != null)
	        {
                // The connection-change handler is detached during the bulk operation so that each
                // new connection does not trigger state updates. A single notification follows,
                // and only when something was connected.
                DisconnectEventConnectionStateChanged();
	            result = CurrentProject.ConnectUnconnectedPortsByName();
	            ConnectEventConnectionStateChanged();
	            if (result > 0)
	            {
                    NotifyConnectionChange();
	            }
	        }
            return result;
	    }

	    /// <summary>
	    /// Publishes a message informing all subscribers to SimulationControl.SubmitMessage event
	    /// </summary>
	    /// <param name="message">Meassage object</param>
	    /// <param name="messageType">Message type</param>
	    public void Submit(IOffSimRawMessage message, OffSimMessageType messageType = OffSimMessageType.Information)
	    {
	        // With no subscribers the message is dropped.
	        if (SubmitMessage != null)
	        {
	            SubmitMessage(message, messageType);
	        }
	    }
		#endregion

		#region private method

		/// <summary>
		/// Invokes ProjectSaved event and sets IsDirty false
		/// </summary>
		/// <param name="obj">object for sender of event</param>
		private void InvokeProjectSaved(object obj)
		{
			// IsDirty is cleared before the event, so handlers already see a clean project.
			this.IsDirty = false;
			if (this.ProjectSaved != null)
			{
				this.ProjectSaved(obj);
			}
		}

		/// <summary>
		/// Invokes ProjectClosed event
		/// </summary>
		/// <param name="obj">object for sender of eventt</param>
		private void InvokeProjectClosed(object obj)
		{
			if (this.ProjectClosed != null)
			{
				this.ProjectClosed(obj);
			}
		}

		/// <summary>
		/// Invokes ProjectOpened event
		/// </summary>
		/// <param name="obj">object for sender of eventt</param>
		private void InvokeProjectOpened(object obj)
		{
			if (this.ProjectOpened != null)
			{
				this.ProjectOpened(obj);
			}
		}

		/// <summary>
		/// Invokes FirstRunDetected event
		/// </summary>
		private void InvokeFirstRunDetected()
		{
			if (this.FirstRunDetected != null)
			{
				this.FirstRunDetected(this);
			}
		}

		/// <summary>
		/// Invokes SimulationEntering event
		/// </summary>
		/// <param name="obj">object for sender of event</param>
		private void InvokeSimulationEntering(object obj)
		{
			if (this.SimulationEntering != null)
			{
				this.SimulationEntering(obj);
			}
		}

		private static string EncodeUrl(string filepath)
		{
		    // The path is inserted as is. For example, C:\p\a.osa becomes "<url>C:\p\a.osa</url>".
		    return "<url>" + filepath + "</url>";
		}

		private void CheckProject()
		{
			if (CurrentProject == null)
			{
				Submit(new SimulationWithoutProjectMessage(), OffSimMessageType.Information);
				throw new NoProjectException();
			}
		}

		private void CheckOsaFile()
		{
			if (osaFile == null )
			{
				Submit(new SimulationWithoutOsaFileMessage(), OffSimMessageType.Information);
				throw new NoProjectException();
			}
		}

		#region events handling

		#region private method
		private void ConnectEvents()
		{
            // Must be paired with DisconnectEvents on the same simulationSystem before that field
            // is replaced.
            simulationSystem.SimulationPropertyChanged += OnProjectChanged;
		    simulationSystem.ConnectionStateChanged += OnConnectionStateChanged;
			if (!messageResourceHandlerConnected)
			{
				messageResourceHandlerConnected = true;
			}
		}

        private void OnConnectionStateChanged(object sender, PropertyChangedEventArgs args)
        {
            // Fire event only if we are not in the middle of an autoconnect action
            if (ConnectionStateChanged != null && !CurrentProject.AutoconnectActive)
            {
                ConnectionStateChanged();
                NotifyConnectionChange();
            }

        }

        private void ConnectKernelEvents()
		{
			// The flag prevents duplicate subscriptions to the shared OffSimAccess across repeated
			// downloads.
			if (! kernelEventsConnected)
			{
				OffSimAccess.Instance.SimulationPaused += OnSimulationPaused;
				OffSimAccess.Instance.ConnectionLost += OnConnectionLost;
				OffSimAccess.Instance.SimulationResumedFromPause += OnSimulationResumedFromPause;
				OffSimAccess.Instance.SimulationStarted += OnSimulationStarted;
				OffSimAccess.Instance.SimulationCompleted += OnSimulationCompleted;
				kernelEventsConnected = true;
			}
		}

		private void DisconnectEvents()
		{
            simulationSystem.SimulationPropertyChanged -= OnProjectChanged;
            simulationSystem.ConnectionStateChanged -= OnConnectionStateChanged;
            if (messageResourceHandlerConnected)
			{
				messageResourceHandlerConnected = false;
			}
		}

        /// <summary>
		/// Handled PropertyChanged event of the project, and calls project changed
		/// </summary>
		/// <param name="sender">Sender of the event</param>
		/// <param name="propertyChangedEventArgs">Event args</param>
        private void OnProjectChanged(object sender, PropertyChangedEventArgs propertyChangedEventArgs)
        {
            // Changes made during autoconnect do not mark the project dirty or raise events.
            if (CurrentProject.AutoconnectActive)
            {
                // Do not send any event if we are in the middle of the process
                return;
            }
            StateManager.Instance.ProjectLoadedChanged();
            // A changed initial value also moves the state to ProjectLoadedNoDownload.
            if (propertyChangedEventArgs.PropertyName == "InitialValue")
            {
                StateManager.Instance.ProjectLoadedNoDownload();
            }

            FireProjectChanged(sender, propertyChangedEventArgs);
            // IsDirty is set only after ProjectChanged handlers have run.
            IsDirty = true;
            if (StateChanged != null)
            {
                StateChanged(StateManager.Instance.CurrentState);
			}
		}

		private void DisconnectKernelEvents() 
		{
			if (kernelEventsConnected)
			{
				OffSimAccess.Instance.SimulationPaused -= OnSimulationPaused;
				OffSimAccess.Instance.ConnectionLost -= OnConnectionLost;
				OffSimAccess.Instance.SimulationResumedFromPause -= OnSimulationResumedFromPause;
				OffSimAccess.Instance.SimulationStarted -= OnSimulationStarted;
				OffSimAccess.Instance.SimulationCompleted -= OnSimulationCompleted;
				kernelEventsConnected = false;
			}
		}

		/// <summary>
		/// Invokes ProjectChanged event
		/// </summary>
		/// <param name="sender">object for sender of event</param>
		/// <param name="args">DataChangedEventArgs</param>
		private void FireProjectChanged(object sender, PropertyChangedEventArgs args)
		{
			if (ProjectChanged != null)
			{
				ProjectChanged(sender, args);
			}
		}

		private void FireStateChanged()
		{
			if(StateChanged != null)
			{
				StateChanged(StateManager.Instance.CurrentState);
			}
		}

		private void FireStateChanged(IControlState state)
		{
			if (StateChanged != null)
			{
				StateChanged(state);
			}
		}

		/// <summary>
		/// Handled SimulationCompleted event of the kernel AccessSimulation, and 
		/// after change component state to SimulationFinished
		/// and invokes SimulationCompleted
		/// </summary>
		/// <param name="completionReason">Enum, that represents reason of simulation completion</param>
		private void OnSimulationCompleted(SimulationCompletionReason completionReason)
		{
			// A user cancel leads to the cancelled state. Every other completion reason counts as
			// finished.
			if(completionReason == SimulationCompletionReason.CancelledByUser)
			{
				StateManager.Instance.SimulationCancelled();
			}
			else
			{
				StateManager.Instance.SimulationFinished();
			}

            if (SimulationCompleted != null)
            {
                SimulationCompleted();
			}
		}

		/// <summary>
		/// Handled SimulationPaused event of the kernel AccessSimulation, change component state to Pause,
		/// and invokes SimulationPaused
		/// </summary>
		private void OnSimulationPaused()
		{
			StateManager.Instance.SimulationPaused();

            if (SimulationPaused != null)
            {
                SimulationPaused();
			}
		}

		/// <summary>
		/// Handled ConnectionLost event of the kernel AccessSimulation, change component state to ConnectionLost,
		/// and invokes ConnectionLost
		/// </summary>
		private void OnConnectionLost()
		{
			// The state is updated first, then ConnectionLost is raised, and the Finish message is
			// sent last.
			StateManager.Instance.ConnectionLost();

			if (ConnectionLost != null)
			{
				ConnectionLost();
			}

			OffSimRawMessage message = new ConnectionLostMessage();

			Submit(message, OffSimMessageType.Finish);
		}

		/// <summary>
		/// Handled SimulationResumedFromPause event of the kernel AccessSimulation, change component state to Run,
		/// and invokes SimulationResumedFromPause
		/// </summary>
		private void OnSimulationResumedFromPause()
		{
			StateManager.Instance.SimulationStarted();

			if (SimulationResumedFromPause != null)
            {
                SimulationResumedFromPause();
			}

		}

		/// <summary>
		/// Handled SimulationStarted event of the kernel AccessSimulation, change component state to started,
		/// and invokes SimulationStarted
		/// </summary>
		private void OnSimulationStarted()
		{
			StateManager.Instance.SimulationStarted();

			if (SimulationStarted != null)
            {
                SimulationStarted();
			}
		}
		#endregion

		/// <summary>
		/// Set the OSA filename for saving from project information
		/// </summary>
		private void SetOsaFile()
		{
			// A rooted path is used directly. A relative path is resolved against the directory of
			// the current OSA file, and osaFile is left unchanged when that directory is null.
			if(Path.IsPathRooted(CurrentProject.SystemFile))
			{
				osaFile = new FileInfo(CurrentProject.SystemFile);
			}
			else
			{
				DirectoryInfo directory = osaFile.Directory;
				if(directory != null)
				{
					osaFile = new FileInfo(Path.Combine(directory.FullName, CurrentProject.SystemFile));
				}
			}
		}

		/// <summary>
		/// Update the OSA filename in the project information
		/// </summary>
		private void UpdateOsaFileReference()
		{
			// Stores the absolute path of the OSA file.
			CurrentProject.SystemFile = osaFile.FullName;
		}

		#endregion

		#endregion
	}
}
