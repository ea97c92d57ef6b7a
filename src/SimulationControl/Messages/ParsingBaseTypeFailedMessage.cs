using torneTec.Veos.Common.Libraries.VeosTypes;
using torneTec.Veos.Common.Libraries.WcfTypes;

namespace torneTec.Veos.Components.SimulationControl.Messages
{
    /// <summary>
    /// This message is sent whenever the parsingof a string to a basetype failed.
    /// </summary>
    internal class ParsingBaseTypeFailedMessage : OffSimRawMessage
    {
        /// <summary>
        /// Only the data type name is passed; the string that failed to parse is not included in
        /// the message.
        /// </summary>
        public ParsingBaseTypeFailedMessage(string dataType)
                : base(Severity.Error)
        {
            this.ModuleName = "OffSimControl";
            this.MainModuleNumber = 99;
            this.SubModuleNumber = 301;
            this.MessageCode = 131;
            this.DialogFormat = DialogFormat.NoDialog;
            this.AddParameter(dataType);
        }
    }
}
