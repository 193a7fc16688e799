using System;


namespace TryGdiPlus.Extensions
{

	/// <summary>
	/// This attribute can be used with delegates to mark it as a extension point delegate.
	/// Extension points are delegates that can be overriden.
	/// </summary>
	[AttributeUsage(AttributeTargets.Delegate, AllowMultiple = false, Inherited = false)]
	public sealed class ExtensionPointAttribute : Attribute
	{
		/// <summary>
		/// Constructor that uses default values
		/// </summary>
		public ExtensionPointAttribute() : this(String.Empty, String.Empty, String.Empty)
		{
		}		
		

		/// <summary>
		/// Constructor that assignes a name to the extension point
		/// </summary>
		public ExtensionPointAttribute(string name) : this(name, String.Empty, String.Empty)
		{
		}		
		

		/// <summary>
		/// Constructor that assignes a name and description to the extension point
		/// </summary>
		public ExtensionPointAttribute(string name, string description) : this(name, description, String.Empty)
		{
		}

		/// <summary>
		/// These initializers are overwritten by the four-argument constructor, which every other
		/// constructor chains to.
		/// </summary>
		private string _name = String.Empty;
		private string _description = string.Empty;
		private string _category = String.Empty;



		/// <summary>
		/// Constructor that assignes a name, description and category to the extension point
		/// </summary>
		public ExtensionPointAttribute(string name, string description, string category)
		{
			// Null is rejected but empty is allowed. ExtensionManager replaces an empty name with
			// the delegate's full name, dots turned into underscores.
			if (name == null)
				throw new ArgumentNullException("name");

			if (description == null)
				throw new ArgumentNullException("description");

			if (category == null)
				throw new ArgumentNullException("category");

			_name = name;
			_description = description;
			_category = category;
		}		


		/// <summary>
		/// Extensionpoint name
		/// </summary>
		public string Name
		{
			//get the name of extension point
			get { return _name; }
		}		
		

		/// <summary>
		/// Description of the extension point
		/// </summary>
		public string Description
		{
			//Get the description of the extension point
			get { return _description; }
		}

		/// <summary>
		/// Category of the extension point 
		/// </summary>
		public string Category
		{
			//Get the category of the extension point 
			get { return _category; }
		}

		/// <summary>
		/// Internal so that only the default naming in ExtensionManager can change a name; other
		/// assemblies see it read-only.
		/// </summary>
		internal void UpdateName(string value)
		{
			_name = value;
		}
	}
}
