// Stand-in for torneTec.Veos.Common.Libraries.WcfTypes.OffSimRawMessage: the message class SimulationControl's
// messages derive from.
using System.Collections.Generic;
using System.Linq;
using torneTec.Veos.Common.Libraries.VeosTypes;

namespace torneTec.Veos.Common.Libraries.WcfTypes
{
    /// <summary>
    /// Base of a message: a derived class sets its module, numbers, code and dialog format, and adds its parameters.
    /// </summary>
    public abstract class OffSimRawMessage : IOffSimRawMessage
    {
        private readonly List<OffSimMessageParameter> parameters = new List<OffSimMessageParameter>();

        /// <summary>Initializes a new instance of the <see cref="OffSimRawMessage"/> class, with its severity.</summary>
        protected OffSimRawMessage(Severity severity)
        {
            this.Severity = severity;
        }

        /// <summary>Gets the severity of the message.</summary>
        public Severity Severity { get; private set; }

        /// <summary>Gets or sets the name of the module that sends the message.</summary>
        public string ModuleName { get; protected set; }

        /// <summary>Gets or sets the main number of the module that sends the message.</summary>
        public int MainModuleNumber { get; protected set; }

        /// <summary>Gets or sets the sub number of the module that sends the message.</summary>
        public int SubModuleNumber { get; protected set; }

        /// <summary>Gets or sets the code of the message within its module.</summary>
        public int MessageCode { get; protected set; }

        /// <summary>Gets or sets how a host shows the message.</summary>
        public DialogFormat DialogFormat { get; protected set; }

        /// <summary>Gets the parameters of the message, in the order they were added.</summary>
        public IReadOnlyList<OffSimMessageParameter> Parameters
        {
            get { return this.parameters; }
        }

        /// <summary>Returns the message as one line: severity, module, numbers, code and parameter texts.</summary>
        public override string ToString()
        {
            return string.Format("{0} {1} {2}/{3}/{4}: {5}", this.Severity, this.ModuleName, this.MainModuleNumber,
                this.SubModuleNumber, this.MessageCode, string.Join(", ", this.parameters.Select(p => p.Text)));
        }

        /// <summary>Adds a parameter without a link.</summary>
        protected void AddParameter(string text)
        {
            this.AddParameter(text, null);
        }

        /// <summary>Adds a parameter with a link (e.g. to a file).</summary>
        protected void AddParameter(string text, string link)
        {
            this.parameters.Add(new OffSimMessageParameter(text, link));
        }
    }
}
