using torneTec.Veos.Common.Libraries.VeosTypes;
using torneTec.Veos.Common.Libraries.WcfTypes;

namespace torneTec.Veos.Components.SimulationControl.Messages
{
    /// <summary>
    /// This message is sent if a OSA file could not be loaded
    /// </summary>
    internal class OsXmlOsaReferenceInvalidMessage : OffSimRawMessage
    {
        /// <summary>
        /// Error severity, like the missing-reference message with code 114; this one also passes
        /// the OSA file name and link.
        /// </summary>
        public OsXmlOsaReferenceInvalidMessage(string osaFileName, string osaFileLink)
                : base(Severity.Error)
        {
            this.ModuleName = "OffSimControl";
            this.MainModuleNumber = 99;
            this.SubModuleNumber = 301;
            this.MessageCode = 111;
            this.DialogFormat = DialogFormat.NoDialog;
            this.AddParameter(osaFileName, osaFileLink);
        }
    }
}
