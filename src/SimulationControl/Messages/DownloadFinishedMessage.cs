using torneTec.Veos.Common.Libraries.VeosTypes;
using torneTec.Veos.Common.Libraries.WcfTypes;

namespace torneTec.Veos.Components.SimulationControl.Messages
{
    /// <summary>
    /// This message is sent when the download of the project was successfully finished
    /// </summary>
    internal class DownloadFinishedMessage : OffSimRawMessage
    {
        public DownloadFinishedMessage()
                : base(Severity.Information)
        {
            this.ModuleName = "OffSimControl";
            this.MainModuleNumber = 99;
            this.SubModuleNumber = 301;
            // Success counterpart of the download-failed message (code 104); information severity,
            // no parameters, no dialog.
            this.MessageCode = 103;
            this.DialogFormat = DialogFormat.NoDialog;
        }
    }
}
