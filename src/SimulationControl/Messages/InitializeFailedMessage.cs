/*
 * Builds a report of an initialization error with Warning severity, code 158, carrying the given
 * error text as its one parameter.
 */
using torneTec.Veos.Common.Libraries.VeosTypes;
using torneTec.Veos.Common.Libraries.WcfTypes;

namespace torneTec.Veos.Components.SimulationControl.Messages
{
    /// <summary>
    /// Class InitializeFailedMessage is sent if an error occures while initialization
    /// </summary>
    internal class InitializeFailedMessage : OffSimRawMessage
    {

        #region Constructors

        /// <summary>
        /// Severity is Warning here, not Error as in the load and save failure messages of this
        /// module.
        /// </summary>
        public InitializeFailedMessage(string errorMessage)
            : base(Severity.Warning)
        {
            this.ModuleName = "OffSimControl";
            this.MainModuleNumber = 99;
            this.SubModuleNumber = 301;
            this.MessageCode = 158;
            this.DialogFormat = DialogFormat.NoDialog;
            this.AddParameter(errorMessage);
        }
        #endregion
    }
}
