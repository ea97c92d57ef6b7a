/*
 * Builds an Error report, code 110, for an XML validation error, carrying the file with its link
 * and then the validator's text.
 */
using torneTec.Veos.Common.Libraries.VeosTypes;
using torneTec.Veos.Common.Libraries.WcfTypes;

namespace torneTec.Veos.Components.SimulationControl.Messages
{
    /// <summary>
    /// This message is sent if a xml validation yields to an error
    /// </summary>
    internal class XmlValidationErrorMessage : OffSimRawMessage
    {
        public XmlValidationErrorMessage(string filename, string fileLink, string xmlErrorMessage)
                : base(Severity.Error)
        {
            this.ModuleName = "OffSimControl";
            this.MainModuleNumber = 99;
            this.SubModuleNumber = 301;
            this.MessageCode = 110;
            this.DialogFormat = DialogFormat.NoDialog;
            // The file and link are added as one pair first, and the error text second.
            this.AddParameter(filename, fileLink);
            this.AddParameter(xmlErrorMessage);
        }
    }
}
