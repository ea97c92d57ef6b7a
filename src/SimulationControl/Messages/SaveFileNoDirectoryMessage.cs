/*
 * Builds an Error report, code 141, about a directory, carrying the directory name and its link as
 * one pair.
 */
using torneTec.Veos.Common.Libraries.VeosTypes;
using torneTec.Veos.Common.Libraries.WcfTypes;

namespace torneTec.Veos.Components.SimulationControl.Messages
{
    /// <summary>
    /// This message is sent when a non-existing directory was specified for export
    /// </summary>
    internal class SaveFileNoDirectoryMessage : OffSimRawMessage
    {
        /// <summary>
        /// The pair here holds a directory rather than a file, and no check is made here that
        /// either value is non-empty.
        /// </summary>
        public SaveFileNoDirectoryMessage(string directoryName, string directoryLink)
                : base(Severity.Error)
        {
            this.ModuleName = "OffSimControl";
            this.MainModuleNumber = 99;
            this.SubModuleNumber = 301;
            this.MessageCode = 141;
            this.DialogFormat = DialogFormat.NoDialog;
            this.AddParameter(directoryName, directoryLink);
        }
    }
}
