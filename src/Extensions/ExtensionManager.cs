using System;
using System.Collections;
using System.Collections.Generic;
using System.CodeDom.Compiler;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Reflection;
using System.Globalization;
using System.Text;
using Microsoft.CSharp;


namespace TryGdiPlus.Extensions
{
	/// <summary>
	/// This class will manage everything required by extensibility framework
	/// This class will manage all the extension points and their extensions.
	/// </summary>
	[SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling", Justification = "Need high coupling in this class")]
	public static class ExtensionManager
	{
		/// <summary>
		/// Default constructor
		/// </summary>
		[SuppressMessage("Microsoft.Performance", "CA1810:InitializeReferenceTypeStaticFieldsInline", Justification="Do we need to worry about the extension being type safe before initialisation ?")]
		static ExtensionManager()
		{
			// All collections are created before the Initialize calls below, because
			// InitializeExtensionsDictionary adds to _extensions and would fail on a null
			// dictionary.
			_language = CodeProviderLanguage.CSharp;
			_usingSectionLines = new List<string>();
			_referencedAssemblies = new List<string>();
			_providers = null;
			_extensions = new Dictionary<string, ExtensionPointInfo>();

			//Initialize UsingSection
			InitializeUsingSection();

			//Initialize ReferencedAssemblies
			InitializeReferencedAssemblies();
			 
			//Initialize ExtensionStorageProviders 
			InitializeProviders();

			//Build the extension points dictionary 
			InitializeExtensionsDictionary();
		}		



		/// <summary>
		/// Initialize UsingSection initializes this field with some adequate values
		/// </summary>
		private static void InitializeUsingSection()
		{
			// These namespaces open every generated extension point class, ahead of the lines each
			// provider adds. Empty entries are skipped when the source is built.
			_usingSectionLines.Add("System");
			_usingSectionLines.Add("System.Xml");
			_usingSectionLines.Add("System.Text");
			_usingSectionLines.Add("System.Data");
			_usingSectionLines.Add("System.Collections");
			_usingSectionLines.Add("System.Collections.Generic");
		}
		
		/// <summary>
		/// Initialize Referenced Assemblies initializes this field with some adequate values
		/// </summary>
		private static void InitializeReferencedAssemblies()
		{
			// Passed to the compiler for every generated extension point. Provider names are
			// appended after these, and exact duplicates are dropped in CompileAssembly.
			_referencedAssemblies.Add("System.dll");
			_referencedAssemblies.Add("System.Data.dll");
			_referencedAssemblies.Add("System.Xml.dll");			
			_referencedAssemblies.Add("mscorlib.dll");
		}
		
		
		/// <summary>
		/// Initialize Providers list
		/// </summary>
		private static void InitializeProviders()
		{
			// Starts empty. While no provider is added, GetMethodInfos returns no methods and
			// GetRuntimeType returns null.
			_providers=new ExtensionStorageProviderCollection();
		}
		
		/// <summary>
		/// Initialize the Extensions Dictionary with Extension Points Found in the AppDomain.
		/// </summary>
		private static void InitializeExtensionsDictionary()
		{
			//Load extensions from all the assemblies in the AppDomain
			foreach (Assembly asmb in AppDomain.CurrentDomain.GetAssemblies())
				LoadExtensionPoints(asmb);

			//Hook the AssemblyLoad event to load any extension later
			AppDomain.CurrentDomain.AssemblyLoad += new AssemblyLoadEventHandler(OnAssemblyLoad);
		}


		/// <summary>
		/// Load extension point in the loaded assembly.
		/// </summary>
		/// <param name="sender">Event sender</param>
		/// <param name="args">AssemblyLoad event arguments</param>
		private static void OnAssemblyLoad(object sender, AssemblyLoadEventArgs args)
		{
			// Runs for each assembly loaded after start-up, so extension points in later
			// assemblies are registered without an explicit LoadExtensionPoints call.
			LoadExtensionPoints(args.LoadedAssembly);
		}


		/// <summary>
		/// List of assemblies referenced by this manager
		/// </summary>
		public static IList<string> ReferencedAssemblies
		{
			//Get this information
			get { return _referencedAssemblies; }
		}


		/// <summary>
		/// Referenced namespaces in code files
		/// </summary>
		public static IList<string> UsingSectionLines
		{
			//Get this information
			get { return _usingSectionLines; }
		}        
		
		
		/// <summary>
		/// Extension storage providers
		/// </summary>
		public static ExtensionStorageProviderCollection Providers
		{
			//Get all the extension storage providers
			get { return _providers; }
		}


		/// <summary>
		/// Set or Get the language used for building extension
		/// </summary>
		public static CodeProviderLanguage Language
		{
			// Changing the language does not touch types already compiled. They stay cached until
			// reset, for example with ResetAllRuntimeTypes.
			set { _language = value;}
			get{  return _language;}
		}


		/// <summary>
		/// Return a delegate from extension manager that can be used to call a extension.
		/// </summary>
		/// <param name="delegateType">
		/// Delegate type
		/// </param>
		/// <param name="name">
		/// Extension name
		/// </param>       
		/// <returns>
		/// A delegate instance pointing to the code specified by the extension storage provider
		/// </returns>
		public static Delegate GetMethod(Type delegateType, string name)
		{
			if (delegateType == null)
				throw new ArgumentNullException("delegateType");

			if (name == null)
				throw new ArgumentNullException("name");

			if (!delegateType.IsSubclassOf(typeof(Delegate)))
				throw new ArgumentException("Type " + delegateType.FullName + " is not a delegate");

			// This also fills in the default name for an unnamed attribute, so the lookup below
			// uses the name the type was registered under.
			ExtensionPointAttribute extPointAttr = GetExtensionPointAttribute(delegateType);

			if (extPointAttr == null)
				throw new ArgumentException("Type " + delegateType.FullName + " is not an extension point");

			Delegate del = null;
			
			string extPointName = extPointAttr.Name;
			
			//Get the runtime type representing the extension point
			Type runtimeType = GetRuntimeType(extPointName);
			
			// A null runtime type means no provider supplied a method for this point, and the
			// result is then null rather than an exception.
			if (runtimeType != null)
			{
				System.Reflection.MethodInfo[] methodInfos = runtimeType.GetMethods();
				foreach (System.Reflection.MethodInfo mi in methodInfos)
				{
					// Every public method of the generated class is scanned, including those
					// inherited from object. When several match the name, the last one wins.
					// CreateDelegate throws if the signature does not fit the delegate type.
					if (mi.Name == name)
						del = Delegate.CreateDelegate(delegateType, mi);
				}
			}
			return del;
		}        

		/// <summary>
		/// Return delegates from extension manager that can be used to call a extensions.
		/// </summary>
		/// <param name="extensionPointName">
		/// Extension point name
		/// </param>
		/// <returns>
		/// An array of delegates instance pointing to the code specified by the extension
		/// </returns>		
		public static Delegate[] GetMethods(string extensionPointName)
		{
			if (extensionPointName == null)
				throw new ArgumentNullException("extensionName");
						
			ExtensionPointInfo info = GetExtensionPoint(extensionPointName);
			// Throws ArgumentException for an unregistered name, so info is non-null once this
			// returns.
			Type runtimeType = GetRuntimeType(extensionPointName);
			List<Delegate> delegates = new List<Delegate>();
			if (runtimeType != null)
			{
				System.Reflection.MethodInfo[] methodInfos = runtimeType.GetMethods();
				foreach (System.Reflection.MethodInfo mi in methodInfos)
				{
					// Public methods inherited from object, and any generated method with a
					// mismatched signature, make CreateDelegate throw. They are traced and skipped
					// so one bad method does not hide the others.
					try
					{
						delegates.Add(Delegate.CreateDelegate(info.DelegateType, mi));
					}
					catch (Exception e)
					{
						Trace.WriteLine(e);
					}
				}
			}
			// An empty array, never null, when no provider supplies methods.
			return delegates.ToArray();
		}

		/// <summary>
		/// Return delegate from extension manager that can be used to call a extensions.
		/// </summary>
		/// <param name="delegateType">
		/// Delegate type
		/// </param>		
		/// <returns>
		/// An array of delegates instance pointing to the code specified by the extension
		/// </returns>
		public static Delegate[] GetMethods(Type delegateType)
		{
			if (delegateType == null)
				throw new ArgumentNullException("delegateType");

			if (!delegateType.IsSubclassOf(typeof(Delegate)))
				throw new ArgumentException("Type " + delegateType.FullName + " is not a delegate");

			ExtensionPointAttribute extPointAttr = GetExtensionPointAttribute(delegateType);

			if (extPointAttr == null)
				throw new ArgumentException("Type " + delegateType.FullName + " is not a extension point");

			List<Delegate> delegates = new List<Delegate>();
           
			string extPointName = extPointAttr.Name;
			
			//Get the runtime type representing the extension point
			Type runtimeType = GetRuntimeType(extPointName);
			if (runtimeType != null)
			{
				System.Reflection.MethodInfo[] methodInfos = runtimeType.GetMethods();
				foreach (System.Reflection.MethodInfo mi in methodInfos)
				{
					// Same rule as the name-based overload: methods that cannot bind to the
					// delegate are traced and skipped.
					try
					{
						delegates.Add(Delegate.CreateDelegate(delegateType, mi));
					}
					catch (Exception e)
					{
						Trace.WriteLine(e);
					}				
				}
			}

			return delegates.ToArray();
		}


		/// <summary>
		/// Return extension point attribute if Delegate has it or null if it doesn't
		/// </summary>
		/// <param name="delegateType">
		/// Delegate type
		/// </param>
		/// <returns>
		/// Extensionpoint attribute
		/// </returns> 
		public static ExtensionPointAttribute GetExtensionPointAttribute(Type delegateType)
		{
			if (delegateType == null)
				throw new ArgumentNullException("delegateType");

			ExtensionPointAttribute retAttr = null;
			// Non-delegate types yield null instead of an exception, which lets
			// LoadExtensionPoints pass every type of an assembly through here.
			if (delegateType.IsSubclassOf(typeof(Delegate)))
			{
				object[] attrs = delegateType.GetCustomAttributes(typeof(ExtensionPointAttribute), false);
				if (attrs.Length > 0)
				{
					// AllowMultiple is false, so there is at most one attribute.
					retAttr = (ExtensionPointAttribute)attrs[0];
					// An unnamed point takes its delegate's full name with dots replaced, e.g.
					// Foo.Bar.Draw becomes Foo_Bar_Draw. The default is derived the same way on
					// every call, so all lookups for the type agree on the name.
					if (String.IsNullOrEmpty(retAttr.Name))
						retAttr.UpdateName(delegateType.FullName.Replace('.', '_'));
				}
			}
			return retAttr;
		}


		/// <summary>
		/// Load extensions from an assembly specifid by its name
		/// </summary>
		/// <param name="assemblyStr">
		/// Assembly name
		/// </param>
		public static void LoadExtensionPoints(string assemblyStr)
		{
			if (assemblyStr == null)
				throw new ArgumentNullException("assemblyStr");

			// Assembly.Load raises AssemblyLoad for a newly loaded assembly, so OnAssemblyLoad
			// scans it too. The ContainsKey check in the overload keeps the second scan from
			// adding it twice.
			LoadExtensionPoints(Assembly.Load(assemblyStr));

		}		

		/// <summary>
		/// Load extensions from an assembly
		/// </summary>
		/// <param name="assembly">
		/// Assembly object
		/// </param>
		[SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods", Justification = "Validated Already")]
		public static void LoadExtensionPoints(Assembly assembly)
		{			
			if (assembly == null)
				throw new ArgumentNullException("assembly");

			// A prefix test: any assembly whose simple name starts with System or Microsoft is
			// skipped, whoever built it.
			string assemblyName = assembly.GetName().Name;
						
			//Now ignore system and microsoft assemblies
			if (assemblyName.StartsWith("System") || assemblyName.StartsWith("Microsoft") || assemblyName == "mscorlib")
				return;
			ExtensionPointAttribute attr;
			ExtensionPointInfo info;
			
			//Try to find all the extension points in the assembly, among the types that can be loaded
			Type[] types;
			// GetTypes fails as a whole when any type cannot be loaded. The exception's Types
			// array still holds the loadable ones, with null in place of the rest, hence the null
			// check below.
			try
			{
				types = assembly.GetTypes();
			}
			catch (ReflectionTypeLoadException e)
			{
				types = e.Types;
			}
			foreach (Type t in types)
			{
				if (t == null)
					continue;
				attr = GetExtensionPointAttribute(t);

				//An extension point registered already, at start or by the AssemblyLoad event, is not added again
				if (attr != null && !_extensions.ContainsKey(attr.Name))
				{
					// RuntimeType starts null, so the class is compiled on the first
					// GetRuntimeType call, not here. When two delegates share a name, the first
					// one scanned keeps it.
					info = new ExtensionPointInfo(t, attr.Name, attr.Description, attr.Category);
					AddExtensionPoint(info);
				}

			}
		}

		/// <summary>
		/// Return all the registered extension points
		/// </summary>
		/// <returns>
		/// All extension points
		/// </returns>
		public static ExtensionPointInfo[] GetExtensionPoints()
		{
			//Get all the extensions points
			List<ExtensionPointInfo> infoArray = new List<ExtensionPointInfo>(_extensions.Values);

			// A snapshot: later registrations do not change the returned array.
			return infoArray.ToArray();
		}

		/// <summary>
		/// Return extension point info for a given delegate type representing an extension point
		/// </summary>
		/// <param name="extensionPointType">
		/// Extension point delegate type
		/// </param>
		/// <returns>
		/// Extension point
		/// </returns>
		public static ExtensionPointInfo GetExtensionPoint(Type extensionPointType)
		{
			if (extensionPointType == null)
				throw new ArgumentNullException("extensionPointType");

			if (!extensionPointType.IsSubclassOf(typeof(Delegate)))
				throw new ArgumentException("Type " + extensionPointType.FullName + " is not a delegate");

			ExtensionPointAttribute extPointAttr = GetExtensionPointAttribute(extensionPointType);

			if (extPointAttr == null)
				throw new ArgumentException("Type " + extensionPointType.FullName + " is not a extension point");

			return GetExtensionPoint(extPointAttr.Name);
		}
		
		
		/// <summary>
		/// Return extension point info for a given extension point name.
		/// </summary>
		/// <param name="extensionPointName">
		/// Extension point name
		/// </param>
		/// <returns>
		/// Extension point info corresponding to the name
		/// </returns>
		public static ExtensionPointInfo GetExtensionPoint(string extensionPointName)
		{
			// Unlike the other name-based methods, an unregistered name yields null here instead
			// of an exception. A null name makes the dictionary throw ArgumentNullException.
			if(_extensions.ContainsKey(extensionPointName))
				return _extensions[extensionPointName];
			return null;
		}

		/// <summary>
		/// Return extension method infos for a given extension point
		/// </summary>
		/// <param name="extensionPointType">
		/// Extension point delegate type
		/// </param>
		/// <returns>
		/// Extension method info contained in the extension point
		/// </returns>
		public static MethodInfo[] GetMethodInfos(Type extensionPointType)
		{
			if (extensionPointType == null)
				throw new ArgumentNullException("extensionPointType");

			if (!extensionPointType.IsSubclassOf(typeof(Delegate)))
				throw new ArgumentException("Type " + extensionPointType.FullName + " is not a delegate");

			ExtensionPointAttribute extPointAttr = GetExtensionPointAttribute(extensionPointType);

			if (extPointAttr == null)
				throw new ArgumentException("Type " + extensionPointType.FullName + " is not a extension point");

			return GetMethodInfos(extPointAttr.Name);
		}
		
		
		/// <summary>
		/// Return extension method infos for a given extension point
		/// </summary>
		/// <param name="extensionPointName">
		/// Extension point name
		/// </param>
		/// <returns>
		/// Extension method info contained in the extension point		
		/// </returns>
		public static MethodInfo[] GetMethodInfos(string extensionPointName)
		{
			// With no providers there is nothing to compile, and GetRuntimeType then returns null.
			if (Providers.Count == 0)
				return new MethodInfo[0];

			List<MethodInfo> info = new List<MethodInfo>();
			// Methods are concatenated in provider order without removing duplicates. Two
			// providers offering the same name put two identical members in one class, and
			// compilation fails.
			foreach (ExtensionStorageProvider prov in Providers)
				info.AddRange(prov.GetMethodInfoList(extensionPointName));

			return info.ToArray();			
		}

		/// <summary>
		/// Rebuild the runtime type representing the Extension Point specified by a  Delegate Type.
		/// Extension Providers are queried for all the information, and if something went wrong, cached all caches can be lost
		/// </summary>
		///<param name = "extensionPointType" >
		/// Delegate Type representing an extension point
		/// </param>
		public static void TryRebuildRuntimeType(Type extensionPointType)
		{
			if (extensionPointType == null)
				throw new ArgumentNullException("extensionPointType");

			if (!extensionPointType.IsSubclassOf(typeof(Delegate)))
				throw new ArgumentException("Type " + extensionPointType.FullName + " is not a delegate");

			ExtensionPointAttribute extPointAttr = GetExtensionPointAttribute(extensionPointType);

			if (extPointAttr == null)
				throw new ArgumentException("Type " + extensionPointType.FullName + " is not a extension point");

			TryRebuildRuntimeType(extPointAttr.Name);
		}

		/// <summary>
		/// Rebuild the runtime type representing the Extension Point specified by extension point name
		/// Extension Providers are queried for all the information, and if something went wrong, cached all caches can be lost
		/// </summary>
		/// <param name = "extensionPointName" >
		/// Extension Point Name
		/// </param>
		[SuppressMessage("Microsoft.Reliability", "CA2000:DisposeObjectsBeforeLosingScope", Justification = "We don't need to dispose the runtimetype")]
		public static void TryRebuildRuntimeType(string extensionPointName)
		{
			if (extensionPointName == null)
				throw new ArgumentNullException("extensionPointName");

			if (!_extensions.ContainsKey(extensionPointName))
				throw new ArgumentException("Extension " + extensionPointName + " is not registered");

			ExtensionPointInfo info = _extensions[extensionPointName];

			Type oldType;
 // ReSharper disable RedundantAssignment
			lock (info)
			{
// ReSharper restore RedundantAssignment
				//First keep a copy of the type
				oldType = info.RuntimeType;
				// The lock is taken here and again inside ResetRuntimeType and GetRuntimeType.
				// Monitor locks are re-entrant on the same thread, so this does not deadlock, and
				// other threads cannot compile between the reset and the rebuild. A rebuild that
				// finds no methods is not a failure; the type is simply left null.
				try
				{
					//Now reset the type
					ResetRuntimeType(extensionPointName);

					//Now try to rebuild the type
					GetRuntimeType(extensionPointName);
				}
				catch
				{
					//Restore the type
					info.RuntimeType = oldType;
					// The previously compiled type is restored, and the caller still receives the
					// provider or compiler exception.
					throw;
				}

			}
		}
		
		
		/// <summary>
		/// Reset all the runtime represented by all the extension points
		/// </summary>
		public static void ResetAllRuntimeTypes()
		{
			// Names stay registered. Each point compiles again on its next GetRuntimeType call.
			foreach (string epName in _extensions.Keys)
			{
				ResetRuntimeType(epName);
			}
		}		
		
		/// <summary>
		/// Reset a runtime type represented by the extension point of a given extension point type
		/// </summary>
		/// <param name="extensionPointType">
		/// Type representing an extension
		/// </param>
		public static void ResetRuntimeType(Type extensionPointType)
		{
			if (extensionPointType == null)
				throw new ArgumentNullException("extensionPointType");

			if (!extensionPointType.IsSubclassOf(typeof(Delegate)))
				throw new ArgumentException("Type " + extensionPointType.FullName + " is not a delegate");

			ExtensionPointAttribute extPointAttr = GetExtensionPointAttribute(extensionPointType);

			if (extPointAttr == null)
				throw new ArgumentException("Type " + extensionPointType.FullName + " is not a extension point");

			ResetRuntimeType(extPointAttr.Name);
		}
		
		
		/// <summary>
		/// Reset a runtime type represented by a given extension point Name
		/// </summary>
		/// <param name="extensionPointName">
		/// Extension name
		/// </param>
		public static void ResetRuntimeType(string extensionPointName)
		{
			if (extensionPointName == null)
				throw new ArgumentNullException("extensionPointName");

			if (!_extensions.ContainsKey(extensionPointName))
				throw new ArgumentException("Extension " + extensionPointName + " is not registered");

			ExtensionPointInfo info = _extensions[extensionPointName];            

			// The unlocked test avoids the lock when nothing is cached. It is repeated under the
			// lock because another thread may change the type in between.
			if (info.RuntimeType != null)
			{
				//must lock this class, we dont want to change it while another thread is doing stuff
				// ReSharper disable RedundantAssignment
				lock (info)
				// ReSharper restore RedundantAssignment
				{
					if (info.RuntimeType != null)
                    {
						// ReSharper disable RedundantAssignment
						info.RuntimeType = null;
						// ReSharper restore RedundantAssignment
                    }
				}
			}
		}

		/// <summary>
		/// Return the runtime type representing the extension point specified by a given delegate type.
		/// </summary>
		/// <param name="extensionPointType">
		/// Type representing the extension point
		/// </param>
		/// <returns>
		/// The runtime type representing an extension point
		/// </returns>
		public static Type GetRuntimeType(Type extensionPointType)
		{
			if (extensionPointType == null)
				throw new ArgumentNullException("extensionPointType");

			if (!extensionPointType.IsSubclassOf(typeof(Delegate)))
				throw new ArgumentException("Type " + extensionPointType.FullName + " is not a delegate");

			ExtensionPointAttribute extPointAttr = GetExtensionPointAttribute(extensionPointType);

			if (extPointAttr == null)
				throw new ArgumentException("Type " + extensionPointType.FullName + " is not a extension point");


			return GetRuntimeType(extPointAttr.Name);

		}
		
		/// <summary>
		/// Return the runtime type representing the extension point specified by a given extension point  name.
		/// </summary>
		/// <param name="extensionPointName">
		/// Extension point name
		/// </param>
		/// <returns>
		/// The runtime type representing an extension point
		/// </returns>		
		[SuppressMessage("Microsoft.Performance", "CA1800:DoNotCastUnnecessarily", Justification = "The direct cast is faster this way")]
		public static Type GetRuntimeType(string extensionPointName)
		{
			if (extensionPointName == null)
				throw new ArgumentNullException("extensionPointName");

			//Get the extension point information
			if (!_extensions.ContainsKey(extensionPointName))
				throw new ArgumentException("Extension " + extensionPointName + " is not registered");
			
			// Double-checked: the unlocked test keeps the cached path lock-free, and the locked
			// test stops two threads from compiling the same point twice.
			ExtensionPointInfo extPointInfo = _extensions[extensionPointName];
			
			//Build the extension point source only if we haven't already created it earlier
			if (extPointInfo.RuntimeType == null)
			{
				//Reduce the concurrency issue by locking the object
				lock (extPointInfo)
				{
					//double check again inside the lock
					if (extPointInfo.RuntimeType == null)
					{
						// Defaults come first and provider entries follow. Duplicate assembly
						// names are dropped at compile time, but using lines are emitted as
						// collected.
						List<string> assemblies = new List<string>();
						List<string> usingSectionLines = new List<string>();
							
							
						//Use all default assemblies
						assemblies.AddRange(ReferencedAssemblies);
							
						//Use all default using sections
						usingSectionLines.AddRange(UsingSectionLines);
																	
						//Collect from all the extension providers all the information that they could provide
						foreach (ExtensionStorageProvider prov in Providers)
						{
							assemblies.AddRange(prov.GetReferencedAssemblies(extensionPointName));
							usingSectionLines.AddRange(prov.GetUsingSectionLines(extensionPointName));
						}												

						//So far so good, let's start building the extension point source file string
						string namespaceName, className, extPointClassRef, source;
						// A fresh GUID in "N" format (32 hex digits, no hyphens) makes each
						// build's namespace unique, so a rebuild never clashes with a type
						// compiled earlier in the process. For example, the name becomes
						// TryGdiPlus.Extensions.Foo_Bar_Draw_ followed by 32 hex digits. The point
						// name must therefore be usable inside a C# identifier.
						namespaceName = String.Format(CultureInfo.InvariantCulture, "TryGdiPlus.Extensions.{0}_{1:N}", extPointInfo.Name, Guid.NewGuid());                        

						className = "ExtensionPoint";
						extPointClassRef = namespaceName + "." + className;


						//Gather all the information 
						MethodInfo[] methodInfos = GetMethodInfos(extensionPointName);

						// Returning here leaves RuntimeType null and releases the lock, so the
						// next call queries the providers again.
						if (methodInfos.Length == 0)
							return null;

						//Create source
						//Build the source based on the current language setting
						source = Language == CodeProviderLanguage.CSharp ?
							CreateExtensionPointCSharpClass(extPointInfo, usingSectionLines.ToArray(), namespaceName, className, methodInfos) :
							CreateExtensionPointCSharpClass(extPointInfo, usingSectionLines.ToArray(), namespaceName, className, methodInfos);

						CompilerResults result = CompileAssembly(assemblies.ToArray(), source);

						// On errors RuntimeType stays unset, and the generated source travels with
						// the exception for diagnosis.
						if (result.Errors.HasErrors)
							throw new CompilerErrorException(source, result);

						//set the extension point's runtime type
						extPointInfo.RuntimeType = result.CompiledAssembly.GetType(extPointClassRef); 
					}
				}
			}
			// Null when no provider offers a method for this point.
			return extPointInfo.RuntimeType;
		}

		/// <summary>
		/// Build vb.net source for an extension point containing all it's extension in the form of methods
		/// </summary>
		/// <param name="exPointInfo">
		/// Extension point info
		/// </param>
		/// <param name="usingSection">
		/// using section
		/// </param>
		/// <param name="namespaceName">
		/// Extension point wrapper class namespace
		/// </param>
		/// <param name="className">
		/// Extension point wrapper class name
		/// </param>
		/// <param name="methodInfos">
		/// Methods information
		/// </param>
		/// <returns>
		/// Source for extension point class and its extensions
		/// </returns>
		private static string CreateExtensionPointVBClass(ExtensionPointInfo exPointInfo, string[] usingSection, string namespaceName, string className, MethodInfo[] methodInfos)
		{
			StringBuilder buffer = new StringBuilder(1024);
			
			//Build the using section
			foreach (string line in usingSection)
			{
				if (!string.IsNullOrEmpty(line))
					buffer.AppendFormat("Imports {0};\r\n", line);
			}

			buffer.AppendLine();

			//Namespace for delegates
			buffer.AppendFormat("Namespace {0}\r\n", namespaceName);

			//Type name
			
			buffer.AppendFormat("    Public Class {0}\r\n", className);
			
			//method header
			string retType,parameters;
			
			//Build methods
			foreach (MethodInfo methodInfo in methodInfos)
			{
				retType = exPointInfo.ReturnType;

				parameters = exPointInfo.BuildParametersString();

				buffer.AppendFormat("'/// BeginMethod:{0}\r\n", methodInfo.Name);
				buffer.AppendFormat("        Sub  Public {1}({2}) As {0}\r\n", retType, methodInfo.Name, parameters);
				buffer.AppendLine("        {");
				buffer.Append(methodInfo.Body);
				buffer.AppendLine();
				buffer.AppendLine("       End Sub");				
				buffer.AppendFormat("'/// EndMethod:{0}\r\n", methodInfo.Name);
				buffer.AppendLine();
			}

			//class end
			buffer.AppendLine("    End Class");

			//namespace end
			buffer.AppendLine("End Namespace");

			return buffer.ToString();
		}
		
		
		/// <summary>
		/// Build CS source for an extension point containing all it's extension in the form of methods
		/// </summary>
		/// <param name="exPointInfo">
		/// Extension point info
		/// </param>
		/// <param name="usingSection">
		/// using section
		/// </param>
		/// <param name="namespaceName">
		/// Extension point wrapper class namespace
		/// </param>
		/// <param name="className">
		/// Extension point wrapper class name
		/// </param>
		/// <param name="methodInfos">
		/// Methods information
		/// </param>
		/// <returns>
		/// Source for extension point class and its extensions
		/// </returns>
		///<remarks>
		///Currently supports only one extension point.
		///</remarks>
		private static string CreateExtensionPointCSharpClass(ExtensionPointInfo exPointInfo, string[] usingSection, string namespaceName, string className, MethodInfo[] methodInfos)
		{
			// Every method gets the same signature, taken from the extension point delegate; only
			// the name and the body differ. Each body is pasted verbatim between the braces, so it
			// must be C# statements valid for that signature.
			StringBuilder buffer = new StringBuilder(1024);
			
			//Build the using section
			foreach (string line in usingSection)
			{
				if (!string.IsNullOrEmpty(line))
					buffer.AppendFormat("using {0};\r\n", line);
			}

			buffer.AppendLine();

			//Namespace for delegates
			buffer.AppendFormat("namespace {0}\r\n", namespaceName);
			buffer.AppendLine("{");

			//Type name	
			buffer.AppendFormat("    public static class {0}\r\n", className);
			
			//class begin
			buffer.AppendLine("    {");

			//method header
			string retType,parameters;
			
			//Build methods
			foreach (MethodInfo methodInfo in methodInfos)
			{
				retType = exPointInfo.ReturnType;

				// For a delegate bool Check(int x), a method named Run is emitted as public static
				// System.Boolean Run(System.Int32 x).
				parameters = exPointInfo.BuildParametersString();

				// Emitted as comments, so the markers name each method in the generated text
				// without affecting compilation.
				buffer.AppendFormat("/// BeginMethod:{0}\r\n", methodInfo.Name);
				buffer.AppendFormat("        public static {0} {1}({2})\r\n", retType, methodInfo.Name, parameters);
				buffer.AppendLine("        {");
				buffer.Append(methodInfo.Body);
				buffer.AppendLine();
				buffer.AppendLine("        }");				
				buffer.AppendFormat("/// EndMethod:{0}\r\n", methodInfo.Name);
				buffer.AppendLine();
			}

			//class end
			buffer.AppendLine("    }");

			//namespace end
			buffer.AppendLine("}");

			return buffer.ToString();
		}
	
		/// <summary>
		/// Compile Assemblies and throw exception if any error occured
		/// </summary>
		/// <param name="referencedAssemblies">
		/// Assemblies referenced while building executatble
		/// </param>
		/// <param name="source">
		/// Source code
		/// </param>
		/// <returns>Result of compiler</returns>
		[SuppressMessage("Microsoft.Performance", "CA1806:DoNotIgnoreMethodResults", Justification = "It's the caller's wish to ignore or not the results")]
		private static CompilerResults CompileAssembly(string[] referencedAssemblies, string source)
		{
			if (source == null)
				throw new ArgumentNullException("source");

			CodeDomProvider provider = Language == CodeProviderLanguage.CSharp ? new CSharpCodeProvider() : new CSharpCodeProvider();

			// GenerateInMemory loads the result straight into the AppDomain with no output file.
			// Such assemblies are not unloaded, so every build adds one more for the life of the
			// process.
			CompilerParameters compilerParams = new CompilerParameters
			{
			  GenerateExecutable = false,
			  GenerateInMemory = true
			};

			if (referencedAssemblies != null)
			{
				foreach (string refAssembly in referencedAssemblies)
				{
					if (!string.IsNullOrEmpty(refAssembly))
					{
						// Duplicates such as System.dll from both the defaults and a provider are
						// added once. The comparison is on the exact string.
						if (!compilerParams.ReferencedAssemblies.Contains(refAssembly))
							compilerParams.ReferencedAssemblies.Add(refAssembly);
					}
				}
			}

			return provider.CompileAssemblyFromSource(compilerParams, new[] { source});
		}


		/// <summary>
		/// Add extension point to _extensions dictionary
		/// </summary>
		/// <param name="info">
		/// Extension point info
		/// </param>
		public static void AddExtensionPoint(ExtensionPointInfo info)
		{
			// Dictionary.Add throws ArgumentException for a name already registered, which is why
			// LoadExtensionPoints checks ContainsKey first.
			_extensions.Add(info.Name, info);
		}

		/// <summary>
		/// Remove extension point from _extensions dictionary
		/// </summary>
		/// <param name="info">
		/// Extension point info
		/// </param>
		public static void RemoveExtensionPoint(ExtensionPointInfo info)
		{
			// Removing an unknown name does nothing. A cached runtime type goes with the entry.
			_extensions.Remove(info.Name);
		}

		/// <summary>
		/// Remove extension point with a given name from _extensions dictionary
		/// </summary>
		/// <param name="name">
		/// Extension point name
		/// </param>
		public static void RemoveExtensionPoint(string name)
		{
			_extensions.Remove(name);
		}
		

		/// <summary>
		/// Language 
		/// </summary>
		static CodeProviderLanguage _language;

		/// <summary>
		/// List of namespaces for the using section
		/// </summary>
		static IList<string> _usingSectionLines;

		/// <summary>
		/// The list of referenced assemblies
		/// </summary>
		static IList<string> _referencedAssemblies;

		/// <summary>
		/// List of extension storage providers
		/// </summary>
		static ExtensionStorageProviderCollection _providers;


		/// <summary>
		/// Dictionary of extensions
		/// </summary>
		static Dictionary<String, ExtensionPointInfo> _extensions;
	}
}
