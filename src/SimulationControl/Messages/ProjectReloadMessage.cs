/*
 * Builds an Information report, code 146, announcing a project reload, without parameters.
 */
using torneTec.Veos.Common.Libraries.VeosTypes;
using torneTec.Veos.Common.Libraries.WcfTypes;

namespace torneTec.Veos.Components.SimulationControl.Messages
{
    /// <summary>
    /// This message is sent when the project is reloaded
    /// </summary>
    internal class ProjectReloadMessage : OffSimRawMessage
    {
        public ProjectReloadMessage()
                : base(Severity.Information)
        {
            this.ModuleName = "OffSimControl";
            this.MainModuleNumber = 99;
            this.SubModuleNumber = 301;
            // Apart from severity, this code is the only field that tells this message apart from
            // the other parameterless messages of the module.
            this.MessageCode = 146;
            this.DialogFormat = DialogFormat.NoDialog;
        }
    }
}
