#region Using Directives

using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Runtime.InteropServices;
using System.Windows.Forms;

#endregion Using Directives

namespace TryGdiPlus
{
	/// <summary>
	/// Summary description for MagnifierControl.
	/// </summary>
	public class MagnifierControl : UserControl
	{
		[ DllImport( "User32.dll" ) ]
		private static extern bool GetCursorPos( out Point lpPoint );

		[ DllImport( "User32.dll" ) ]
		private static extern IntPtr GetDesktopWindow( );

		private Point _position = Point.Empty;

		private Int32 _zoom = 4;

		private bool _capturePositionFromCursor;

		private bool _autoUpdate;

        private bool _capturePositionMode;

		private Cursor _selectRegionCursor;

		private Cursor _defaultCursor;

		private Rectangle preCaptureDesctopRect = Rectangle.Empty;

		/// <summary>
		/// Creates new instance of the <see cref="MagnifierControl"/> class.
		/// </summary>
		public MagnifierControl()
		{
			InitializeComponent( );
		}

		/// <summary>
		/// Gets the real size.
		/// </summary>
		protected virtual Size GetRealSize( )
		{
			// These are the screen pixels needed to fill the control at the current zoom, plus one
			// to cover a partial pixel at the right and bottom edges. For 128x128 at zoom 4 this
			// gives 33x33. Zoom must not be zero.
			return new Size( Width / Zoom + 1, Height / Zoom + 1 );
		}

		/// <summary>
		/// Gets the capture desctop rect.
		/// </summary>
		protected virtual Rectangle GetCaptureDesctopRect( )
		{
			Size size = GetRealSize( );
			// This centres the area on Position. With width 33 and X = 100, x is 100 - 16 = 84.
			Int32 x = Position.X - size.Width / 2;
			Int32 y = Position.Y - size.Height / 2;

			return new Rectangle( x, y, size.Width, size.Height );
		}

		/// <summary>
        /// Gets or sets a value indicating whether capture position mode is set.
		/// </summary>
		/// <value><c>true</c> if [capture position mode]; otherwise, <c>false</c>.</value>
		protected bool CapturePositionMode
		{
			get { return _capturePositionMode; }
			set { _capturePositionMode = value; }
		}

		/// <summary>
		/// Occurs when the <see cref="Zoom"/> changes.
		/// </summary>
		public event EventHandler ZoomChanged;

		/// <summary>
		/// Gets or sets the zoom.
		/// </summary>
		/// <value>The zoom.</value>
		public Int32 Zoom
		{
			get { return _zoom; }
			set
			{
				// No range check is made here. The menu offers only 1 to 32.
				_zoom = value;
				UpdateInfoLabel( );
				if ( ZoomChanged != null )
				{
					ZoomChanged( this, EventArgs.Empty );
				}
			}
		}

		/// <summary>
		/// Gets or sets the position.
		/// </summary>
		/// <value>The position.</value>
		public Point Position
		{
			get { return _position; }
			set
			{
				_position = value;
				UpdateInfoLabel( );
				// Refresh repaints immediately, so every assignment, even of the same value,
				// captures the screen again.
				Refresh( );
			}
		}

		/// <summary>
		/// Gets or sets a value indicating whether [capture position from cursor].
		/// </summary>
		/// <value>
		/// 	<c>true</c> if [capture position from cursor]; otherwise, <c>false</c>.
		/// </value>
		public bool CapturePositionFromCursor
		{
			get { return _capturePositionFromCursor; }
			set { _capturePositionFromCursor = value; }
		}

		/// <summary>
		/// Gets or sets a value indicating whether [auto update].
		/// </summary>
		/// <value><c>true</c> if [auto update]; otherwise, <c>false</c>.</value>
		public bool AutoUpdate
		{
			get { return _autoUpdate; }
			set { _autoUpdate = value; }
		}

		/// <summary>
		/// Gets or sets the select region cursor.
		/// </summary>
		/// <value>The select region cursor.</value>
		public Cursor SelectRegionCursor
		{
			get { return _selectRegionCursor; }
			set { _selectRegionCursor = value; }
		}

		/// <summary>
		/// Gets or sets the default cursor.
		/// </summary>
		/// <value>The default cursor.</value>
		private Cursor DefaultCursor
		{
			get { return _defaultCursor; }
			set { _defaultCursor = value; }
		}

		/// <summary>
		/// Raises the <see cref="E:System.Windows.Forms.Control.Paint"/> event.
		/// </summary>
		/// <param name="e">A <see cref="System.Windows.Forms.PaintEventArgs"/> that contains the event data.</param>
		protected override void OnPaint( PaintEventArgs e )
		{
			base.OnPaint( e );

			Graphics g = e.Graphics;

			g.SmoothingMode = SmoothingMode.None;
			// Nearest neighbour keeps each screen pixel a sharp Zoom-by-Zoom block when scaled
			// below.
			g.InterpolationMode = InterpolationMode.NearestNeighbor;

			if ( Enabled )
			{
				using ( Bitmap bitmap = new Bitmap( Width, Height ) )
				{
					using ( Graphics memoryGraphics = Graphics.FromImage( bitmap ) )
					{
						memoryGraphics.SmoothingMode = SmoothingMode.None;

						// Copy part of screen into bitmap
						Size size = GetRealSize( );
						// This must stay in step with GetCaptureDesctopRect so the highlight frame
						// outlines exactly what is magnified.
						int x = Position.X - size.Width / 2;
						int y = Position.Y - size.Height / 2;

						// Only the part on the screen: X11 refuses to copy beyond its edge
						Rectangle source = Rectangle.Intersect( new Rectangle( x, y, size.Width, size.Height ), SystemInformation.VirtualScreen );
						// The copy lands at its offset inside the bitmap, so off-screen parts stay
						// unfilled and the cross stays centred. With x = -10, source.X is 0 and
						// the destination X is 10.
						if ( !source.IsEmpty )
							memoryGraphics.CopyFromScreen( source.X, source.Y, source.X - x, source.Y - y, source.Size, CopyPixelOperation.SourceCopy );

						// Draw small cross
						int halfImageWidth = size.Width / 2;
						int halfImageHeight = size.Height / 2;
						Pen smallCrossPen = new Pen( Color.FromArgb( 50, Color.Red ), 1 );

						memoryGraphics.DrawLine( smallCrossPen, halfImageWidth - 5, halfImageHeight,
							halfImageWidth + 5, halfImageHeight );
						memoryGraphics.DrawLine( smallCrossPen, halfImageWidth, halfImageHeight - 5,
							halfImageWidth, halfImageHeight + 5 );
						smallCrossPen.Dispose( );

						// Draw zoom
						g.ScaleTransform( Zoom, Zoom, MatrixOrder.Prepend );
						g.DrawImage( bitmap, 0, 0 );
					}
				}
			}
		}

		/// <summary>
		/// Timers the capture_ tick.
		/// </summary>
		/// <param name="sender">The sender.</param>
		/// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
		private void timerCapture_Tick( object sender, EventArgs e )
		{
			if ( AutoUpdate )
			{
				if ( CapturePositionFromCursor )
				{
					Point pt;
					GetCursorPos( out pt );
					Position = pt;
				}
				else
				{
					// The same value is reassigned only to run the setter, so a locked position
					// still shows live screen content.
					Position = Position;
				}
			}
		}

		/// <summary>
		/// Contexts the menu strip zoom_ opening.
		/// </summary>
		/// <param name="sender">The sender.</param>
		/// <param name="e">The <see cref="System.ComponentModel.CancelEventArgs"/> instance containing the event data.</param>
		private void contextMenuStripZoom_Opening( object sender, CancelEventArgs e )
		{
			toolStripMenuItemZoom1x.Checked = false;
			toolStripMenuItemZoom2x.Checked = false;
			toolStripMenuItemZoom4x.Checked = false;
			toolStripMenuItemZoom8x.Checked = false;
			toolStripMenuItemZoom16x.Checked = false;
			toolStripMenuItemZoom32x.Checked = false;
			switch ( Zoom )
			{
				case 1:
					toolStripMenuItemZoom1x.Checked = true;
					break;
				case 2:
					toolStripMenuItemZoom2x.Checked = true;
					break;
				case 4:
					toolStripMenuItemZoom4x.Checked = true;
					break;
				case 8:
					toolStripMenuItemZoom8x.Checked = true;
					break;
				case 16:
					toolStripMenuItemZoom16x.Checked = true;
					break;
				case 32:
					toolStripMenuItemZoom32x.Checked = true;
					break;
			}

			// Lock shows checked when the position is not taken from the cursor.
			lockToolStripMenuItem.Checked = !CapturePositionFromCursor;
		}

		/// <summary>
		/// Handles the Click event of the toolStripMenuItemZoom1x control.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
		private void toolStripMenuItemZoom1x_Click( object sender, EventArgs e )
		{
			Zoom = 1;
		}

		/// <summary>
		/// Handles the Click event of the toolStripMenuItemZoom2x control.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
		private void toolStripMenuItemZoom2x_Click( object sender, EventArgs e )
		{
			Zoom = 2;
		}

		/// <summary>
		/// Handles the Click event of the toolStripMenuItemZoom4x control.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
		private void toolStripMenuItemZoom4x_Click( object sender, EventArgs e )
		{
			Zoom = 4;
		}

		/// <summary>
		/// Handles the Click event of the toolStripMenuItemZoom8x control.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
		private void toolStripMenuItemZoom8x_Click( object sender, EventArgs e )
		{
			Zoom = 8;
		}

		/// <summary>
		/// Handles the Click event of the toolStripMenuItemZoom16x control.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
		private void toolStripMenuItemZoom16x_Click( object sender, EventArgs e )
		{
			Zoom = 16;
		}

		/// <summary>
		/// Handles the Click event of the toolStripMenuItemZoom32x control.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
		private void toolStripMenuItemZoom32x_Click( object sender, EventArgs e )
		{
			Zoom = 32;
		}

		/// <summary>
		/// Updates the info label.
		/// </summary>
		protected virtual void UpdateInfoLabel( )
		{
			labelZoom.Text = string.Format( "{0}x ({1},{2})", Zoom, Position.X, Position.Y );
		}

		/// <summary>
		/// Handles the MouseDown event of the MagnifierControl control.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="System.Windows.Forms.MouseEventArgs"/> instance containing the event data.</param>
		private void MagnifierControl_MouseDown( object sender, MouseEventArgs e )
		{
			if ( e.Button == MouseButtons.Left )
			{
				// Capturing the mouse keeps move and up events arriving while dragging outside the
				// control, and those handlers test Capture.
				Capture = true;
				// This stops the timer from overwriting the dragged position with the cursor
				// position.
				CapturePositionFromCursor = false;
				Point screenPt = PointToScreen( e.Location );
				Position = screenPt;

				if ( SelectRegionCursor != null )
				{
					// The cursor is saved here so mouse up can restore it.
					DefaultCursor = Cursor;
					Cursor = SelectRegionCursor;
				}

				// This is cleared first so no stale rectangle is erased later.
				preCaptureDesctopRect = Rectangle.Empty;
				DrawHighlightRect( );
			}
		}

		/// <summary>
		/// Erases the highlight rect.
		/// </summary>
		private void EraseHighlightRect( )
		{
			// Reversible frames invert the screen, so drawing the same rectangle again removes it.
			// This must use the exact rectangle last drawn.
			if ( preCaptureDesctopRect != Rectangle.Empty )
			{
				ControlPaint.DrawReversibleFrame( preCaptureDesctopRect, Color.Black, FrameStyle.Dashed );
			}
		}

		/// <summary>
		/// Draws the highlight rect.
		/// </summary>
		private void DrawHighlightRect( )
		{
			preCaptureDesctopRect = GetCaptureDesctopRect( );
			// The frame is grown by 4 pixels on each side so it lies outside the magnified area
			// and is not captured itself.
			preCaptureDesctopRect.Inflate( 4, 4 );
			ControlPaint.DrawReversibleFrame( preCaptureDesctopRect, Color.Black, FrameStyle.Dashed );
		}

		/// <summary>
		/// Handles the MouseMove event of the MagnifierControl control.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="System.Windows.Forms.MouseEventArgs"/> instance containing the event data.</param>
		private void MagnifierControl_MouseMove( object sender, MouseEventArgs e )
		{
			if ( e.Button == MouseButtons.Left && Capture )
			{
				// Erase must come before Position changes, because DrawHighlightRect recomputes
				// the rectangle from Position.
				EraseHighlightRect( );
				Point screenPt = PointToScreen( e.Location );
				Position = screenPt;
				DrawHighlightRect( );
			}
		}

		/// <summary>
		/// Handles the MouseUp event of the MagnifierControl control.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="System.Windows.Forms.MouseEventArgs"/> instance containing the event data.</param>
		private void MagnifierControl_MouseUp( object sender, MouseEventArgs e )
		{
			if ( e.Button == MouseButtons.Left && Capture )
			{
				// The frame is erased without a redraw, so none remains after the drag.
				EraseHighlightRect( );
				Point screenPt = PointToScreen( e.Location );
				Position = screenPt;

				if ( SelectRegionCursor != null )
				{
					Cursor = DefaultCursor;
				}
			}
		}

		/// <summary>
		/// Handles the Click event of the lockToolStripMenuItem control.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
		private void lockToolStripMenuItem_Click( object sender, EventArgs e )
		{
			// CheckOnClick has already toggled Checked before Click fires, so this reads the new
			// state.
			CapturePositionFromCursor = !lockToolStripMenuItem.Checked;
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if ( disposing && ( components != null ) )
			{
				components.Dispose( );
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent( )
		{
			components = new System.ComponentModel.Container( );
			timerCapture = new System.Windows.Forms.Timer( components );
			contextMenuStripZoom = new System.Windows.Forms.ContextMenuStrip( components );
			toolStripMenuItemZoom1x = new System.Windows.Forms.ToolStripMenuItem( );
			toolStripMenuItemZoom2x = new System.Windows.Forms.ToolStripMenuItem( );
			toolStripMenuItemZoom4x = new System.Windows.Forms.ToolStripMenuItem( );
			toolStripMenuItemZoom8x = new System.Windows.Forms.ToolStripMenuItem( );
			toolStripMenuItemZoom16x = new System.Windows.Forms.ToolStripMenuItem( );
			toolStripMenuItemZoom32x = new System.Windows.Forms.ToolStripMenuItem( );
			labelZoom = new System.Windows.Forms.Label( );
			toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator( );
			lockToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem( );
			contextMenuStripZoom.SuspendLayout( );
			SuspendLayout( );

			timerCapture.Enabled = true;
			timerCapture.Tick += new EventHandler( this.timerCapture_Tick );

			contextMenuStripZoom.Items.AddRange( new System.Windows.Forms.ToolStripItem[ ] {
				toolStripMenuItemZoom1x,
				toolStripMenuItemZoom2x,
				toolStripMenuItemZoom4x,
				toolStripMenuItemZoom8x,
				toolStripMenuItemZoom16x,
				toolStripMenuItemZoom32x,
				toolStripSeparator1,
				lockToolStripMenuItem} );
			contextMenuStripZoom.Name = "contextMenuStrip1";
			contextMenuStripZoom.Size = new System.Drawing.Size( 153, 186 );
			contextMenuStripZoom.Opening += new System.ComponentModel.CancelEventHandler( this.contextMenuStripZoom_Opening );
			// 
			// toolStripMenuItemZoom1x
			// 
			toolStripMenuItemZoom1x.Name = "toolStripMenuItemZoom1x";
			toolStripMenuItemZoom1x.Size = new System.Drawing.Size( 103, 22 );
			toolStripMenuItemZoom1x.Text = "1x";
			toolStripMenuItemZoom1x.Click += new System.EventHandler( this.toolStripMenuItemZoom1x_Click );
			// 
			// toolStripMenuItemZoom2x
			// 
			toolStripMenuItemZoom2x.Name = "toolStripMenuItemZoom2x";
			toolStripMenuItemZoom2x.Size = new System.Drawing.Size( 103, 22 );
			toolStripMenuItemZoom2x.Text = "2x";
			toolStripMenuItemZoom2x.Click += new System.EventHandler( this.toolStripMenuItemZoom2x_Click );
			// 
			// toolStripMenuItemZoom4x
			// 
			toolStripMenuItemZoom4x.Name = "toolStripMenuItemZoom4x";
			toolStripMenuItemZoom4x.Size = new System.Drawing.Size( 103, 22 );
			toolStripMenuItemZoom4x.Text = "4x";
			toolStripMenuItemZoom4x.Click += new System.EventHandler( this.toolStripMenuItemZoom4x_Click );
			// 
			// toolStripMenuItemZoom8x
			// 
			toolStripMenuItemZoom8x.Name = "toolStripMenuItemZoom8x";
			toolStripMenuItemZoom8x.Size = new System.Drawing.Size( 103, 22 );
			toolStripMenuItemZoom8x.Text = "8x";
			toolStripMenuItemZoom8x.Click += new System.EventHandler( this.toolStripMenuItemZoom8x_Click );
			// 
			// toolStripMenuItemZoom16x
			// 
			toolStripMenuItemZoom16x.Name = "toolStripMenuItemZoom16x";
			toolStripMenuItemZoom16x.Size = new System.Drawing.Size( 103, 22 );
			toolStripMenuItemZoom16x.Text = "16x";
			toolStripMenuItemZoom16x.Click += new System.EventHandler( this.toolStripMenuItemZoom16x_Click );
			// 
			// toolStripMenuItemZoom32x
			// 
			toolStripMenuItemZoom32x.Name = "toolStripMenuItemZoom32x";
			toolStripMenuItemZoom32x.Size = new System.Drawing.Size( 103, 22 );
			toolStripMenuItemZoom32x.Text = "32x";
			toolStripMenuItemZoom32x.Click += new System.EventHandler( this.toolStripMenuItemZoom32x_Click );
			// 
			// labelZoom
			// 
			labelZoom.AutoSize = true;
			labelZoom.BackColor = System.Drawing.Color.Transparent;
			labelZoom.Font = new System.Drawing.Font( "Microsoft Sans Serif", 6.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ( ( System.Byte ) ( 204 ) ) );
			labelZoom.ForeColor = System.Drawing.Color.Lime;
			labelZoom.Location = new System.Drawing.Point( 3, 0 );
			labelZoom.Name = "labelZoom";
			labelZoom.Size = new System.Drawing.Size( 15, 12 );
			labelZoom.TabIndex = 1;
			labelZoom.Text = "4x";
			// 
			// toolStripSeparator1
			// 
			toolStripSeparator1.Name = "toolStripSeparator1";
			toolStripSeparator1.Size = new System.Drawing.Size( 149, 6 );
			// 
			// lockToolStripMenuItem
			// 
			lockToolStripMenuItem.CheckOnClick = true;
			lockToolStripMenuItem.Name = "lockToolStripMenuItem";
			lockToolStripMenuItem.Size = new System.Drawing.Size( 152, 22 );
			lockToolStripMenuItem.Text = "Lock";
			lockToolStripMenuItem.Click += new System.EventHandler( this.lockToolStripMenuItem_Click );
			// 
			// MagnifierControl
			// 
			AutoScaleDimensions = new System.Drawing.SizeF( 6F, 13F );
			AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			BackColor = System.Drawing.Color.Black;
			ContextMenuStrip = contextMenuStripZoom;
			Controls.Add( labelZoom );
			DoubleBuffered = true;
			Name = "MagnifierControl";
			Size = new System.Drawing.Size( 128, 128 );
			MouseDown += new System.Windows.Forms.MouseEventHandler( this.MagnifierControl_MouseDown );
			MouseMove += new System.Windows.Forms.MouseEventHandler( this.MagnifierControl_MouseMove );
			MouseUp += new System.Windows.Forms.MouseEventHandler( this.MagnifierControl_MouseUp );
			contextMenuStripZoom.ResumeLayout( false );
			ResumeLayout( false );
			PerformLayout( );
		}

		private System.Windows.Forms.Timer timerCapture;
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.ContextMenuStrip contextMenuStripZoom;
		private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemZoom1x;
		private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemZoom2x;
		private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemZoom4x;
		private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemZoom8x;
		private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemZoom16x;
		private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemZoom32x;
		private System.Windows.Forms.Label labelZoom;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
		private System.Windows.Forms.ToolStripMenuItem lockToolStripMenuItem;

		#endregion Component Designer generated code
	}
}
