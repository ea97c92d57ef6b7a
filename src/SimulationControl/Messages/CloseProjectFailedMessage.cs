using torneTec.Veos.Common.Libraries.VeosTypes;
using torneTec.Veos.Common.Libraries.WcfTypes;

namespace torneTec.Veos.Components.SimulationControl.Messages
{
    /// <summary>
    /// This message is sent if the close project method is valid failed
    /// </summary>
    internal class CloseProjectFailedMessage : OffSimRawMessage
    {
        /// <summary>
        /// Reported as an error without a dialog; the project name is its only parameter.
        /// </summary>
        public CloseProjectFailedMessage(string projectName)
                : base(Severity.Error)
        {
            this.ModuleName = "OffSimControl";
            this.MainModuleNumber = 99;
            this.SubModuleNumber = 301;
            this.MessageCode = 139;
            this.DialogFormat = DialogFormat.NoDialog;
            this.AddParameter(projectName);
        }
    }
}
