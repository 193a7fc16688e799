namespace TryGdiPlus.Extensions
{
	using System;
	using System.Configuration.Provider;
	using System.Globalization;

	/// <summary>
	/// Represents set of <see cref="ExtensionStorageProvider"/> instances.
	/// </summary>
    public class ExtensionStorageProviderCollection : ProviderCollection
    {
		/// <summary>
		/// Initializes a new instance of the <see cref="ExtensionStorageProviderCollection"/> class.
		/// </summary>
        public ExtensionStorageProviderCollection()
        {
        }

		/// <summary>
		/// Adds the specified provider.
		/// </summary>
		/// <param name="provider">The provider.</param>
        public override void Add(ProviderBase provider)
        {
            if (provider == null)
            {
                throw new ArgumentNullException("provider");
            }

            // Only ExtensionStorageProvider instances are admitted, which is what lets the indexer
            // below cast without a check.
            ExtensionStorageProvider esp = provider as ExtensionStorageProvider;
            if (esp == null)
            {
                throw new ArgumentException(
                    string.Format(
                        CultureInfo.InvariantCulture,
                        "Provider must implement the interface '{0}'",
                        typeof(ExtensionStorageProvider).Name), 
                        "provider");
            }

            base.Add(esp);
        }

		/// <summary>
		/// Adds the array of providers.
		/// </summary>
		/// <param name="providerArray">The provider array.</param>
        public void AddArray(ExtensionStorageProvider[] providerArray)
        {
            if (providerArray == null)
            {
                throw new ArgumentNullException("providerArray");
            }

            foreach (ExtensionStorageProvider esp in providerArray)
            {
                // Each item is checked just before it is added, so on a duplicate name the earlier
                // items of the array stay in the collection. A null element fails here on
                // esp.Name.
                if (this[esp.Name] != null)
                {
                    throw new ArgumentException("ExtensionStorageProvider already exists.");
                }
                Add(esp);
            }
        }

		/// <summary>
		/// Gets the <see cref="ExtensionStorageProvider"/> with the specified name.
		/// </summary>
        public new ExtensionStorageProvider this[string name]
        {
            get
            {
                // This returns null when no provider has that name, and AddArray relies on that.
                return (ExtensionStorageProvider)base[name];
            }
        }
    }
}
