/*
 * Event data that carries the tab button just selected, stored once at construction.
 */
using System;

namespace TryGdiPlus.TabStrip
{
    public class SelectedTabChangedEventArgs : EventArgs
    {
        public readonly TabStripButton SelectedTab;

        public SelectedTabChangedEventArgs(TabStripButton tab)
        {
            SelectedTab = tab;
        }
    }
}
