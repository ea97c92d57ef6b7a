using torneTec.Veos.Common.Libraries.VeosTypes;
using torneTec.Veos.Common.Libraries.WcfTypes;

namespace torneTec.Veos.Components.SimulationControl.Messages
{
    /// <summary>
    /// This message is sent when the download is performed with unsaved changes.
    /// </summary>
    internal class DownloadPossibleAfterSaveMessage : OffSimRawMessage
    {
        /// <summary>
        /// Information severity, not error, unlike the dirty-project message with code 135; no
        /// parameters are attached.
        /// </summary>
        public DownloadPossibleAfterSaveMessage()
            : base(Severity.Information)
        {
            this.ModuleName = "OffSimControl";
            this.MainModuleNumber = 99;
            this.SubModuleNumber = 301;
            this.MessageCode = 163;
            this.DialogFormat = DialogFormat.NoDialog;
        }
    }
}
