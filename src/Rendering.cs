using System.Drawing;
using TryGdiPlus.Extensions;

namespace TryGdiPlus
{
    /// <summary>
    /// The extension point the code of the editor is compiled for: it draws with <paramref name="graphics"/>.
    /// </summary>
    [ExtensionPoint("Rendering")]
    public delegate void Rendering(Graphics graphics);
}
