/*
 * Builds an Information report, code 130, announcing that the simulation is initializing, with no
 * parameters.
 */
using torneTec.Veos.Common.Libraries.VeosTypes;
using torneTec.Veos.Common.Libraries.WcfTypes;

namespace torneTec.Veos.Components.SimulationControl.Messages
{
    /// <summary>
    /// This message is sent when the simulation is initializing
    /// </summary>
    internal class InitializeSimulationMessage : OffSimRawMessage
    {
        /// <summary>
        /// Takes no input; the module name, the numbers 99 and 301 and NoDialog match every other
        /// message in this module, and only the code differs.
        /// </summary>
        public InitializeSimulationMessage()
                : base(Severity.Information)
        {
            this.ModuleName = "OffSimControl";
            this.MainModuleNumber = 99;
            this.SubModuleNumber = 301;
            this.MessageCode = 130;
            this.DialogFormat = DialogFormat.NoDialog;
        }
    }
}
