using System;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using NUnit.Framework;
using ScintillaNet;
using TryGdiPlus.Extensions;

namespace TryGdiPlus.Tests
{
    /// <summary>
    /// Opens MainForm as Program.Main does and drives it through its own controls.
    /// </summary>
    public abstract class MainFormFixture
    {
        protected MainForm Form;

        [SetUp]
        public void OpenForm()
        {
            this.Form = new MainForm();
            this.Form.Show();
            Application.DoEvents();
        }

        [TearDown]
        public void CloseForm()
        {
            this.Form.Close();
            this.Form.Dispose();
            ExtensionManager.Providers.Remove(this.Form.ExtensionStorageProvider.Name);
        }

        protected T Field<T>(string name)
        {
            return (T)typeof(MainForm).GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(this.Form);
        }

        protected Scintilla Editor
        {
            get { return this.Field<Scintilla>("scintillaEditor"); }
        }

        /// <summary>
        /// Counts the pixels of the output panel drawn in the given colour.
        /// </summary>
        protected int OutputPixels(Color color)
        {
            Panel panel = this.Field<Panel>("panelGdiPlusOutput");
            int count = 0;
            using (Bitmap bitmap = new Bitmap(panel.Width, panel.Height))
            {
                panel.DrawToBitmap(bitmap, new Rectangle(Point.Empty, panel.Size));
                for (int x = 0; x < bitmap.Width; x++)
                    for (int y = 0; y < bitmap.Height; y++)
                        if (bitmap.GetPixel(x, y).ToArgb() == color.ToArgb())
                            count++;
            }
            return count;
        }
    }

    [TestFixture]
    public class StartTests : MainFormFixture
    {
        [Test]
        public void OpensWithTheSampleCodeDrawn()
        {
            Assert.That(this.Editor.Text, Is.StringContaining("graphics.DrawString(drawString, drawFont, drawBrush, drawPoint);"));
            Assert.That(this.OutputPixels(Color.Blue), Is.GreaterThan(0));
        }
    }
}
