/*
 * Builds an Error report, code 143, for a failed save, with one free-text parameter instead of the
 * name and link pair used by the other save failures.
 */
using torneTec.Veos.Common.Libraries.VeosTypes;
using torneTec.Veos.Common.Libraries.WcfTypes;

namespace torneTec.Veos.Components.SimulationControl.Messages
{
    /// <summary>
    /// This message is sent if saving of a file failed
    /// </summary>
    internal class SaveFileFailedMessage : OffSimRawMessage
    {
        public SaveFileFailedMessage(string message)
                : base(Severity.Error)
        {
            this.ModuleName = "OffSimControl";
            this.MainModuleNumber = 99;
            this.SubModuleNumber = 301;
            this.MessageCode = 143;
            this.DialogFormat = DialogFormat.NoDialog;
            // The text is added as given, with no link attached.
            this.AddParameter(message);
        }
    }
}
