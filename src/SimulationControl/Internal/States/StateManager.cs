/*
 * Tracks the simulation's combined project and simulator state in a lazily created singleton. Each
 * reaction method maps an event onto one of the state objects held in static fields and writes it
 * into CurrentState through a SetState overload. StateChanged is raised after every single write.
 * ProjectLoadedNoDownload also submits a user message, guarded by a static flag that ProjectLoaded
 * resets.
 */
using torneTec.Veos.Common.Libraries.VeosTypes;
using torneTec.Veos.Components.SimulationControl.Internal.States.ProjectStates;
using torneTec.Veos.Components.SimulationControl.Messages;
using torneTec.Veos.Components.SimulationControl.States;
using torneTec.Veos.Components.SimulationControl.Internal.States.SimulatorStates;

namespace torneTec.Veos.Components.SimulationControl.Internal.States
{
  internal class StateManager
  {
    //SimulatorStates
    static ISimulatorState simStateConnected = new SimStateConnected();
    static ISimulatorState simStateConnecting = new SimStateConnecting();
    static ISimulatorState simStateDisconnected = new SimStateDisconnected();
    static ISimulatorState simStateNoProject = new SimStateNoProject();
    static ISimulatorState simStatePausing = new SimStatePausing();
    static ISimulatorState simStateRunning = new SimStateRunning();

    //ProjectStates
    static IProjectState projectStateNoProject = new NoProjectState();
    static IProjectState projectStateProjectLoaded = new ProjectPresentState();
    static IProjectState projectStateProjectLoadedChanged = new ProjectPresentChangedState();

    //Enables the DownloadPossible message to be sent only once
    static bool projectLoadedNoDownloadMessage = false;

    private static StateManager instance;

    private StateManager()
    {
      this.CurrentState = new ControlState();
    }

    internal event StateChangedHandler StateChanged;

    /// <summary>
    /// Gets the instance of the state manager, which manages the state of the simulation.
    /// </summary>
    public static StateManager Instance
    {
      get
      {
        // Created on first access with no locking; after ClearInstance the next access builds a
        // fresh ControlState.
        if (instance == null)
        {
          instance = new StateManager();
        }
        return instance;
      }
    }

    public ControlState CurrentState { get; private set; }

    /// <summary>
    /// Only the instance is dropped; the static state objects and the download-message flag keep
    /// their values.
    /// </summary>
    public static void ClearInstance()
    {
      instance = null;
    }

    #region Reaction methods
    /// <summary>
    /// Sets the project state, then the simulator state, so StateChanged is raised twice. Handlers
    /// first see the new project state alongside the old simulator state.
    /// </summary>
    public void ProjectClosed()
    {
      this.SetState(StateManager.projectStateNoProject);
      this.SetState(StateManager.simStateNoProject);
    }
    public void Downloading()
    {
      this.SetState(StateManager.simStateConnecting);
    }
    public void Downloaded()
    {
      this.SetState(StateManager.simStateConnected);
    }
    public void DownloadCancelled()
    {
      this.SetState(StateManager.simStateDisconnected);
    }
    public void ProjectLoaded()
    {
      this.SetState(StateManager.projectStateProjectLoaded);
      this.SetState(StateManager.simStateDisconnected);
      // Re-arms ProjectLoadedNoDownload so its message can be sent again for the newly loaded
      // project.
      StateManager.projectLoadedNoDownloadMessage = false;
    }

    public void ProjectLoadedChanged()
    {
      SetState(projectStateProjectLoadedChanged);
    }

    /// <summary>
    /// Later calls do nothing until ProjectLoaded clears the flag, so the message is submitted once
    /// per load.
    /// </summary>
    public void ProjectLoadedNoDownload()
    {
      if (StateManager.projectLoadedNoDownloadMessage)
      {
        return;
      }
      this.SetState(StateManager.simStateNoProject);
      OffSimControlComponent.SimulationControlPart.Submit(new DownloadPossibleAfterSaveMessage(), OffSimMessageType.Information);
      StateManager.projectLoadedNoDownloadMessage = true;
    }
    public void SimulationCancelled()
    {
      this.SetState(StateManager.simStateDisconnected);
    }
    public void SimulationFinished()
    {
      this.SetState(StateManager.simStateConnected);
    }
    public void SimulationStarted()
    {
      this.SetState(StateManager.simStateRunning);
    }
    public void SimulationStopped()
    {
      this.SetState(StateManager.simStateConnected);
    }
    public void SimulationPaused()
    {
      this.SetState(StateManager.simStatePausing);
    }
    public void ConnectionLost()
    {
      this.SetState(StateManager.simStateDisconnected);
    }
    #endregion
    /// <summary>
    /// Handlers always receive the same ControlState object, so they see its current contents
    /// rather than a snapshot.
    /// </summary>
    private void FireStateChanged()
    {
      if (this.StateChanged != null)
      {
        this.StateChanged(this.CurrentState);
      }
    }

    #region Communication to the states
    /// <summary>
    /// Each overload changes only its own half of CurrentState and always raises StateChanged, even
    /// when the new state is the same as the old one.
    /// </summary>
    private void SetState(ISimulatorState newState)
    {
      this.CurrentState.SimulatorState = newState;
      this.FireStateChanged();
    }
    private void SetState(IProjectState newState)
    {
      this.CurrentState.ProjectState = newState;
      this.FireStateChanged();
    }
    #endregion
  }
}
