using torneTec.Veos.Common.Libraries.VeosTypes;
using torneTec.Veos.Common.Libraries.WcfTypes;

namespace torneTec.Veos.Components.SimulationControl.Messages
{
    /// <summary>
    /// This message is sent if an additional VPU is found while loading an OSA file.
    /// </summary>
    internal class OsXmlAdditionalVpuFoundInOsaMessage : OffSimRawMessage
    {
        /// <summary>
        /// Only informational: an extra VPU is reported here, while a missing one (code 112) is
        /// raised as a warning.
        /// </summary>
        public OsXmlAdditionalVpuFoundInOsaMessage(string vpuName)
                : base(Severity.Information)
        {
            this.ModuleName = "OffSimControl";
            this.MainModuleNumber = 99;
            this.SubModuleNumber = 301;
            this.MessageCode = 113;
            this.DialogFormat = DialogFormat.NoDialog;
            this.AddParameter(vpuName);
        }
    }
}
