/*
 * Builds an Information report, code 101, for a completed save, carrying the project name and the
 * saved file with its link.
 */
using torneTec.Veos.Common.Libraries.VeosTypes;
using torneTec.Veos.Common.Libraries.WcfTypes;

namespace torneTec.Veos.Components.SimulationControl.Messages
{
    /// <summary>
    /// This message is sent when the saving of a file was successfully finished
    /// </summary>
    internal class SaveFileFinishedMessage : OffSimRawMessage
    {
        public SaveFileFinishedMessage(string projectName, string projectFile, string projectFileLink)
                : base(Severity.Information)
        {
            this.ModuleName = "OffSimControl";
            this.MainModuleNumber = 99;
            this.SubModuleNumber = 301;
            this.MessageCode = 101;
            this.DialogFormat = DialogFormat.NoDialog;
            // Two calls are made: the plain project name first, then the file paired with its
            // link.
            this.AddParameter(projectName);
            this.AddParameter(projectFile, projectFileLink);
        }
    }
}
