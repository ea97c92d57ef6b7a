using System;
using System.Collections.Generic;
using torneTec.Veos.Common.Libraries.VeosTypes;
using torneTec.Veos.Components.SimulationControl.Entities;
using torneTec.Veos.Components.SimulationControl.States;

namespace torneTec.Veos.Components.SimulationControl
{
	/// <summary>
	/// Handles a message submitted by the SimulationControl.
	/// </summary>
	/// <param name="message">The message.</param>
	/// <param name="messageType">The message type.</param>
	public delegate void SubmitMessageEventHandler(IOffSimRawMessage message, OffSimMessageType messageType);

	/// <summary>
	/// Handles a notification of the simulation.
	/// </summary>
	public delegate void SimulationNotificationHandler();

	/// <summary>
	/// Handles the change of a property of a project entity.
	/// </summary>
	/// <param name="sender">The changed object.</param>
	/// <param name="args">The name of the changed property.</param>
	public delegate void EntityPropertyChangedEventHandler(object sender, System.ComponentModel.PropertyChangedEventArgs args);

	/// <summary>
	/// Controls a simulation project and the simulator kernel.
	/// </summary>
	public interface ISimulationControl
	{
		/// <summary>
		/// Event launches after changing component state.
		/// </summary>
		event StateChangedHandler StateChanged;

		/// <summary>
		/// Event launches when Setup Desk gets message.
		/// </summary>
		event SubmitMessageEventHandler SubmitMessage;

		/// <summary>
		/// Event that launches after simulation was completed.
		/// </summary>
		event SimulationNotificationHandler SimulationCompleted;

		/// <summary>
		/// Event that launches after simulation was paused.
		/// </summary>
		event SimulationNotificationHandler SimulationPaused;

		/// <summary>
		/// Event that launches when simulation connection was lost.
		/// </summary>
		event SimulationNotificationHandler ConnectionLost;

		/// <summary>
		/// Event that launches after simulation was started.
		/// </summary>
		event SimulationNotificationHandler SimulationStarted;

		/// <summary>
		/// Event that launches when simulation was resumed from pause.
		/// </summary>
		event SimulationNotificationHandler SimulationResumedFromPause;

		/// <summary>
		/// Event launches when project was changed.
		/// </summary>
		event EntityPropertyChangedEventHandler ProjectChanged;

		/// <summary>
		/// Event launches when project was closed.
		/// </summary>
		event Action<object> ProjectClosed;

		/// <summary>
		/// Event launches when project was saved.
		/// </summary>
		event Action<object> ProjectSaved;

		/// <summary>
		/// Event launches when project was opened.
		/// </summary>
		event Action<object> ProjectOpened;

		/// <summary>
		/// Event launches when project was loaded.
		/// </summary>
		event Action<object> ProjectLoaded;

		/// <summary>
		/// Event launches when the first run is detected.
		/// </summary>
		event Action<object> FirstRunDetected;

		/// <summary>
		/// Event launches before changing state to Simulation.
		/// </summary>
		event Action<object> SimulationEntering;

		/// <summary>
		/// Event that launches when connection state was changed.
		/// </summary>
		event SimulationNotificationHandler ConnectionStateChanged;

		/// <summary>
		/// Gets current project; null if no project is loaded.
		/// </summary>
		IProject CurrentProject { get; }

		/// <summary>
		/// Gets or sets a value indicating whether the batch mode is active: no dialogs are shown.
		/// </summary>
		bool IsBatchModeActive { get; set; }

		/// <summary>
		/// Gets or sets a boolean value representing whether various visualization nodes are visible.
		/// </summary>
		bool Visible { get; set; }

		/// <summary>
		/// Gets or sets a boolean value representing the visibility of read-only parameter entities.
		/// </summary>
		bool HideReadonlyProperties { get; set; }

		/// <summary>
		/// Gets or sets a boolean value representing whether variable description files are exported when the project is saved.
		/// </summary>
		bool ExportVariableDescriptionFilesAfterSaving { get; set; }

		/// <summary>
		/// Gets or sets a boolean value representing if the host was launched after update.
		/// </summary>
		bool FirstLaunchFlag { get; set; }

		/// <summary>
		/// Gets is project had changed since last save.
		/// </summary>
		bool IsDirty { get; }

		/// <summary>
		/// Gets current simulation time; 0 if simulation is not loaded.
		/// </summary>
		double SimulationTime { get; }

		/// <summary>
		/// Gets simulation real-time acceleration factor; 0 if simulation is not loaded.
		/// </summary>
		double AccelerationFactor { get; }

		/// <summary>
		/// Gets current state of the simulation.
		/// </summary>
		string SimulatorState { get; }

		/// <summary>
		/// Gets current state of the control.
		/// </summary>
		IControlState State { get; }

		/// <summary>
		/// Gets the VPU entities last read by <see cref="GetVpusFromOsa"/>.
		/// </summary>
		List<IVpuEntity> VpuEntities { get; }

		/// <summary>
		/// Tries to create a new project.
		/// </summary>
		/// <returns>Success indication.</returns>
		bool New();

		/// <summary>
		/// Sends ProjectLoaded and ProjectLoadedNoDownload states notification.
		/// </summary>
		void NotifyConnectionChange();

		/// <summary>
		/// Connects ConnectionStateChanged event.
		/// </summary>
		void ConnectEventConnectionStateChanged();

		/// <summary>
		/// Disconnects ConnectionStateChanged event.
		/// </summary>
		void DisconnectEventConnectionStateChanged();

		/// <summary>
		/// Opens an archived existing project from the provided .osa file.
		/// </summary>
		/// <param name="osaFile">Relative or absolute path to an osa file.</param>
		/// <returns>Success indication.</returns>
		bool Open(string osaFile);

		/// <summary>
		/// Tries to close the currently opened project.
		/// </summary>
		/// <param name="discardChanges">True to discard possible changes made to the project.</param>
		/// <returns>Success indication.</returns>
		bool Close(bool discardChanges);

		/// <summary>
		/// Starts simulation initialization.
		/// </summary>
		/// <returns>Success indication.</returns>
		bool Download();

		/// <summary>
		/// Gets all the VPU Entities from an Osa file.
		/// </summary>
		/// <param name="osaFile">Name of the Osa file.</param>
		/// <returns>The VPUs of the file.</returns>
		IList<IVpuEntity> GetVpusFromOsa(string osaFile);

		/// <summary>
		/// Gets all the bus entities from an Osa file.
		/// </summary>
		/// <param name="osaFile">Name of the Osa file.</param>
		/// <returns>The buses of the file.</returns>
		IEnumerable<IBusEntity> GetBusesFromOsa(string osaFile);

		/// <summary>
		/// Pauses the simulation process.
		/// </summary>
		/// <returns>Success indication.</returns>
		bool Pause();

		/// <summary>
		/// Tries to save changes to the provided .osa file.
		/// </summary>
		/// <param name="filename">Absolute or relative path to an osa file.</param>
		/// <returns>Success indication.</returns>
		bool Save(string filename);

		/// <summary>
		/// Disconnect from all services before closing.
		/// </summary>
		void ShutDown();

		/// <summary>
		/// Starts simulation.
		/// </summary>
		/// <returns>Success indication.</returns>
		bool Start();

		/// <summary>
		/// Runs simulation in step-by-step mode.
		/// </summary>
		/// <returns>Success indication.</returns>
		bool Step();

		/// <summary>
		/// Stops the simulation process.
		/// </summary>
		/// <returns>Success indication.</returns>
		bool Stop();

		/// <summary>
		/// Automatically connects all unconnected port connectors by name.
		/// </summary>
		/// <returns>The number of connections established.</returns>
		int ConnectUnconnectedPortsByName();

		/// <summary>
		/// Publishes a message informing all subscribers to the SubmitMessage event.
		/// </summary>
		/// <param name="message">Message object.</param>
		/// <param name="messageType">Message type.</param>
		void Submit(IOffSimRawMessage message, OffSimMessageType messageType = OffSimMessageType.Information);
	}
}
