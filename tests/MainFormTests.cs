/*
 * MainFormFixture opens a fresh MainForm before each test, as Program.Main does. Afterwards it
 * closes the form, unregisters the form's provider and drops every compiled type. It offers
 * reflection helpers, Field for private fields and Call for non-public methods, and counts
 * output-panel pixels of one colour. The test classes cover the sample drawn at start, rendering
 * and error markers, window state saved across a restart, the pointer position readout, Clear,
 * Exit and the options dialog.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using NUnit.Framework;
using ScintillaNet;
using TryGdiPlus.Extensions;
using TryGdiPlus.Properties;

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
            // Pending messages are handled so the form has painted its output before the test
            // checks it.
            Application.DoEvents();
        }

        [TearDown]
        public void CloseForm()
        {
            // A form already closed, as after Exit, is only disposed.
            if (!this.Form.IsDisposed)
                this.Form.Close();
            this.Form.Dispose();
            // as at a new start of the program: no provider registered, nothing compiled
            ExtensionManager.Providers.Remove(this.Form.ExtensionStorageProvider.Name);
            ExtensionManager.ResetAllRuntimeTypes();
        }

        protected T Field<T>(string name, object owner = null)
        {
            owner = owner ?? this.Form;
            // Only private or protected instance fields declared on the owner's own type are
            // found. With a wrong name, GetField returns null and the call throws.
            return (T)owner.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(owner);
        }

        protected object Call(object owner, string name, params object[] arguments)
        {
            // The method is found by name alone, so the arguments must match its parameters in
            // number and order.
            return owner.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(owner, arguments);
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
            // Colours must match exactly in ARGB, so shaded edge pixels of a shape are not
            // counted.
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
            // Blue pixels show that the sample was compiled and drawn.
            Assert.That(this.OutputPixels(Color.Blue), Is.GreaterThan(0));
        }
    }

    [TestFixture]
    public class RenderTests : MainFormFixture
    {
        private void Render(string code)
        {
            this.Editor.Text = code;
            this.Field<ToolStripButton>("tsbCodeRender").PerformClick();
            // Pending messages are handled so the panel repaints with the new code before the
            // pixel count.
            Application.DoEvents();
        }

        private bool HasErrorMarker(Line line)
        {
            // Marker number 0 is the error marker.
            return (bool)this.Call(this.Form, "LineContainsMarker", line, 0);
        }

        [Test]
        public void RenderDrawsTheEditorsCodeAndThenItsNewCode()
        {
            this.Render("graphics.FillRectangle(Brushes.Red, 0, 0, 40, 40);");
            Assert.That(this.OutputPixels(Color.Red), Is.GreaterThan(0));

            this.Render("graphics.FillRectangle(Brushes.Lime, 0, 0, 40, 40);");
            Assert.That(this.OutputPixels(Color.Lime), Is.GreaterThan(0));
            // A second render replaces the first drawing completely: no red remains.
            Assert.That(this.OutputPixels(Color.Red), Is.EqualTo(0));

            // code that compiles but fails while drawing shows why
            this.Render("object nothing = null; nothing.ToString();");
            // A runtime failure leaves red pixels in the panel, which the test takes as the sign
            // that the failure is shown.
            Assert.That(this.OutputPixels(Color.Red), Is.GreaterThan(0));
        }

        [Test]
        public void CompileErrorsMarkTheirLinesUntilTheNextGoodRender()
        {
            // Four lines, with two errors on line index 2 and none elsewhere.
            this.Render("int a = 1;\nint b = a;\nint c = \"x\"; undefinedThing();\nint d = b;");

            Assert.That(this.HasErrorMarker(this.Editor.Lines[2]), Is.True);
            foreach (int other in new int[] { 0, 1, 3 })
                Assert.That(this.Editor.Lines[other].GetMarkers(), Is.Empty);
            string errors = this.Field<Dictionary<int, string>>("_lineErrors")[2];
            Assert.That(errors, Is.StringContaining("undefinedThing"));
            // Each zero-based line maps to its error texts, joined by newlines, so two errors
            // split into two parts.
            Assert.That(errors.Split('\n').Length, Is.EqualTo(2));

            // lines put above move the marker; a click on it still shows its errors
            this.Editor.Text = "// one\n// two\n" + this.Editor.Text;
            Assert.That(this.HasErrorMarker(this.Editor.Lines[4]), Is.True);
            string shown = null;
            // The margin click opens a modal message box that blocks until closed. The timer's
            // ticks run inside that box's message loop, read its text by reflection and close it.
            using (Timer closer = new Timer { Interval = 50 })
            {
                closer.Tick += delegate
                {
                    foreach (Form box in Application.OpenForms)
                        if (box != this.Form)
                        {
                            shown = this.Field<string>("msgbox_text", box);
                            box.Close();
                            return;
                        }
                };
                closer.Start();
                this.Call(this.Form, "scintillaEditor_MarginClick", this.Editor, new MarginClickEventArgs(this.Editor.Lines[4]));
            }
            // The text shown matches the stored errors, so the click reaches the errors of the
            // moved line.
            Assert.That(shown, Is.EqualTo(errors));

            this.Render("graphics.FillRectangle(Brushes.Red, 0, 0, 40, 40);\nint d = 1;\nint e = d;");
            // A good render clears the earlier markers and draws the new code.
            Assert.That(this.HasErrorMarker(this.Editor.Lines[2]), Is.False);
            Assert.That(this.OutputPixels(Color.Red), Is.GreaterThan(0));
        }
    }

    [TestFixture]
    public class WindowTests : MainFormFixture
    {
        [Test]
        public void PlaceSizeAndSplittersAreSavedOnCloseAndRestoredAtTheNextStart()
        {
            this.Form.Location = new Point(40, 30);
            this.Form.Size = new Size(700, 500);
            // Setting Location and Size in code raises no ResizeEnd, so its handler is called
            // directly.
            this.Call(this.Form, "OnResizeEnd", EventArgs.Empty);
            this.Field<SplitContainer>("splitContainerMain").SplitterDistance = 200;
            this.Field<SplitContainer>("splitContainerView").SplitterDistance = 450;
            Application.DoEvents();

            this.CloseForm();
            // Reload drops values held in memory, so the reopened form reads only what was saved
            // at close.
            Settings.Default.Reload();
            this.OpenForm();

            Assert.That(this.Form.Location, Is.EqualTo(new Point(40, 30)));
            Assert.That(this.Form.Size, Is.EqualTo(new Size(700, 500)));
            Assert.That(this.Field<SplitContainer>("splitContainerMain").SplitterDistance, Is.EqualTo(200));
            Assert.That(this.Field<SplitContainer>("splitContainerView").SplitterDistance, Is.EqualTo(450));
        }

        [Test]
        public void PointerPositionOverTheOutputPanelIsShownUntilItLeaves()
        {
            Panel panel = this.Field<Panel>("panelGdiPlusOutput");
            ToolStripStatusLabel position = this.Field<ToolStripStatusLabel>("gdiOutPostoolStripStatusLabel");
            this.Call(panel, "OnMouseMove", new MouseEventArgs(MouseButtons.None, 0, 12, 34, 0));
            // The readout shows panel coordinates as "(x; y)": here (12; 34).
            Assert.That(position.Text, Is.EqualTo("(12; 34)"));
            this.Call(panel, "OnMouseLeave", EventArgs.Empty);
            Assert.That(position.Text, Is.Empty);
        }

        [Test]
        public void ClearEmptiesTheEditor()
        {
            this.Field<ToolStripMenuItem>("tsmiCodeClear").PerformClick();
            Assert.That(this.Editor.Text, Is.Empty);
        }

        [Test]
        public void ExitClosesTheProgramAndSavesTheSettings()
        {
            this.Field<ToolStripMenuItem>("tsiMagnifierZoom32x").PerformClick();
            this.Field<ToolStripMenuItem>("exitToolStripMenuItem").PerformClick();
            // Exit disposes the form, so the fixture's teardown only disposes it again.
            Assert.That(this.Form.IsDisposed, Is.True);

            Settings.Default.Reload();
            // 32 is read back after Reload, which shows that Exit saved the settings.
            Assert.That(Settings.Default.MagnifierZoom, Is.EqualTo(32));
        }
    }

    [TestFixture]
    public class OptionsFormTests
    {
        private static void Choose(string language, string button)
        {
            using (OptionsForm options = new OptionsForm())
            {
                options.Show();
                ComboBox languages = (ComboBox)options.Controls["comboBoxLanguage"];
                // Each new dialog opens on the language currently stored.
                Assert.That(languages.SelectedIndex, Is.EqualTo((int)Settings.Default.Language));
                languages.SelectedItem = language;
                ((Button)options.Controls[button]).PerformClick();
            }
        }

        [Test]
        public void OkStoresTheChosenLanguageAndCancelChangesNothing()
        {
            Choose("Visual Basic", "buttonOk");
            Assert.That(Settings.Default.Language, Is.EqualTo(CodeProviderLanguage.VisualBasic));
            Choose("C#", "buttonCancel");
            // Cancel left the earlier choice, VisualBasic, in place.
            Assert.That(Settings.Default.Language, Is.EqualTo(CodeProviderLanguage.VisualBasic));
            Choose("C#", "buttonOk");
            Assert.That(Settings.Default.Language, Is.EqualTo(CodeProviderLanguage.CSharp));
        }
    }
}
