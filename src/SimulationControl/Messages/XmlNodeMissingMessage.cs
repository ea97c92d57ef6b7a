using torneTec.Veos.Common.Libraries.VeosTypes;
using torneTec.Veos.Common.Libraries.WcfTypes;

namespace torneTec.Veos.Components.SimulationControl.Messages
{
    /// <summary>
    /// This message is sent if a node of the VDD xml stream is missing
    /// </summary>
    internal class XmlNodeMissingMessage : OffSimRawMessage
    {
        public XmlNodeMissingMessage(string xmlNodeName, string fileName, string fileLink)
                : base(Severity.Error)
        {
            this.ModuleName = "OffSimControl";
            this.MainModuleNumber = 99;
            this.SubModuleNumber = 301;
            this.MessageCode = 106;
            this.DialogFormat = DialogFormat.NoDialog;
            // The node name goes first as its own parameter; the file name and link follow as a
            // pair in one call.
            this.AddParameter(xmlNodeName);
            this.AddParameter(fileName, fileLink);
        }
    }
}
