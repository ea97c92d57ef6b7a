using torneTec.Veos.Common.Libraries.VeosTypes;
using torneTec.Veos.Common.Libraries.WcfTypes;

namespace torneTec.Veos.Components.SimulationControl.Messages
{
    /// <summary>
    /// This message is sent when the download of the project started
    /// </summary>
    internal class StartDownloadMessage : OffSimRawMessage
    {
        /// <summary>
        /// First in the download sequence: 121 starts it, 103 reports success and 104 failure.
        /// </summary>
        public StartDownloadMessage()
                : base(Severity.Information)
        {
            this.ModuleName = "OffSimControl";
            this.MainModuleNumber = 99;
            this.SubModuleNumber = 301;
            this.MessageCode = 121;
            this.DialogFormat = DialogFormat.NoDialog;
        }
    }
}
