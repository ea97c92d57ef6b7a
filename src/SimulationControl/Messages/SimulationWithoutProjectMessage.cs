using torneTec.Veos.Common.Libraries.VeosTypes;
using torneTec.Veos.Common.Libraries.WcfTypes;

namespace torneTec.Veos.Components.SimulationControl.Messages
{
    /// <summary>
    /// This message is sent if someone tried to start the simulation without
    /// loading or creating a veos simulator project before via a dVEOS user interface.
    /// </summary>
    internal class SimulationWithoutProjectMessage : OffSimRawMessage
    {
        /// <summary>
        /// Raised as an error and carries no parameters; the missing-OSA case inside an existing
        /// project uses code 160 instead.
        /// </summary>
        public SimulationWithoutProjectMessage()
                : base(Severity.Error)
        {
            this.ModuleName = "OffSimControl";
            this.MainModuleNumber = 99;
            this.SubModuleNumber = 301;
            this.MessageCode = 120;
            this.DialogFormat = DialogFormat.NoDialog;
        }
    }
}
