using torneTec.Veos.Common.Libraries.VeosTypes;
using torneTec.Veos.Common.Libraries.WcfTypes;

namespace torneTec.Veos.Components.SimulationControl.Messages
{
    /// <summary>
    /// This message is send when the kernel has successfully started
    /// </summary>
    internal class KernelStartedMessage : OffSimRawMessage
    {
        /// <summary>
        /// Success message for the kernel start begun by code 125; information severity, no
        /// parameters, no dialog.
        /// </summary>
        public KernelStartedMessage()
                : base(Severity.Information)
        {
            this.ModuleName = "OffSimControl";
            this.MainModuleNumber = 99;
            this.SubModuleNumber = 301;
            this.MessageCode = 133;
            this.DialogFormat = DialogFormat.NoDialog;
        }
    }
}
