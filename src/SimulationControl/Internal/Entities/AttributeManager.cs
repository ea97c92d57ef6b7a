using torneTec.Veos.Components.SimulationControl.Properties;



namespace torneTec.Veos.Components.SimulationControl.Internal.Entities
{
  /// <summary>
  /// Manages <see cref="System.Attribute"/> text messages
  /// </summary>
  internal class AttributeManager
  {
		/// <summary>
		/// Created on first access to Instance and then shared by every attribute; the class keeps
		/// no state of its own.
		/// </summary>
		private static AttributeManager instance;

	  /// <summary>
	  /// Gets the instance.
	  /// </summary>
	  /// <value>The instance of the <see cref="AttributeManager"/>.</value>
	  public static AttributeManager Instance
	  {
		  get
		  {
			  if (instance == null)
			  {
				  instance = new AttributeManager();
			  }
			  return instance;
		  }
	  }

	  /// <summary>
	  /// Gets the category.
	  /// </summary>
	  /// <param name="category">The category id.</param>
	  /// <returns>The category <see cref="System.String"/>.</returns>
	  public string GetCategory(string category)
    {
      // A key with no entry yields null here, so the key itself is returned. A null key throws
      // ArgumentNullException from GetString.
      string localizedCategory = EntityResources.ResourceManager.GetString(category);

      // Empty resource text counts as missing. For example, a key "Geometry" with no entry comes
      // back as "Geometry".
      if (string.IsNullOrEmpty(localizedCategory))
      {
        //Unknown resource. Use plain value.
        localizedCategory = category;
      }

      return localizedCategory;
    }

	  /// <summary>
	  /// Gets the description.
	  /// </summary>
	  /// <param name="description">The description id.</param>
	  /// <returns>The property description <see cref="System.String"/>.</returns>
	  public string GetDescription(string description)
    {
      // Looks up the key in EntityDescriptions, with the same fallback to the key as GetCategory.
      var localizedDescription = EntityDescriptions.ResourceManager.GetString(description);

      if (string.IsNullOrEmpty(localizedDescription))
      {
        //Unknown resource. Use plain value.
        localizedDescription = description;
      }

      return localizedDescription;
    }

	  /// <summary>
	  /// Gets the display name of a property or a propertydescriptor.
	  /// </summary>
	  /// <param name="displayName">The display property id.</param>
	  /// <returns>The property display name <see cref="System.String"/>.</returns>
	  public string GetDisplayName(string displayName)
    {
      // Looks up the key in EntityPropertyNames, with the same fallback to the key as GetCategory.
      string localizedDisplayName = EntityPropertyNames.ResourceManager.GetString(displayName);

      if (string.IsNullOrEmpty(localizedDisplayName))
      {
        //Unknown resource. Use plain value.
        localizedDisplayName = displayName;
      }

      return localizedDisplayName;
    }
  }
}
