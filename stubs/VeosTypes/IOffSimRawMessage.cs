// Stand-in for torneTec.Veos.Common.Libraries.VeosTypes (message interface): written from how SimulationControl
// and its host read messages.
using System.Collections.Generic;

namespace torneTec.Veos.Common.Libraries.VeosTypes
{
    /// <summary>A message as a host reads it: where it comes from, how severe it is, and its parameters.</summary>
    public interface IOffSimRawMessage
    {
        /// <summary>Gets the severity of the message.</summary>
        Severity Severity { get; }

        /// <summary>Gets the name of the module that sent the message.</summary>
        string ModuleName { get; }

        /// <summary>Gets the main number of the module that sent the message.</summary>
        int MainModuleNumber { get; }

        /// <summary>Gets the sub number of the module that sent the message.</summary>
        int SubModuleNumber { get; }

        /// <summary>Gets the code of the message within its module.</summary>
        int MessageCode { get; }

        /// <summary>Gets how a host shows the message.</summary>
        DialogFormat DialogFormat { get; }

        /// <summary>Gets the parameters of the message, in the order they were added.</summary>
        IReadOnlyList<OffSimMessageParameter> Parameters { get; }
    }

    /// <summary>One parameter of a message: a text and an optional link (e.g. to a file).</summary>
    public class OffSimMessageParameter
    {
        /// <summary>Initializes a new instance of the <see cref="OffSimMessageParameter"/> class.</summary>
        public OffSimMessageParameter(string text, string link)
        {
            this.Text = text;
            this.Link = link;
        }

        /// <summary>Gets the text of the parameter.</summary>
        public string Text { get; private set; }

        /// <summary>Gets the link of the parameter, or null when it has none.</summary>
        public string Link { get; private set; }
    }
}
