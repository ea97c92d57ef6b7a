using torneTec.Veos.Common.Libraries.VeosTypes;
using torneTec.Veos.Common.Libraries.WcfTypes;

namespace torneTec.Veos.Components.SimulationControl.Messages
{
    /// <summary>
    /// This message is send when a new veos simulator project was created
    /// </summary>
    internal class CreateNewMessage : OffSimRawMessage
    {
        /// <summary>
        /// The project name is the only parameter; severity is information and no dialog is shown
        /// for this message.
        /// </summary>
        public CreateNewMessage(string projectName)
                : base(Severity.Information)
        {
            this.ModuleName = "OffSimControl";
            this.MainModuleNumber = 99;
            this.SubModuleNumber = 301;
            this.MessageCode = 159;
            this.DialogFormat = DialogFormat.NoDialog;
            this.AddParameter(projectName);
        }
    }
}
