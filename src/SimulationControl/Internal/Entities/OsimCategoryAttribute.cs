/*
 * Category attribute whose shown text is the order number, formatted with en-US culture, put
 * before the category text from AttributeManager. For example, order 2 with a category resolving
 * to General shows "2. General".
 */
using System.ComponentModel;
using System.Globalization;



namespace torneTec.Veos.Components.SimulationControl.Internal.Entities
{
  /// <summary>
  /// Overrides <see cref="CategoryAttribute"/>.
  /// </summary>
  internal class OsimCategoryAttribute : CategoryAttribute
  {
    internal OsimCategoryAttribute(string category, int order) : base(category)
    {
      CategoryConstant = category;
      Order = order;
    }

    internal string CategoryConstant { get; set; }

    internal int Order { get; set; }

    protected override string GetLocalizedString(string value)
    {
      var localizedCategory = AttributeManager.Instance.GetCategory(value);

      var resultValue = Order.ToString(CultureInfo.GetCultureInfo("en-US")) + ". " + localizedCategory;
      return resultValue;
    }
  }
}
