using torneTec.Veos.Common.Libraries.VeosTypes;
using torneTec.Veos.Common.Libraries.WcfTypes;

namespace torneTec.Veos.Components.SimulationControl.Messages
{
    /// <summary>
    /// This message is sent when the start of kernel is invalid retried
    /// </summary>
    internal class KernelInvalidRetryMessage : OffSimRawMessage
    {
        /// <summary>
        /// Information only and without parameters; the give-up message with code 134 carries the
        /// exception text instead.
        /// </summary>
        public KernelInvalidRetryMessage()
                : base(Severity.Information)
        {
            this.ModuleName = "OffSimControl";
            this.MainModuleNumber = 99;
            this.SubModuleNumber = 301;
            this.MessageCode = 132;
            this.DialogFormat = DialogFormat.NoDialog;
        }
    }
}
