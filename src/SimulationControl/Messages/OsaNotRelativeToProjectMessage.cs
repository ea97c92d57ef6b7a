using torneTec.Veos.Common.Libraries.VeosTypes;
using torneTec.Veos.Common.Libraries.WcfTypes;

namespace torneTec.Veos.Components.SimulationControl.Messages
{
    /// <summary>
    /// This message is sent if a OSA file is not relative to the project's
    /// root path.
    /// </summary>
    internal class OsaNotRelativeToProjectMessage : OffSimRawMessage
    {
        /// <summary>
        /// A warning, not an error; the OSA file name and link are passed together, matching the
        /// invalid-reference message's parameters.
        /// </summary>
        public OsaNotRelativeToProjectMessage(string osaFileName, string osaFileLink)
                : base(Severity.Warning)
        {
            this.ModuleName = "OffSimControl";
            this.MainModuleNumber = 99;
            this.SubModuleNumber = 301;
            this.MessageCode = 119;
            this.DialogFormat = DialogFormat.NoDialog;
            this.AddParameter(osaFileName, osaFileLink);
        }
    }
}
