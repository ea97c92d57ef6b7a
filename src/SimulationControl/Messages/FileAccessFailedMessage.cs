/*
 * Builds an Error report, code 105, for a failed file access, whose only parameter is the file
 * name paired with its link.
 */
using torneTec.Veos.Common.Libraries.VeosTypes;
using torneTec.Veos.Common.Libraries.WcfTypes;

namespace torneTec.Veos.Components.SimulationControl.Messages
{
    /// <summary>
    /// This message is sent if the access to a file failed
    /// </summary>
    internal class FileAccessFailedMessage : OffSimRawMessage
    {
        public FileAccessFailedMessage(string filename, string fileLink)
                : base(Severity.Error)
        {
            this.ModuleName = "OffSimControl";
            this.MainModuleNumber = 99;
            this.SubModuleNumber = 301;
            this.MessageCode = 105;
            this.DialogFormat = DialogFormat.NoDialog;
            // The name and its link are passed together in one call, unlike the single-value calls
            // used for plain text parameters.
            this.AddParameter(filename, fileLink);
        }
    }
}
