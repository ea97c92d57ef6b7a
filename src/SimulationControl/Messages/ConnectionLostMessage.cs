using torneTec.Veos.Common.Libraries.VeosTypes;
using torneTec.Veos.Common.Libraries.WcfTypes;

namespace torneTec.Veos.Components.SimulationControl.Messages
{
    /// <summary>
    /// Class ConnectionLostMessage is sent if Connection Lost occures at Client site
    /// </summary>
    internal class ConnectionLostMessage : OffSimRawMessage
    {

        #region Constructors

        /// <summary>
        /// Takes no parameters; raised as an error with code 162, directly after 161 used by the
        /// continuing-simulation message.
        /// </summary>
        public ConnectionLostMessage()
            : base(Severity.Error)
        {
            this.ModuleName = "OffSimControl";
            this.MainModuleNumber = 99;
            this.SubModuleNumber = 301;
            this.MessageCode = 162;
            this.DialogFormat = DialogFormat.NoDialog;
        }
        #endregion
    }
}
