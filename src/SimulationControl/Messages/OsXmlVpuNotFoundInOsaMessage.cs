using torneTec.Veos.Common.Libraries.VeosTypes;
using torneTec.Veos.Common.Libraries.WcfTypes;

namespace torneTec.Veos.Components.SimulationControl.Messages
{
    /// <summary>
    /// This message is sent if a VPU is missing while loading an OSA file.
    /// </summary>
    internal class OsXmlVpuNotFoundInOsaMessage : OffSimRawMessage
    {
        /// <summary>
        /// Passes the VPU id, whereas the additional-VPU message (code 113) passes a VPU name;
        /// severity here is warning.
        /// </summary>
        public OsXmlVpuNotFoundInOsaMessage(string vpuId)
                : base(Severity.Warning)
        {
            this.ModuleName = "OffSimControl";
            this.MainModuleNumber = 99;
            this.SubModuleNumber = 301;
            this.MessageCode = 112;
            this.DialogFormat = DialogFormat.NoDialog;
            this.AddParameter(vpuId);
        }
    }
}
