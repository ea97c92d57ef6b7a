/*
 * Wraps an XML error text in an Error report, code 107, with that text as its only parameter.
 */
using torneTec.Veos.Common.Libraries.VeosTypes;
using torneTec.Veos.Common.Libraries.WcfTypes;

namespace torneTec.Veos.Components.SimulationControl.Messages
{
    /// <summary>
    /// This message is sent if a xml stream is invalid
    /// </summary>
    internal class XmlStreamInvalidMessage : OffSimRawMessage
    {
        public XmlStreamInvalidMessage(string xmlErrorMessage)
                : base(Severity.Error)
        {
            this.ModuleName = "OffSimControl";
            this.MainModuleNumber = 99;
            this.SubModuleNumber = 301;
            this.MessageCode = 107;
            this.DialogFormat = DialogFormat.NoDialog;
            // The constructor does not check the text before adding it.
            this.AddParameter(xmlErrorMessage);
        }
    }
}
