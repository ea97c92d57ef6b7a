/*
 * Display-name attribute whose text AttributeManager resolves at construction, falling back to the
 * given constant, which DisplayNameConstant also keeps.
 */
using System.ComponentModel;



namespace torneTec.Veos.Components.SimulationControl.Internal.Entities
{
  internal class OsimDisplayNameAttribute : DisplayNameAttribute
  {
    public OsimDisplayNameAttribute(string displayNameConstant)
      : base(AttributeManager.Instance.GetDisplayName(displayNameConstant))
    {
      this.DisplayNameConstant = displayNameConstant;
    }

    public string DisplayNameConstant { get; set; }
  }
}
