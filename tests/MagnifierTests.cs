/*
 * Drives the magnifier through the main form's menu and through the magnifier's own menu items,
 * reached by reflection. It checks that the zoom, Settings.Default.MagnifierZoom and the check
 * marks stay in step, and that locking toggles CapturePositionFromCursor. It also checks that
 * CursorUtil.Create gives a cursor for a readable cursor file and null for a missing one.
 */
using System;
using System.Drawing;
using System.IO;
using System.Text;
using System.Windows.Forms;
using NUnit.Framework;
using TryGdiPlus.Properties;

namespace TryGdiPlus.Tests
{
    [TestFixture]
    public class MagnifierTests : MainFormFixture
    {
        private MagnifierControl Magnifier
        {
            get { return this.Field<MagnifierControl>("magnifierControl"); }
        }

        [Test]
        public void MagnifierMenuSetsTheZoomWhichTheSettingsFollowAndLocks()
        {
            // The 16x item sets both the control's zoom and the stored setting.
            this.Field<ToolStripMenuItem>("tsiMagnifierZoom16x").PerformClick();
            Assert.That(this.Magnifier.Zoom, Is.EqualTo(16));
            Assert.That(Settings.Default.MagnifierZoom, Is.EqualTo(16));

            ToolStripMenuItem magnifierMenu = this.Field<ToolStripMenuItem>("magnifierToolStripMenuItem");
            // The check marks are read while the drop-down is open, where they show the current
            // zoom.
            magnifierMenu.ShowDropDown();
            Assert.That(this.Field<ToolStripMenuItem>("tsiMagnifierZoom16x").Checked, Is.True);
            Assert.That(this.Field<ToolStripMenuItem>("tsiMagnifierZoom4x").Checked, Is.False);
            magnifierMenu.HideDropDown();

            ToolStripMenuItem lockItem = this.Field<ToolStripMenuItem>("tsiMagnifierEnable");
            // The lock item toggles following the pointer, so two clicks return to following.
            lockItem.PerformClick();
            Assert.That(this.Magnifier.CapturePositionFromCursor, Is.False);
            lockItem.PerformClick();
            Assert.That(this.Magnifier.CapturePositionFromCursor, Is.True);
        }

        [Test]
        public void MagnifierFollowsThePointerUntilLockedOrAPointIsPicked()
        {
            // The timer's handler is called directly instead of waiting for the timer, and it
            // copies Cursor.Position into the magnifier.
            this.Call(this.Magnifier, "timerCapture_Tick", this, EventArgs.Empty);
            Assert.That(this.Magnifier.Position, Is.EqualTo(Cursor.Position));

            // The magnifier's own 2x item writes the setting too.
            this.Field<ToolStripMenuItem>("toolStripMenuItemZoom2x", this.Magnifier).PerformClick();
            Assert.That(Settings.Default.MagnifierZoom, Is.EqualTo(2));
            this.Field<ToolStripMenuItem>("lockToolStripMenuItem", this.Magnifier).PerformClick();
            Assert.That(this.Magnifier.CapturePositionFromCursor, Is.False);
            // A second click unlocks again, so the mouse-down check starts from following.
            this.Field<ToolStripMenuItem>("lockToolStripMenuItem", this.Magnifier).PerformClick();

            // A left click at client point (10, 20) picks that point and locks the magnifier
            // there, in screen coordinates.
            this.Call(this.Magnifier, "MagnifierControl_MouseDown", this, new MouseEventArgs(MouseButtons.Left, 1, 10, 20, 0));
            Assert.That(this.Magnifier.CapturePositionFromCursor, Is.False);
            Assert.That(this.Magnifier.Position, Is.EqualTo(this.Magnifier.PointToScreen(new Point(10, 20))));
        }

        [Test]
        public void CursorsComeFromCursorFilesOrNotAtAll()
        {
            // an X cursor file holding one 8x8 black image
            string file = Path.GetTempFileName();
            using (BinaryWriter writer = new BinaryWriter(File.Create(file)))
            {
                writer.Write(Encoding.ASCII.GetBytes("Xcur"));
                foreach (uint value in new uint[] { 16, 0x10000, 1, 0xfffd0002, 8, 28, 36, 0xfffd0002, 8, 1, 8, 8, 0, 0, 0 })
                    writer.Write(value);
                for (int i = 0; i < 64; i++)
                    writer.Write(0xff000000u);
            }

            // A readable file yields a cursor, and a missing path yields null rather than an
            // exception.
            Assert.That(CursorUtil.Create(file), Is.Not.Null);
            Assert.That(CursorUtil.Create(file + ".missing"), Is.Null);
            File.Delete(file);
        }
    }
}
