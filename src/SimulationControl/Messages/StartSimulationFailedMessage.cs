using torneTec.Veos.Common.Libraries.VeosTypes;
using torneTec.Veos.Common.Libraries.WcfTypes;

namespace torneTec.Veos.Components.SimulationControl.Messages
{
    /// <summary>
    /// This message is sent when the kernel could not be started
    /// </summary>
    internal class StartSimulationFailedMessage : OffSimRawMessage
    {
        /// <summary>
        /// Error severity with no parameters, so no exception text is attached, unlike the kernel
        /// give-up message.
        /// </summary>
        public StartSimulationFailedMessage()
                : base(Severity.Error)
        {
            this.ModuleName = "OffSimControl";
            this.MainModuleNumber = 99;
            this.SubModuleNumber = 301;
            this.MessageCode = 144;
            this.DialogFormat = DialogFormat.NoDialog;
        }
    }
}
