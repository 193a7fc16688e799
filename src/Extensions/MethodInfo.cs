using System;



namespace TryGdiPlus.Extensions
{
	/// <summary>
	/// This class stores information about extension method
	/// </summary>
	[Serializable]
	public class MethodInfo
	{
		/// <summary>
		///  Default constructor
		/// </summary>
		public MethodInfo()
		{
		}


		/// <summary>
		/// Constructor that assignes values to properties
		/// </summary>
		/// <param name="name">
		/// Method name
		/// </param>
		/// <param name="body">
		/// Method body
		/// </param>
		public MethodInfo(string name, string body)
		{
			// Name becomes the generated method's name and Body its statements. Name must
			// therefore be a C# identifier, unique within its extension point.
			_name = name;
			_body = body;
		}

		/// <summary>
		/// Name of the extension with which the method is associated
		/// </summary>
		public string ExtensionName
		{
			// Code generation reads only Name and Body. This value plays no part in the compiled
			// class.
			get { return _extensionName; }
			set { _extensionName = value; }
		}


		/// <summary>
		/// Name of the mehtod
		/// </summary>
		public string Name
		{
			get { return _name; }
			set { _name = value; }
		}


		/// <summary>
		/// Method body
		/// </summary>
		public string Body
		{
			get { return _body; }
			set { _body = value; }
		}

		/// <summary>
		/// Extension name private dta member
		/// </summary>
		string _extensionName;


		/// <summary>
		/// Method name private data member
		/// </summary>
		string _name;


		/// <summary>
		/// Method body private data member
		/// </summary>
		string _body;
	}
}
