using torneTec.Veos.Common.Libraries.VeosTypes;
using torneTec.Veos.Common.Libraries.WcfTypes;

namespace torneTec.Veos.Components.SimulationControl.Messages
{
    /// <summary>
    /// This message is sent when the start of kernel is invalid given up
    /// </summary>
    internal class KernelInvalidGiveUpMessage : OffSimRawMessage
    {
        /// <summary>
        /// Error counterpart of the retry message (code 132); the exception text is its only
        /// parameter.
        /// </summary>
        public KernelInvalidGiveUpMessage(string exceptionText)
                : base(Severity.Error)
        {
            this.ModuleName = "OffSimControl";
            this.MainModuleNumber = 99;
            this.SubModuleNumber = 301;
            this.MessageCode = 134;
            this.DialogFormat = DialogFormat.NoDialog;
            this.AddParameter(exceptionText);
        }
    }
}
