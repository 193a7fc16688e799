namespace TryGdiPlus
{
    partial class MainForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
            this.menuStripMain = new System.Windows.Forms.MenuStrip();
            this.fileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.exitToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.codeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiCodeShow = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.tsmiCodeClear = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.optionsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.magnifierToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.tsiMagnifierZoom1x = new System.Windows.Forms.ToolStripMenuItem();
            this.tsiMagnifierZoom2x = new System.Windows.Forms.ToolStripMenuItem();
            this.tsiMagnifierZoom4x = new System.Windows.Forms.ToolStripMenuItem();
            this.tsiMagnifierZoom8x = new System.Windows.Forms.ToolStripMenuItem();
            this.tsiMagnifierZoom16x = new System.Windows.Forms.ToolStripMenuItem();
            this.tsiMagnifierZoom32x = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.tsiMagnifierEnable = new System.Windows.Forms.ToolStripMenuItem();
            this.helpToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.aboutTryGDIToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripCode = new System.Windows.Forms.ToolStrip();
            this.tsbCodeRender = new System.Windows.Forms.ToolStripButton();
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.gdiOutPostoolStripStatusLabel = new System.Windows.Forms.ToolStripStatusLabel();
            this.splitContainerMain = new System.Windows.Forms.SplitContainer();
            this.splitContainerView = new System.Windows.Forms.SplitContainer();
            this.panelGdiPlusOutput = new System.Windows.Forms.Panel();
            this.magnifierControl = new TryGdiPlus.MagnifierControl();
            this.scintillaEditor = new ScintillaNet.Scintilla();
            this.panelInfo = new System.Windows.Forms.Panel();
            this.label1 = new System.Windows.Forms.Label();
            this.menuStripMain.SuspendLayout();
            this.toolStripCode.SuspendLayout();
            this.statusStrip1.SuspendLayout();
            this.splitContainerMain.Panel1.SuspendLayout();
            this.splitContainerMain.Panel2.SuspendLayout();
            this.splitContainerMain.SuspendLayout();
            this.splitContainerView.Panel1.SuspendLayout();
            this.splitContainerView.Panel2.SuspendLayout();
            this.splitContainerView.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.scintillaEditor)).BeginInit();
            this.panelInfo.SuspendLayout();
            this.SuspendLayout();
            // 
            // menuStripMain
            // 
            this.menuStripMain.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.fileToolStripMenuItem,
            this.codeToolStripMenuItem,
            this.magnifierToolStripMenuItem,
            this.helpToolStripMenuItem});
            resources.ApplyResources(this.menuStripMain, "menuStripMain");
            this.menuStripMain.Name = "menuStripMain";
            // 
            // fileToolStripMenuItem
            // 
            this.fileToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.exitToolStripMenuItem});
            this.fileToolStripMenuItem.Name = "fileToolStripMenuItem";
            resources.ApplyResources(this.fileToolStripMenuItem, "fileToolStripMenuItem");
            // 
            // exitToolStripMenuItem
            // 
            this.exitToolStripMenuItem.Name = "exitToolStripMenuItem";
            resources.ApplyResources(this.exitToolStripMenuItem, "exitToolStripMenuItem");
            this.exitToolStripMenuItem.Click += new System.EventHandler(this.exitToolStripMenuItem_Click);
            // 
            // codeToolStripMenuItem
            // 
            this.codeToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmiCodeShow,
            this.toolStripSeparator2,
            this.tsmiCodeClear,
            this.toolStripSeparator3,
            this.optionsToolStripMenuItem});
            this.codeToolStripMenuItem.Name = "codeToolStripMenuItem";
            resources.ApplyResources(this.codeToolStripMenuItem, "codeToolStripMenuItem");
            // 
            // tsmiCodeShow
            // 
            resources.ApplyResources(this.tsmiCodeShow, "tsmiCodeShow");
            this.tsmiCodeShow.Name = "tsmiCodeShow";
            this.tsmiCodeShow.Click += new System.EventHandler(this.tsmiCodeShow_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            resources.ApplyResources(this.toolStripSeparator2, "toolStripSeparator2");
            // 
            // tsmiCodeClear
            // 
            this.tsmiCodeClear.Name = "tsmiCodeClear";
            resources.ApplyResources(this.tsmiCodeClear, "tsmiCodeClear");
            this.tsmiCodeClear.Click += new System.EventHandler(this.tsmiCodeClear_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            resources.ApplyResources(this.toolStripSeparator3, "toolStripSeparator3");
            // 
            // optionsToolStripMenuItem
            // 
            this.optionsToolStripMenuItem.Name = "optionsToolStripMenuItem";
            resources.ApplyResources(this.optionsToolStripMenuItem, "optionsToolStripMenuItem");
            this.optionsToolStripMenuItem.Click += new System.EventHandler(this.optionsToolStripMenuItem_Click);
            // 
            // magnifierToolStripMenuItem
            // 
            this.magnifierToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsiMagnifierZoom1x,
            this.tsiMagnifierZoom2x,
            this.tsiMagnifierZoom4x,
            this.tsiMagnifierZoom8x,
            this.tsiMagnifierZoom16x,
            this.tsiMagnifierZoom32x,
            this.toolStripSeparator1,
            this.tsiMagnifierEnable});
            this.magnifierToolStripMenuItem.Name = "magnifierToolStripMenuItem";
            resources.ApplyResources(this.magnifierToolStripMenuItem, "magnifierToolStripMenuItem");
            this.magnifierToolStripMenuItem.DropDownOpening += new System.EventHandler(this.magnifierToolStripMenuItem_DropDownOpening);
            // 
            // tsiMagnifierZoom1x
            // 
            this.tsiMagnifierZoom1x.Name = "tsiMagnifierZoom1x";
            resources.ApplyResources(this.tsiMagnifierZoom1x, "tsiMagnifierZoom1x");
            this.tsiMagnifierZoom1x.Click += new System.EventHandler(this.tsiMagnifierZoom1x_Click);
            // 
            // tsiMagnifierZoom2x
            // 
            this.tsiMagnifierZoom2x.Name = "tsiMagnifierZoom2x";
            resources.ApplyResources(this.tsiMagnifierZoom2x, "tsiMagnifierZoom2x");
            this.tsiMagnifierZoom2x.Click += new System.EventHandler(this.tsiMagnifierZoom2x_Click);
            // 
            // tsiMagnifierZoom4x
            // 
            this.tsiMagnifierZoom4x.Name = "tsiMagnifierZoom4x";
            resources.ApplyResources(this.tsiMagnifierZoom4x, "tsiMagnifierZoom4x");
            this.tsiMagnifierZoom4x.Click += new System.EventHandler(this.tsiMagnifierZoom4x_Click);
            // 
            // tsiMagnifierZoom8x
            // 
            this.tsiMagnifierZoom8x.Name = "tsiMagnifierZoom8x";
            resources.ApplyResources(this.tsiMagnifierZoom8x, "tsiMagnifierZoom8x");
            this.tsiMagnifierZoom8x.Click += new System.EventHandler(this.tsiMagnifierZoom8x_Click);
            // 
            // tsiMagnifierZoom16x
            // 
            this.tsiMagnifierZoom16x.Name = "tsiMagnifierZoom16x";
            resources.ApplyResources(this.tsiMagnifierZoom16x, "tsiMagnifierZoom16x");
            this.tsiMagnifierZoom16x.Click += new System.EventHandler(this.tsiMagnifierZoom16x_Click);
            // 
            // tsiMagnifierZoom32x
            // 
            this.tsiMagnifierZoom32x.Name = "tsiMagnifierZoom32x";
            resources.ApplyResources(this.tsiMagnifierZoom32x, "tsiMagnifierZoom32x");
            this.tsiMagnifierZoom32x.Click += new System.EventHandler(this.tsiMagnifierZoom32x_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            resources.ApplyResources(this.toolStripSeparator1, "toolStripSeparator1");
            // 
            // tsiMagnifierEnable
            // 
            this.tsiMagnifierEnable.CheckOnClick = true;
            this.tsiMagnifierEnable.Name = "tsiMagnifierEnable";
            resources.ApplyResources(this.tsiMagnifierEnable, "tsiMagnifierEnable");
            this.tsiMagnifierEnable.Click += new System.EventHandler(this.tsiMagnifierEnable_Click);
            // 
            // helpToolStripMenuItem
            // 
            this.helpToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.aboutTryGDIToolStripMenuItem});
            this.helpToolStripMenuItem.Name = "helpToolStripMenuItem";
            resources.ApplyResources(this.helpToolStripMenuItem, "helpToolStripMenuItem");
            // 
            // aboutTryGDIToolStripMenuItem
            // 
            resources.ApplyResources(this.aboutTryGDIToolStripMenuItem, "aboutTryGDIToolStripMenuItem");
            this.aboutTryGDIToolStripMenuItem.Name = "aboutTryGDIToolStripMenuItem";
            this.aboutTryGDIToolStripMenuItem.Click += new System.EventHandler(this.aboutTryGDIToolStripMenuItem_Click);
            // 
            // toolStripCode
            // 
            this.toolStripCode.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsbCodeRender});
            resources.ApplyResources(this.toolStripCode, "toolStripCode");
            this.toolStripCode.Name = "toolStripCode";
            // 
            // tsbCodeRender
            // 
            resources.ApplyResources(this.tsbCodeRender, "tsbCodeRender");
            this.tsbCodeRender.Name = "tsbCodeRender";
            this.tsbCodeRender.Click += new System.EventHandler(this.tsbRunCode_Click);
            // 
            // statusStrip1
            // 
            this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.gdiOutPostoolStripStatusLabel});
            resources.ApplyResources(this.statusStrip1, "statusStrip1");
            this.statusStrip1.Name = "statusStrip1";
            this.statusStrip1.RenderMode = System.Windows.Forms.ToolStripRenderMode.ManagerRenderMode;
            // 
            // gdiOutPostoolStripStatusLabel
            // 
            this.gdiOutPostoolStripStatusLabel.Name = "gdiOutPostoolStripStatusLabel";
            resources.ApplyResources(this.gdiOutPostoolStripStatusLabel, "gdiOutPostoolStripStatusLabel");
            // 
            // splitContainerMain
            // 
            resources.ApplyResources(this.splitContainerMain, "splitContainerMain");
            this.splitContainerMain.Name = "splitContainerMain";
            // 
            // splitContainerMain.Panel1
            // 
            this.splitContainerMain.Panel1.Controls.Add(this.splitContainerView);
            // 
            // splitContainerMain.Panel2
            // 
            this.splitContainerMain.Panel2.Controls.Add(this.scintillaEditor);
            this.splitContainerMain.Panel2.Controls.Add(this.panelInfo);
            this.splitContainerMain.Panel2.Controls.Add(this.toolStripCode);
            this.splitContainerMain.SplitterMoved += new System.Windows.Forms.SplitterEventHandler(this.splitContainerMain_SplitterMoved);
            // 
            // splitContainerView
            // 
            resources.ApplyResources(this.splitContainerView, "splitContainerView");
            this.splitContainerView.Name = "splitContainerView";
            // 
            // splitContainerView.Panel1
            // 
            this.splitContainerView.Panel1.Controls.Add(this.panelGdiPlusOutput);
            // 
            // splitContainerView.Panel2
            // 
            this.splitContainerView.Panel2.Controls.Add(this.magnifierControl);
            this.splitContainerView.SplitterMoved += new System.Windows.Forms.SplitterEventHandler(this.splitContainerView_SplitterMoved);
            // 
            // panelGdiPlusOutput
            // 
            this.panelGdiPlusOutput.BackColor = System.Drawing.SystemColors.Window;
            this.panelGdiPlusOutput.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            resources.ApplyResources(this.panelGdiPlusOutput, "panelGdiPlusOutput");
            this.panelGdiPlusOutput.Name = "panelGdiPlusOutput";
            this.panelGdiPlusOutput.MouseLeave += new System.EventHandler(this.panelGdiPlusOutput_MouseLeave);
            this.panelGdiPlusOutput.MouseMove += new System.Windows.Forms.MouseEventHandler(this.panelGdiPlusOutput_MouseMove);
            this.panelGdiPlusOutput.MouseEnter += new System.EventHandler(this.panelGdiPlusOutput_MouseEnter);
            this.panelGdiPlusOutput.Paint += new System.Windows.Forms.PaintEventHandler(this.panelGdiPlusOutput_Paint);
            // 
            // magnifierControl
            // 
            this.magnifierControl.AutoUpdate = false;
            this.magnifierControl.BackColor = System.Drawing.SystemColors.Info;
            this.magnifierControl.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.magnifierControl.CapturePositionFromCursor = true;
            this.magnifierControl.DataBindings.Add(new System.Windows.Forms.Binding("Zoom", global::TryGdiPlus.Properties.Settings.Default, "MagnifierZoom", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            resources.ApplyResources(this.magnifierControl, "magnifierControl");
            this.magnifierControl.Name = "magnifierControl";
            this.magnifierControl.Position = new System.Drawing.Point(139, 58);
            this.magnifierControl.SelectRegionCursor = System.Windows.Forms.Cursors.Cross;
            this.magnifierControl.Zoom = global::TryGdiPlus.Properties.Settings.Default.MagnifierZoom;
            // 
            // scintillaEditor
            // 
            this.scintillaEditor.ConfigurationManager.Language = "cs";
            this.scintillaEditor.CurrentPos = 0;
            resources.ApplyResources(this.scintillaEditor, "scintillaEditor");
            this.scintillaEditor.Margins.Margin0.Width = 30;
            this.scintillaEditor.Margins.Margin1.IsClickable = true;
            this.scintillaEditor.Name = "scintillaEditor";
            this.scintillaEditor.Scrolling.HorizontalWidth = 500;
            this.scintillaEditor.Styles.BraceBad.CharacterSet = ScintillaNet.CharacterSet.Russian;
            this.scintillaEditor.Styles.BraceBad.FontName = "Courier New";
            this.scintillaEditor.Styles.BraceBad.Size = 8.25F;
            this.scintillaEditor.Styles.LineNumber.BackColor = System.Drawing.SystemColors.Info;
            this.scintillaEditor.MarginClick += new System.EventHandler<ScintillaNet.MarginClickEventArgs>(this.scintillaEditor_MarginClick);
            // 
            // panelInfo
            // 
            this.panelInfo.BackColor = System.Drawing.SystemColors.Info;
            this.panelInfo.Controls.Add(this.label1);
            resources.ApplyResources(this.panelInfo, "panelInfo");
            this.panelInfo.Name = "panelInfo";
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // MainForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.splitContainerMain);
            this.Controls.Add(this.statusStrip1);
            this.Controls.Add(this.menuStripMain);
            this.MainMenuStrip = this.menuStripMain;
            this.Name = "MainForm";
            this.Move += new System.EventHandler(this.MainForm_Move);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.MainForm_FormClosing);
            this.ResizeEnd += new System.EventHandler(this.MainForm_ResizeEnd);
            this.Load += new System.EventHandler(this.MainForm_Load);
            this.menuStripMain.ResumeLayout(false);
            this.menuStripMain.PerformLayout();
            this.toolStripCode.ResumeLayout(false);
            this.toolStripCode.PerformLayout();
            this.statusStrip1.ResumeLayout(false);
            this.statusStrip1.PerformLayout();
            this.splitContainerMain.Panel1.ResumeLayout(false);
            this.splitContainerMain.Panel2.ResumeLayout(false);
            this.splitContainerMain.Panel2.PerformLayout();
            this.splitContainerMain.ResumeLayout(false);
            this.splitContainerView.Panel1.ResumeLayout(false);
            this.splitContainerView.Panel2.ResumeLayout(false);
            this.splitContainerView.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.scintillaEditor)).EndInit();
            this.panelInfo.ResumeLayout(false);
            this.panelInfo.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
        private System.Windows.Forms.MenuStrip menuStripMain;
        private System.Windows.Forms.ToolStrip toolStripCode;
        private System.Windows.Forms.StatusStrip statusStrip1;
        private System.Windows.Forms.SplitContainer splitContainerMain;
        private System.Windows.Forms.ToolStripMenuItem fileToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem exitToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem helpToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem aboutTryGDIToolStripMenuItem;
        private System.Windows.Forms.SplitContainer splitContainerView;
        private System.Windows.Forms.Panel panelInfo;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Panel panelGdiPlusOutput;
        private MagnifierControl magnifierControl;
        private System.Windows.Forms.ToolStripButton tsbCodeRender;
        private System.Windows.Forms.ToolStripMenuItem magnifierToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem tsiMagnifierEnable;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripMenuItem tsiMagnifierZoom1x;
        private System.Windows.Forms.ToolStripMenuItem tsiMagnifierZoom2x;
        private System.Windows.Forms.ToolStripMenuItem tsiMagnifierZoom4x;
        private System.Windows.Forms.ToolStripMenuItem tsiMagnifierZoom8x;
        private System.Windows.Forms.ToolStripMenuItem tsiMagnifierZoom16x;
        private System.Windows.Forms.ToolStripMenuItem tsiMagnifierZoom32x;
        private System.Windows.Forms.ToolStripMenuItem codeToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem tsmiCodeShow;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripMenuItem tsmiCodeClear;
        private ScintillaNet.Scintilla scintillaEditor;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private System.Windows.Forms.ToolStripMenuItem optionsToolStripMenuItem;
        private System.Windows.Forms.ToolStripStatusLabel gdiOutPostoolStripStatusLabel;
    }
}
