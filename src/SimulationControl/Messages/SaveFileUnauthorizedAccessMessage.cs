/*
 * Builds the Error report with code 142 used when a save is refused, naming the file together with
 * its link.
 */
using torneTec.Veos.Common.Libraries.VeosTypes;
using torneTec.Veos.Common.Libraries.WcfTypes;

namespace torneTec.Veos.Components.SimulationControl.Messages
{
    /// <summary>
    /// This message is sent if the saving of a file failed
    /// </summary>
    internal class SaveFileUnauthorizedAccessMessage : OffSimRawMessage
    {
        /// <summary>
        /// Shares its layout with the load-failure and directory messages; only the code and what
        /// the name refers to differ.
        /// </summary>
        public SaveFileUnauthorizedAccessMessage(string fileName, string fileLink)
                : base(Severity.Error)
        {
            this.ModuleName = "OffSimControl";
            this.MainModuleNumber = 99;
            this.SubModuleNumber = 301;
            this.MessageCode = 142;
            this.DialogFormat = DialogFormat.NoDialog;
            this.AddParameter(fileName, fileLink);
        }
    }
}
