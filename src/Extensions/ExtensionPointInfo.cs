using System;
using System.Text;
using System.Globalization;
using System.Reflection;



namespace TryGdiPlus.Extensions
{
	/// <summary>
	/// This class provides the extension point data
	/// </summary>
	[Serializable]
	public class ExtensionPointInfo
	{
		private string _name;
		private string _description;
		private string _category;
		private Type _delegateType;
		private Type _runtimeType;

		/// <summary>
		/// Default constructor
		/// </summary>
		public ExtensionPointInfo()
		{
		}		


		/// <summary>
		/// Constructor that will initialize the extension point data
		/// </summary>
		/// <param name="delegateType">
		/// Type of delegate corresponding to the extension point
		/// </param>
		/// <param name="name">
		/// Extension point name
		/// </param>
		/// <param name="description">
		/// Description of the extension point
		/// </param>
		/// <param name="category">
		/// Extensionpoint name category
		/// </param>
		public ExtensionPointInfo(Type delegateType, string name, string description, string category)
		{
			// LoadExtensionPoints passes only delegate types found through the attribute.
			// ReturnType and BuildParametersString rely on DelegateType having an Invoke method.
			_delegateType = delegateType;
			_name = name;
			_description = description;
			_category = category;
		}


		/// <summary>
		/// Extension point name
		/// </summary>
		public string Name
		{
			//Get the name of the extension point
			get { return _name; }
			//Set the name of the extension point
			set { _name = value; }
		}        

		

		/// <summary>
		/// Description of the extension point
		/// </summary>
		public string Description
		{
			//Get the description of the extension point
			get { return _description; }
			//Set the description of the extension point
			set { _description = value; }
		}


		/// <summary>
		/// Category of the extension point
		/// </summary>
		public string Category
		{
			//Get the category of the extension point
			get { return _category; }
			//Set the category of the extension point
			set { _category = value; }
		}


		/// <summary>
		/// Type of delegate corresponding to the extension point
		/// </summary>
		public string DelegateTypeName
		{
			//Get the delegate type name
			get { return String.Format(CultureInfo.InvariantCulture, "{0}, {1}", DelegateType.FullName, DelegateType.Assembly.GetName().Name); }
		}


		/// <summary>
		/// Type of delegate corresponding to the extension point
		/// </summary>
		public Type DelegateType
		{
			//Get the delegate type
			get { return _delegateType; }
			//Set the delegate type
			set
			{
				if (value == null)
					throw new ArgumentNullException("value");

				if (!value.IsSubclassOf(typeof(Delegate)))
					throw new ArgumentException("Type " + value.FullName + " is not a delegate");

				_delegateType = value;
			}
		}

		/// <summary>
		/// Runtime represented value of the extension point
		/// </summary>
		public Type RuntimeType
		{
			//Get the runtime type
			get { return _runtimeType; }
			//Set the runtime type
			set { _runtimeType = value; }
		}		


		/// <summary>
		/// return type of a method
		/// </summary>
		public string ReturnType
		{
			get
			{
				// Every delegate type has an Invoke method with the delegate's own signature, so
				// its return type is the extension point's.
				System.Reflection.MethodInfo invokeMethod=DelegateType.GetMethod("Invoke");
				// Type.ToString gives the full name, e.g. System.Int32. Void is mapped to the
				// keyword because C# does not accept System.Void as a return type.
				string retType = invokeMethod.ReturnType.ToString();
				if (retType == "System.Void")
					retType = "void";
				return retType;
			}
		}


		/// <summary>
		/// Build a string containing parameter list
		/// </summary>
		/// <returns>
		/// Parameter list
		/// </returns>
		public string BuildParametersString()
		{
			System.Reflection.MethodInfo invokeMethod = DelegateType.GetMethod("Invoke");
			ParameterInfo[] args = invokeMethod.GetParameters();
			StringBuilder buffer = new StringBuilder();
			foreach (ParameterInfo info in args)
			{
				if (buffer.Length > 0)
					buffer.Append(", ");
				// Each parameter becomes its type's full name followed by its name, e.g. (int x,
				// string s) gives "System.Int32 x, System.String s". No parameters give an empty
				// string.
				buffer.AppendFormat("{0} {1}", info.ParameterType, info.Name);
			}
			return buffer.ToString();
		}

		/// <summary>
		/// Build a string representing method declaration
		/// </summary>
		/// <returns>
		/// Method declaration string
		/// </returns>
		public string BuildMethodDeclaration()
		{
			// Uses the extension point name as the method name, e.g. "public static void
			// Foo_Bar_Draw(System.Int32 x)" followed by CRLF.
			return String.Format(CultureInfo.InvariantCulture, "public static {0} {1}({2})\r\n", ReturnType, Name, BuildParametersString());
		}
	}
}
