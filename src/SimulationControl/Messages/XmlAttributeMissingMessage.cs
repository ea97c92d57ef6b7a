using torneTec.Veos.Common.Libraries.VeosTypes;
using torneTec.Veos.Common.Libraries.WcfTypes;

namespace torneTec.Veos.Components.SimulationControl.Messages
{
    /// <summary>
    /// This message si sent if a attribute of the VDD xml stream is missing
    /// </summary>
    internal class XmlAttributeMissingMessage : OffSimRawMessage
    {
        public XmlAttributeMissingMessage(string xmlAttributeName, string xmlNodeName)
                : base(Severity.Error)
        {
            this.ModuleName = "OffSimControl";
            this.MainModuleNumber = 99;
            this.SubModuleNumber = 301;
            this.MessageCode = 115;
            this.DialogFormat = DialogFormat.NoDialog;
            // Same two parameters in the same order as the invalid-attribute message: attribute
            // name first, then the owning node.
            this.AddParameter(xmlAttributeName);
            this.AddParameter(xmlNodeName);
        }
    }
}
