/*
 * Lets the user type C# drawing statements in the Scintilla editor and draws their result on the
 * output panel through ExtensionManager's Rendering delegates. The Render button and the Show menu
 * item call TryShowUserCode, which clears old error state and repaints the panel. Painting calls
 * ShowUserCode, which runs the delegates only while CompilerResults is null. A
 * CompilerErrorException stores its results there, puts marker 0 on each affected editor line and
 * fills LineErrors, which a margin click then shows. Window position, size and splitter distances
 * are written to Settings only after Load sets initSettings, and are saved on close.
 */
using ScintillaNet;
using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.Configuration;
using System.Drawing;
using System.Windows.Forms;
using TryGdiPlus.Extensions;
using TryGdiPlus.Properties;

namespace TryGdiPlus
{
    public partial class MainForm : Form
    {
        #region Fields

        /// <summary>
        /// Created in the constructor around the editor and added to ExtensionManager.Providers;
        /// only a getter exposes it.
        /// </summary>
        private ExtensionStorageProvider _extensionStorageProvider;
        
        /// <summary>
        /// Non-null only after a compile failure, and then it stops ShowUserCode from running the
        /// user code on every repaint.
        /// </summary>
        private CompilerResults _compileResults;

        /// <summary>
        /// Stays false while Load restores the saved layout, so the Move, resize and splitter
        /// events raised by that restore do not write values back into Settings.
        /// </summary>
        private bool initSettings = false;

        #endregion
        #region Properties

        public ExtensionStorageProvider ExtensionStorageProvider
        {
            get { 
                return _extensionStorageProvider; 
            }
        }

        public CompilerResults CompilerResults
        {
            get
            {
                return _compileResults;
            }
            set
            {
                _compileResults = value;
            }
        }

        /// <summary>
        /// Keyed by the editor line number at the time the error was found; several errors on one
        /// line are joined with CRLF into a single string.
        /// </summary>
        protected Dictionary<int, string> LineErrors
        {
            get { return this._lineErrors; }
        } private Dictionary<int, string> _lineErrors = new Dictionary<int, string>();

        //The line each error marker was put on; the marker moves with its line as the code is edited
        private Dictionary<MarkerInstance, int> _errorMarkers = new Dictionary<MarkerInstance, int>();

        #endregion
        #region Constructors

        public MainForm()
        {
            // Must run first, because the storage provider below wraps scintillaEditor, which
            // InitializeComponent creates.
            this.InitializeComponent();
            //Store a reference to the provider for future use
            this._extensionStorageProvider = new ScintillaExtensionStorageProvider(this.scintillaEditor);
            //Register the provider with the ExtensionManager
            ExtensionManager.Providers.Add(this._extensionStorageProvider);
        }
        #endregion
        #region Events

        private void HtmlControl_ReadyStateComplete(object sender, EventArgs e)
        {
        }

        private void exitToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void MainForm_Load(object sender, EventArgs e)
        {
            // A saved location is applied only if one was stored and the saved state is Normal;
            // otherwise the default placement is kept.
            if (Settings.Default.MainFormLocation != Point.Empty && Settings.Default.MainFormWindowState == FormWindowState.Normal)
            {
                this.Location = Settings.Default.MainFormLocation;
            }
            if (Settings.Default.MainFormSize != Size.Empty)
            {
                this.Size = Settings.Default.MainFormSize;
            }
            this.WindowState = Settings.Default.MainFormWindowState;
            this.splitContainerMain.SplitterDistance = Settings.Default.SplitContainerMainSplitterDistance;
            this.splitContainerView.SplitterDistance = Settings.Default.SplitContainerViewSplitterDistance;

            Settings.Default.SettingChanging += new SettingChangingEventHandler(Default_SettingChanging);
            // From this point the layout handlers start recording changes into Settings.
            this.initSettings = true;

            // The editor holds only statements; ShowUserCode maps compiler error lines back into
            // it through the method-body offset of "ScintillaRendering".
            this.scintillaEditor.Text =
                @"string drawString = ""Hello GDI+"";" + Environment.NewLine +
                @"" + Environment.NewLine +
                @"// Create font and brush." + Environment.NewLine +
                @"Font drawFont = new Font(""Arial"", 16);" + Environment.NewLine +
                @"SolidBrush drawBrush = new SolidBrush(Color.Blue);" + Environment.NewLine +
                @"" + Environment.NewLine +
                @"// Create point for upper-left corner of drawing." + Environment.NewLine +
                @"PointF drawPoint = new PointF(100.0F, 100.0F);" + Environment.NewLine +
                @"" + Environment.NewLine +
                @"// Draw string to screen." + Environment.NewLine +
                @"graphics.DrawString(drawString, drawFont, drawBrush, drawPoint);" + Environment.NewLine +
                @"";
            // Marker 0 is the error marker, which ShowUserCode adds and the margin click handler
            // looks for.
            this.scintillaEditor.Markers[0].Symbol = MarkerSymbol.Circle;
            this.scintillaEditor.Markers[0].BackColor = Color.Red;
            this.scintillaEditor.Markers[0].ForeColor = Color.White;
            this.scintillaEditor.Indicators[0].Color = Color.Red;
            this.scintillaEditor.Indicators[0].IsDrawnUnder = false;

            // The designer leaves AutoUpdate off; it is switched on only after the form has been
            // set up.
            this.magnifierControl.AutoUpdate = true;
            // The menu check is the inverse of CapturePositionFromCursor, which matches how
            // tsiMagnifierEnable_Click sets it.
            this.tsiMagnifierEnable.Checked = !this.magnifierControl.CapturePositionFromCursor;
        }

        void Default_SettingChanging(object sender, SettingChangingEventArgs e)
        {
        }

        private void tsbRunCode_Click(object sender, EventArgs e)
        {
            this.TryShowUserCode();
        }

        private void TryShowUserCode()
        { 
            // Old markers, error texts and CompilerResults are all cleared before the repaint, so
            // ShowUserCode tries the current text again instead of staying blocked by the last
            // failure.
            foreach (Line line in scintillaEditor.Lines)
            {
                line.DeleteAllMarkers();
            }
            LineErrors.Clear();
            this._errorMarkers.Clear();
            this.CompilerResults = null;
            // Resets ExtensionManager's "Rendering" runtime type before the panel is redrawn.
            ExtensionManager.ResetRuntimeType("Rendering");
            // Refresh repaints at once, and that raises Paint and so ShowUserCode.
            this.panelGdiPlusOutput.Refresh();
        }

        private void panelGdiPlusOutput_Paint(object sender, PaintEventArgs e)
        {
            ShowUserCode(e.Graphics);
        }

        private void ShowUserCode(Graphics graphics)
        {
            // On success CompilerResults stays null, so every later repaint runs the delegates
            // again; after a compile error, painting draws nothing until the next TryShowUserCode.
            if (this.CompilerResults == null)
            {
                // Read again on each run, so a language chosen in the Options dialog takes effect
                // at the next render.
                ExtensionManager.Language = Settings.Default.Language;
                try
                {
                    // Each returned delegate is called in turn with the panel's Graphics.
                    foreach (Delegate d in ExtensionManager.GetMethods(typeof(Rendering)))
                    {
                        Rendering renderingDelegate = (Rendering)d;
                        renderingDelegate(graphics);
                    }
                }
                catch (CompilerErrorException ex)
                {
                    // Storing the results stops later Paint events from trying the same failing
                    // code again.
                    CompilerResults = ex.CompilerResults;
                    foreach (CompilerError error in ex.CompilerResults.Errors)
                    {
                        //Determine the relationship our code line number to the line number on which the code exists.
                        Range range = ex.GetMethodBodyOffset("ScintillaRendering");
                        //Is the error on a line defined in our code?
                        if (range.Start <= error.Line && error.Line <= range.End)
                        {
                            Line line = this.scintillaEditor.Lines[error.Line - range.Start];
                            // Each marker remembers the line number it was added on, and
                            // LineErrors uses the same number as its key.
                            this._errorMarkers[line.AddMarker(0)] = line.Number;
                            // A second error on the same line is appended to the first text rather
                            // than replacing it.
                            if (!LineErrors.ContainsKey(line.Number))
                                LineErrors.Add(line.Number, error.ErrorText);
                            else
                                LineErrors[line.Number] += "\r\n" + error.ErrorText;
                        }
                    }
                }
                catch (Exception ex)
                {
                    //The code compiled but failed while drawing
                    graphics.DrawString(ex.Message, this.Font, Brushes.Red, 0, 0);
                }
            }
        }

        /// <summary>
        /// The item checks itself on click, so Checked already holds the new state here; checked
        /// stops the magnifier from following the cursor.
        /// </summary>
        private void tsiMagnifierEnable_Click(object sender, EventArgs e)
        {
            this.magnifierControl.CapturePositionFromCursor = !this.tsiMagnifierEnable.Checked;
        }

        private void tsiMagnifierZoom1x_Click(object sender, EventArgs e)
        {
            this.magnifierControl.Zoom = 1;
        }

        private void tsiMagnifierZoom2x_Click(object sender, EventArgs e)
        {
            this.magnifierControl.Zoom = 2;
        }

        private void tsiMagnifierZoom4x_Click(object sender, EventArgs e)
        {
            this.magnifierControl.Zoom = 4;
        }

        private void tsiMagnifierZoom8x_Click(object sender, EventArgs e)
        {
            this.magnifierControl.Zoom = 8;
        }

        private void tsiMagnifierZoom16x_Click(object sender, EventArgs e)
        {
            this.magnifierControl.Zoom = 16;
        }

        private void tsiMagnifierZoom32x_Click(object sender, EventArgs e)
        {
            this.magnifierControl.Zoom = 32;
        }

        private void magnifierToolStripMenuItem_DropDownOpening(object sender, EventArgs e)
        {
            // Every zoom item is unchecked first; a zoom value that is not listed below leaves
            // none of them checked.
            this.tsiMagnifierZoom1x.Checked = false;
            this.tsiMagnifierZoom2x.Checked = false;
            this.tsiMagnifierZoom4x.Checked = false;
            this.tsiMagnifierZoom8x.Checked = false;
            this.tsiMagnifierZoom16x.Checked = false;
            this.tsiMagnifierZoom32x.Checked = false;
            switch (this.magnifierControl.Zoom)
            {
                case 1:
                    this.tsiMagnifierZoom1x.Checked = true;
                    break;
                case 2:
                    this.tsiMagnifierZoom2x.Checked = true;
                    break;
                case 4:
                    this.tsiMagnifierZoom4x.Checked = true;
                    break;
                case 8:
                    this.tsiMagnifierZoom8x.Checked = true;
                    break;
                case 16:
                    this.tsiMagnifierZoom16x.Checked = true;
                    break;
                case 32:
                    this.tsiMagnifierZoom32x.Checked = true;
                    break;
            }
        }

        private void tsmiCodeShow_Click(object sender, EventArgs e)
        {
            this.TryShowUserCode();
        }

        private void tsmiCodeClear_Click(object sender, EventArgs e)
        {
            // Only the text is cleared; markers, error texts and the drawn output remain until the
            // next render.
            this.scintillaEditor.Text = string.Empty;
        }

        /// <summary>
        /// Reports whether any marker on the line has the given marker number; a line with no
        /// markers gives false.
        /// </summary>
        private bool LineContainsMarker(Line line, int markerNumber)
        {
            foreach (Marker m in line.GetMarkers())
            {
                if (m.Number == markerNumber)
                    return true;
            }
            return false;
        }

        private void scintillaEditor_MarginClick(object sender, MarginClickEventArgs e)
        {
            // Markers move with their lines as the code is edited, so the match uses each marker's
            // current line, while the error text is looked up by the line number stored when the
            // marker was added, which is the LineErrors key.
            if (LineContainsMarker(e.Line, 0))
            {
                foreach (KeyValuePair<MarkerInstance, int> marker in this._errorMarkers)
                {
                    if (marker.Key.Line.Number == e.Line.Number)
                    {
                        MessageBox.Show(this.LineErrors[marker.Value]);
                        // One matching marker is enough, because all errors for that line are
                        // already joined into a single text.
                        break;
                    }
                }
            }
        }
        #endregion

        private void aboutTryGDIToolStripMenuItem_Click(object sender, EventArgs e)
        {
            AboutBox newForm = new AboutBox();
            // ShowDialog blocks until the box closes, and the form is then disposed.
            newForm.ShowDialog();
            newForm.Dispose();
        }

        private void MainForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Saving is skipped if Load never finished restoring the layout.
            if (initSettings)
            {
                Settings.Default.Save();
            }
        }

        private void MainForm_Move(object sender, EventArgs e)
        {
            if (initSettings)
            {
                // The location is recorded only in the Normal state, so maximized or minimized
                // coordinates do not replace the restore position; the state itself is recorded
                // every time.
                if (WindowState == FormWindowState.Normal)
                {
                    Settings.Default.MainFormLocation = this.Location;
                }
                Settings.Default.MainFormWindowState = this.WindowState;
            }
        }

        private void MainForm_ResizeEnd(object sender, EventArgs e)
        {
            // ResizeEnd sizes are ignored while the form is hidden.
            if (initSettings && this.Visible)
            {
                Settings.Default.MainFormSize = this.Size;
            }
        }

        private void splitContainerView_SplitterMoved(object sender, SplitterEventArgs e)
        {
            if (initSettings)
            {
                // Stored on every splitter move and applied again by Load on the next start.
                Settings.Default.SplitContainerViewSplitterDistance = this.splitContainerView.SplitterDistance;
            }
        }

        private void splitContainerMain_SplitterMoved(object sender, SplitterEventArgs e)
        {
            if (initSettings)
            {
                Settings.Default.SplitContainerMainSplitterDistance = this.splitContainerMain.SplitterDistance;
            }
        }

        private void optionsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            OptionsForm frmOptions = new OptionsForm();
            // Settings are saved only when the dialog returns OK.
            if (frmOptions.ShowDialog() == DialogResult.OK)
            {
                Settings.Default.Save();
            }
            frmOptions.Dispose();
        }

        private void panelGdiPlusOutput_MouseMove(object sender, MouseEventArgs e)
        {
            // Shows the cursor position in the panel's client pixels, the same coordinates the
            // user code draws in.
            this.gdiOutPostoolStripStatusLabel.Text = string.Format("({0}; {1})", e.X, e.Y);
        }

        private void panelGdiPlusOutput_MouseLeave(object sender, EventArgs e)
        {
            // The position text is cleared when the cursor leaves the panel.
            this.gdiOutPostoolStripStatusLabel.Text = string.Empty;
        }

        private void panelGdiPlusOutput_MouseEnter(object sender, EventArgs e)
        {

        }
    }
}
