namespace TryGdiPlus.Extensions
{
	using System.Configuration.Provider;

	/// <summary>
	/// Base class for the providers that hand extension methods to the <see cref="ExtensionManager"/>.
	/// </summary>
	public abstract class ExtensionStorageProvider : ProviderBase
	{
		/// <summary>
		/// Gets the methods stored for an extension point.
		/// </summary>
		/// <param name="extensionPointName">The extension point name.</param>
		public abstract MethodInfo[] GetMethodInfoList(string extensionPointName);

		/// <summary>
		/// Gets the assemblies the methods of an extension point reference.
		/// </summary>
		/// <param name="extensionPointName">The extension point name.</param>
		public abstract string[] GetReferencedAssemblies(string extensionPointName);

		/// <summary>
		/// Gets the namespaces the methods of an extension point use.
		/// </summary>
		/// <param name="extensionPointName">The extension point name.</param>
		public abstract string[] GetUsingSectionLines(string extensionPointName);
	}
}
