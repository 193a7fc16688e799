/*
 * Defines a button type that inherits all ToolStripButton behavior unchanged, adding no members of
 * its own.
 */
using System.Windows.Forms;

namespace TryGdiPlus.TabStrip
{
    public class TabStripButton : ToolStripButton
    {
    }
}
