using torneTec.Veos.Common.Libraries.VeosTypes;
using torneTec.Veos.Common.Libraries.WcfTypes;

namespace torneTec.Veos.Components.SimulationControl.Messages
{
    /// <summary>
    /// This message is sent if no OSA file is referenced by the OS.xml
    /// </summary>
    internal class OsXmlOsaReferenceNotFoundMessage : OffSimRawMessage
    {
        /// <summary>
        /// No parameters, as no referenced file exists to name; compare code 111, which carries the
        /// OSA file.
        /// </summary>
        public OsXmlOsaReferenceNotFoundMessage()
                : base(Severity.Error)
        {
            this.ModuleName = "OffSimControl";
            this.MainModuleNumber = 99;
            this.SubModuleNumber = 301;
            this.MessageCode = 114;
            this.DialogFormat = DialogFormat.NoDialog;
        }
    }
}
