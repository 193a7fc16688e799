/*
 * Hands the editor's current text to the extension manager as the only method, named
 * ScintillaRendering, of the Rendering extension point. It references System.Drawing.dll and
 * imports the System.Drawing and System.Drawing.Drawing2D namespaces.
 */
using ScintillaNet;
using TryGdiPlus.Extensions;

namespace TryGdiPlus
{
    /// <summary>
    /// Hands the text of the editor to the <see cref="ExtensionManager"/> as the body of the "Rendering" extension point.
    /// </summary>
    public class ScintillaExtensionStorageProvider : ExtensionStorageProvider
    {
        private Scintilla _scintilla;

        public ScintillaExtensionStorageProvider(Scintilla scintilla)
        {
            this._scintilla = scintilla;
        }

        public override string Name
        {
            get { return "ScintillaExtensionStorageProvider"; }
        }

        public override MethodInfo[] GetMethodInfoList(string extensionPointName)
        {
            // Any other extension point gets empty arrays from all three methods.
            if (extensionPointName != "Rendering")
                return new MethodInfo[0];
            // The text is read at each call, so each compile sees the editor's latest edits.
            return new MethodInfo[] { new MethodInfo("ScintillaRendering", this._scintilla.Text) };
        }

        public override string[] GetReferencedAssemblies(string extensionPointName)
        {
            return extensionPointName == "Rendering" ? new string[] { "System.Drawing.dll" } : new string[0];
        }

        public override string[] GetUsingSectionLines(string extensionPointName)
        {
            return extensionPointName == "Rendering" ? new string[] { "System.Drawing", "System.Drawing.Drawing2D" } : new string[0];
        }
    }
}
