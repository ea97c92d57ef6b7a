using torneTec.Veos.Common.Libraries.VeosTypes;
using torneTec.Veos.Common.Libraries.WcfTypes;

namespace torneTec.Veos.Components.SimulationControl.Messages
{
    /// <summary>
    /// This message is sent if a attribute of the VDD xml stream is invalid
    /// </summary>
    internal class XmlAttributeInvalidMessage : OffSimRawMessage
    {
        public XmlAttributeInvalidMessage(string xmlAttributeName, string xmlNodeName)
                : base(Severity.Error)
        {
            this.ModuleName = "OffSimControl";
            this.MainModuleNumber = 99;
            this.SubModuleNumber = 301;
            this.MessageCode = 116;
            this.DialogFormat = DialogFormat.NoDialog;
            // Attribute first, then node; keep this order, since the missing-attribute message
            // adds the same two in the same order.
            this.AddParameter(xmlAttributeName);
            this.AddParameter(xmlNodeName);
        }
    }
}
