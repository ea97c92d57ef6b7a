using torneTec.Veos.Common.Libraries.VeosTypes;
using torneTec.Veos.Common.Libraries.WcfTypes;

namespace torneTec.Veos.Components.SimulationControl.Messages
{
    /// <summary>
    /// This message is sent when the download of the project failed
    /// </summary>
    internal class DownloadFailedMessage : OffSimRawMessage
    {
        public DownloadFailedMessage()
                : base(Severity.Error)
        {
            this.ModuleName = "OffSimControl";
            this.MainModuleNumber = 99;
            this.SubModuleNumber = 301;
            // Code 104 follows 103 of the download-finished message; neither carries a parameter,
            // so no failure detail is attached.
            this.MessageCode = 104;
            this.DialogFormat = DialogFormat.NoDialog;
        }
    }
}
