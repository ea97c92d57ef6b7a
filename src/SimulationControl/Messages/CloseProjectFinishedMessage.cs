using torneTec.Veos.Common.Libraries.VeosTypes;
using torneTec.Veos.Common.Libraries.WcfTypes;

namespace torneTec.Veos.Components.SimulationControl.Messages
{
    /// <summary>
    /// This message is send when the Closing of a simulator project file was successfully finished
    /// </summary>
    internal class CloseProjectFinishedMessage : OffSimRawMessage
    {
        public CloseProjectFinishedMessage(string projectName)
                : base(Severity.Information)
        {
            this.ModuleName = "OffSimControl";
            this.MainModuleNumber = 99;
            this.SubModuleNumber = 301;
            // Code 138 pairs with 139 of the close-failed message; both share module 99 and
            // sub-module 301 and take the project name.
            this.MessageCode = 138;
            this.DialogFormat = DialogFormat.NoDialog;
            this.AddParameter(projectName);
        }
    }
}
