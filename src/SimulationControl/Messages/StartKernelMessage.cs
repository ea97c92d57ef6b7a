/*
 * Builds an Information report, code 125, announcing that the kernel is starting, without
 * parameters.
 */
using torneTec.Veos.Common.Libraries.VeosTypes;
using torneTec.Veos.Common.Libraries.WcfTypes;

namespace torneTec.Veos.Components.SimulationControl.Messages
{
    /// <summary>
    /// This message is sent when the kernel it starting
    /// </summary>
    internal class StartKernelMessage : OffSimRawMessage
    {
        /// <summary>
        /// Has no arguments; the module name, the numbers 99 and 301 and NoDialog are set the same
        /// way as in every message of this module.
        /// </summary>
        public StartKernelMessage()
                : base(Severity.Information)
        {
            this.ModuleName = "OffSimControl";
            this.MainModuleNumber = 99;
            this.SubModuleNumber = 301;
            this.MessageCode = 125;
            this.DialogFormat = DialogFormat.NoDialog;
        }
    }
}
