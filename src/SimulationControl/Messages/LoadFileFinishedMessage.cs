using torneTec.Veos.Common.Libraries.VeosTypes;
using torneTec.Veos.Common.Libraries.WcfTypes;

namespace torneTec.Veos.Components.SimulationControl.Messages
{
    /// <summary>
    /// This message is sent when the loading of a file was successfully finished
    /// </summary>
    internal class LoadFileFinishedMessage : OffSimRawMessage
    {
        /// <summary>
        /// Information counterpart of code 140; name and link are added together in one
        /// AddParameter call, name first.
        /// </summary>
        public LoadFileFinishedMessage(string filename, string filelink)
                : base(Severity.Information)
        {
            this.ModuleName = "OffSimControl";
            this.MainModuleNumber = 99;
            this.SubModuleNumber = 301;
            this.MessageCode = 118;
            this.DialogFormat = DialogFormat.NoDialog;
            this.AddParameter(filename, filelink);
        }
    }
}
