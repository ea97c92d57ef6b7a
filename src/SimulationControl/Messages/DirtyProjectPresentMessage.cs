using torneTec.Veos.Common.Libraries.VeosTypes;
using torneTec.Veos.Common.Libraries.WcfTypes;

namespace torneTec.Veos.Components.SimulationControl.Messages
{
    /// <summary>
    /// This message is sent if a project with unsaved changes is present
    /// </summary>
    internal class DirtyProjectPresentMessage : OffSimRawMessage
    {
        /// <summary>
        /// Error severity with no parameters; code 135 keeps it apart from the other sub-module 301
        /// messages.
        /// </summary>
        public DirtyProjectPresentMessage()
                : base(Severity.Error)
        {
            this.ModuleName = "OffSimControl";
            this.MainModuleNumber = 99;
            this.SubModuleNumber = 301;
            this.MessageCode = 135;
            this.DialogFormat = DialogFormat.NoDialog;
        }
    }
}
