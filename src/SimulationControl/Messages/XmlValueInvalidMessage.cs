using torneTec.Veos.Common.Libraries.VeosTypes;
using torneTec.Veos.Common.Libraries.WcfTypes;

namespace torneTec.Veos.Components.SimulationControl.Messages
{
    /// <summary>
    /// This message is sent if a xml node or attribute contains an invalid value
    /// </summary>
    internal class XmlValueInvalidMessage : OffSimRawMessage
    {
        /// <summary>
        /// Only the node name is passed, even for an attribute; the offending value itself is not
        /// included.
        /// </summary>
        public XmlValueInvalidMessage(string xmlNodeName)
                : base(Severity.Error)
        {
            this.ModuleName = "OffSimControl";
            this.MainModuleNumber = 99;
            this.SubModuleNumber = 301;
            this.MessageCode = 117;
            this.DialogFormat = DialogFormat.NoDialog;
            this.AddParameter(xmlNodeName);
        }
    }
}
