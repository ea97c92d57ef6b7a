using torneTec.Veos.Common.Libraries.VeosTypes;
using torneTec.Veos.Common.Libraries.WcfTypes;

namespace torneTec.Veos.Components.SimulationControl.Messages
{
    /// <summary>
    /// This message is sent if the download is attempted with outdated components
    /// </summary>
    internal class OsaNotUpToDateMessage : OffSimRawMessage
    {
        /// <summary>
        /// Error severity without parameters, so the message does not list which components are
        /// outdated.
        /// </summary>
        public OsaNotUpToDateMessage()
                : base(Severity.Error)
        {
            this.ModuleName = "OffSimControl";
            this.MainModuleNumber = 99;
            this.SubModuleNumber = 301;
            this.MessageCode = 145;
            this.DialogFormat = DialogFormat.NoDialog;
        }
    }
}
