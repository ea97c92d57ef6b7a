/*
 * Builds an Error report, code 140, for a file that could not be loaded, with the file name and
 * its link passed as one pair.
 */
using torneTec.Veos.Common.Libraries.VeosTypes;
using torneTec.Veos.Common.Libraries.WcfTypes;

namespace torneTec.Veos.Components.SimulationControl.Messages
{
    /// <summary>
    /// This message is sent if the loading of a file failed
    /// </summary>
    internal class LoadFileFailedMessage : OffSimRawMessage
    {
        /// <summary>
        /// Both arguments are passed on unchanged; no check is made here for null or empty values.
        /// </summary>
        public LoadFileFailedMessage(string fileName, string fileLink)
                : base(Severity.Error)
        {
            this.ModuleName = "OffSimControl";
            this.MainModuleNumber = 99;
            this.SubModuleNumber = 301;
            this.MessageCode = 140;
            this.DialogFormat = DialogFormat.NoDialog;
            this.AddParameter(fileName, fileLink);
        }
    }
}
