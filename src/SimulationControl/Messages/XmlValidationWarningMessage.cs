/*
 * Counterpart of the validation error message, with Warning severity and code 109, holding the
 * same file, link and text parameters.
 */
using torneTec.Veos.Common.Libraries.VeosTypes;
using torneTec.Veos.Common.Libraries.WcfTypes;

namespace torneTec.Veos.Components.SimulationControl.Messages
{
    /// <summary>
    /// This message is sent if a xml validation yields to a warning
    /// </summary>
    internal class XmlValidationWarningMessage : OffSimRawMessage
    {
        public XmlValidationWarningMessage(string filename, string fileLink, string warningMessage)
                : base(Severity.Warning)
        {
            this.ModuleName = "OffSimControl";
            this.MainModuleNumber = 99;
            this.SubModuleNumber = 301;
            this.MessageCode = 109;
            this.DialogFormat = DialogFormat.NoDialog;
            // Same order as the error variant: the file paired with its link first, then the
            // warning text.
            this.AddParameter(filename, fileLink);
            this.AddParameter(warningMessage);
        }
    }
}
