/*
 * Builds a fixed Information report, code 161 in the OffSimControl module, that carries no
 * parameters and is set up entirely in its constructor.
 */
using torneTec.Veos.Common.Libraries.VeosTypes;
using torneTec.Veos.Common.Libraries.WcfTypes;

namespace torneTec.Veos.Components.SimulationControl.Messages
{
    /// <summary>
    /// Class ContinuingSimulationMessage is sent if Connection lost in Simulation State
    /// </summary>
    internal class ContinuingSimulationMessage : OffSimRawMessage
    {

        #region Constructors

        /// <summary>
        /// Takes no arguments, so every instance gets the same values for the fields set here.
        /// </summary>
        public ContinuingSimulationMessage()
            : base(Severity.Information)
        {
            this.ModuleName = "OffSimControl";
            this.MainModuleNumber = 99;
            this.SubModuleNumber = 301;
            this.MessageCode = 161;
            this.DialogFormat = DialogFormat.NoDialog;
        }
        #endregion
    }
}
