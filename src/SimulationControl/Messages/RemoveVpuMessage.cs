using torneTec.Veos.Common.Libraries.VeosTypes;
using torneTec.Veos.Common.Libraries.WcfTypes;

namespace torneTec.Veos.Components.SimulationControl.Messages
{
    /// <summary>
    /// This message is sent when the user removed a virtual prototype unit from
    /// the virtual prototype assembly
    /// </summary>
    internal class RemoveVpuMessage : OffSimRawMessage
    {
        /// <summary>
        /// Carries the removed VPU's name as its only parameter; severity is information and no
        /// dialog appears.
        /// </summary>
        public RemoveVpuMessage(string vpuName)
                : base(Severity.Information)
        {
            this.ModuleName = "OffSimControl";
            this.MainModuleNumber = 99;
            this.SubModuleNumber = 301;
            this.MessageCode = 164;
            this.DialogFormat = DialogFormat.NoDialog;
            this.AddParameter(vpuName);
        }
    }
}
