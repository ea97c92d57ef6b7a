using torneTec.Veos.Common.Libraries.VeosTypes;
using torneTec.Veos.Common.Libraries.WcfTypes;

namespace torneTec.Veos.Components.SimulationControl.Messages
{
    /// <summary>
    /// This message is sent if a registry key for reading help file is missing
    /// </summary>
    internal class RegistryKeyForHelpFileNotFoundMessage : OffSimRawMessage
    {
        /// <summary>
        /// Error severity with no parameters, so the missing key's name is not part of the message.
        /// </summary>
        public RegistryKeyForHelpFileNotFoundMessage()
                : base(Severity.Error)
        {
            this.ModuleName = "OffSimControl";
            this.MainModuleNumber = 99;
            this.SubModuleNumber = 301;
            this.MessageCode = 156;
            this.DialogFormat = DialogFormat.NoDialog;
        }
    }
}
