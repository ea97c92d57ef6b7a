using System.ComponentModel;
using torneTec.Veos.Components.SimulationControl.Properties;



namespace torneTec.Veos.Components.SimulationControl.Internal.Entities
{
  /// <summary>
  /// Overrides <see cref="DescriptionAttribute"/> in order to resolve references to resource files.
  /// </summary>
  internal class OsimDescriptionAttribute : DescriptionAttribute
  {
    /// <summary>
    /// The text is translated once, when the attribute is constructed. DescriptionConstant keeps
    /// the untranslated key.
    /// </summary>
    public OsimDescriptionAttribute(string description)
      : base(AttributeManager.Instance.GetDescription(description))
    {
      this.DescriptionConstant = description;
    }

    public string DescriptionConstant { get; set; }
  }
}
