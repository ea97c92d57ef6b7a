using torneTec.Veos.Common.Libraries.VeosTypes;
using torneTec.Veos.Common.Libraries.WcfTypes;

namespace torneTec.Veos.Components.SimulationControl.Messages
{
    /// <summary>
    /// This message is sent if someone tried to simulate a project that does not
    /// contain a vpa archive 
    /// </summary>
    internal class SimulationWithoutOsaFileMessage : OffSimRawMessage
    {
        /// <summary>
        /// Error with no parameters; code 160 is separate from 120, which reports a simulation
        /// started without any project.
        /// </summary>
        public SimulationWithoutOsaFileMessage()
                : base(Severity.Error)
        {
            this.ModuleName = "OffSimControl";
            this.MainModuleNumber = 99;
            this.SubModuleNumber = 301;
            this.MessageCode = 160;
            this.DialogFormat = DialogFormat.NoDialog;
        }
    }
}
