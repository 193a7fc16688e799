// Stand-in for ScintillaNet, the Scintilla editor control: no package registry serves it, and its native
// Windows control does not run under Mono. It has only the members TryGdiPlus calls: an editable text area
// with a left margin that shows line numbers and, on each line that carries one, the marker's symbol; a
// click in a clickable margin raises MarginClick. Markers move with their lines as the text is edited. What
// only configures the real control (lexer language, styles, indicators, scrolling) is kept as a plain value.
namespace ScintillaNet
{
	using System;
	using System.Collections;
	using System.Collections.Generic;
	using System.ComponentModel;
	using System.Drawing;
	using System.Windows.Forms;

	/// <summary>
	/// The editor control.
	/// </summary>
	public class Scintilla : Control, ISupportInitialize
	{
		private readonly RichTextBox _textBox = new RichTextBox();
		private readonly Control _margin = new Control();
		private readonly List<MarkerInstance> _markerInstances = new List<MarkerInstance>();
		private string _lastText = string.Empty;

		public Scintilla()
		{
			// Setting ConfigurationManager.Language only stores the string here, so no syntax
			// colouring follows, unlike ScintillaNet, where it selects the lexer.
			ConfigurationManager = new ConfigurationManager();
			Margins = new MarginCollection();
			Scrolling = new Scrolling();
			// The font, size and character set of the styles are only stored here: the text area
			// always uses a 10-point monospace font, unlike ScintillaNet, which draws the text in
			// the style's font.
			Styles = new StyleCollection();
			Markers = new MarkerCollection();
			// Indicators are only stored and never drawn, unlike ScintillaNet, which draws them
			// over or under the text.
			Indicators = new IndicatorCollection();
			Lines = new LineCollection(this);
			_textBox.Dock = DockStyle.Fill;
			_textBox.BorderStyle = BorderStyle.None;
			_textBox.WordWrap = false;
			_textBox.AcceptsTab = true;
			_textBox.DetectUrls = false;
			_textBox.Font = new Font(FontFamily.GenericMonospace, 10F);
			_textBox.TextChanged += delegate { MoveMarkers(); _margin.Invalidate(); };
			_textBox.VScroll += delegate { _margin.Invalidate(); };
			_margin.Dock = DockStyle.Left;
			_margin.Paint += new PaintEventHandler(PaintMargin);
			_margin.MouseClick += new MouseEventHandler(ClickMargin);
			Controls.Add(_textBox);
			Controls.Add(_margin);
		}

		public event EventHandler<MarginClickEventArgs> MarginClick;

		public ConfigurationManager ConfigurationManager { get; private set; }

		public MarginCollection Margins { get; private set; }

		public Scrolling Scrolling { get; private set; }

		public StyleCollection Styles { get; private set; }

		public MarkerCollection Markers { get; private set; }

		public IndicatorCollection Indicators { get; private set; }

		public LineCollection Lines { get; private set; }

		public override string Text
		{
			get { return _textBox.Text; }
			set { _textBox.Text = value; }
		}

		/// <summary>
		/// Gets or sets the caret position.
		/// </summary>
		public int CurrentPos
		{
			get { return _textBox.SelectionStart; }
			set { _textBox.SelectionStart = value; }
		}

		public void BeginInit()
		{
		}

		public void EndInit()
		{
			_margin.Width = Margins.Margin0.Width + Margins.Margin1.Width;
		}

		internal List<Marker> MarkersOf(int line)
		{
			List<Marker> markers = new List<Marker>();
			foreach (MarkerInstance instance in _markerInstances)
				if (instance.LineNumber == line)
					markers.Add(instance.Marker);
			return markers;
		}

		internal MarkerInstance AddMarker(int line, Marker marker)
		{
			MarkerInstance instance = new MarkerInstance(this, marker, line);
			_markerInstances.Add(instance);
			_margin.Invalidate();
			return instance;
		}

		internal void DeleteAllMarkers(int line)
		{
			_markerInstances.RemoveAll(delegate(MarkerInstance instance) { return instance.LineNumber == line; });
			_margin.Invalidate();
		}

		/// <summary>
		/// As in Scintilla, markers below an edit move by the lines it adds or removes, and those on removed lines
		/// join the line where it starts.
		/// </summary>
		private void MoveMarkers()
		{
			string text = _textBox.Text;
			int start = 0;
			while (start < text.Length && start < _lastText.Length && text[start] == _lastText[start])
				start++;
			int line = text.Substring(0, start).Split('\n').Length - 1;
			int added = text.Split('\n').Length - _lastText.Split('\n').Length;
			foreach (MarkerInstance instance in _markerInstances)
				if (instance.LineNumber > line)
					instance.LineNumber = Math.Max(line, instance.LineNumber + added);
			_lastText = text;
		}

		private void PaintMargin(object sender, PaintEventArgs e)
		{
			e.Graphics.Clear(Styles.LineNumber.BackColor);
			int height = _textBox.Font.Height;
			for (int i = 0; i < Lines.Count; i++)
			{
				int y = _textBox.GetPositionFromCharIndex(_textBox.GetFirstCharIndexFromLine(i)).Y;
				Rectangle number = new Rectangle(0, y, Margins.Margin0.Width - 2, height);
				TextRenderer.DrawText(e.Graphics, (i + 1).ToString(), _textBox.Font, number, SystemColors.GrayText, TextFormatFlags.Right);
				foreach (Marker marker in MarkersOf(i))
				{
					Rectangle symbol = new Rectangle(Margins.Margin0.Width + 2, y + 1, height - 3, height - 3);
					using (Brush brush = new SolidBrush(marker.BackColor))
						e.Graphics.FillEllipse(brush, symbol);
					using (Pen pen = new Pen(marker.ForeColor))
						e.Graphics.DrawEllipse(pen, symbol);
				}
			}
		}

		private void ClickMargin(object sender, MouseEventArgs e)
		{
			Margin margin = e.X < Margins.Margin0.Width ? Margins.Margin0 : Margins.Margin1;
			if (margin.IsClickable && MarginClick != null)
			{
				int index = _textBox.GetLineFromCharIndex(_textBox.GetCharIndexFromPosition(new Point(0, e.Y)));
				MarginClick(this, new MarginClickEventArgs(Lines[index]));
			}
		}
	}

	/// <summary>
	/// A line of the editor; <see cref="Number"/> counts from 0.
	/// </summary>
	public class Line
	{
		private readonly Scintilla _scintilla;

		internal Line(Scintilla scintilla, int number)
		{
			_scintilla = scintilla;
			Number = number;
		}

		public int Number { get; private set; }

		public MarkerInstance AddMarker(int markerNumber)
		{
			return _scintilla.AddMarker(Number, _scintilla.Markers[markerNumber]);
		}

		public void DeleteAllMarkers()
		{
			_scintilla.DeleteAllMarkers(Number);
		}

		public List<Marker> GetMarkers()
		{
			return _scintilla.MarkersOf(Number);
		}
	}

	/// <summary>
	/// A marker placed on a line; it moves with its line as the text is edited.
	/// </summary>
	public class MarkerInstance
	{
		private readonly Scintilla _scintilla;

		internal MarkerInstance(Scintilla scintilla, Marker marker, int lineNumber)
		{
			_scintilla = scintilla;
			Marker = marker;
			LineNumber = lineNumber;
		}

		internal Marker Marker { get; private set; }

		internal int LineNumber { get; set; }

		public Line Line
		{
			get { return new Line(_scintilla, LineNumber); }
		}
	}

	/// <summary>
	/// The lines of the editor's text.
	/// </summary>
	public class LineCollection : IEnumerable<Line>
	{
		private readonly Scintilla _scintilla;

		internal LineCollection(Scintilla scintilla)
		{
			_scintilla = scintilla;
		}

		public int Count
		{
			get { return _scintilla.Text.Split('\n').Length; }
		}

		public Line this[int index]
		{
			get { return new Line(_scintilla, index); }
		}

		public IEnumerator<Line> GetEnumerator()
		{
			for (int i = 0; i < Count; i++)
				yield return this[i];
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}
	}

	public class MarginClickEventArgs : EventArgs
	{
		public MarginClickEventArgs(Line line)
		{
			Line = line;
		}

		public Line Line { get; private set; }
	}

	public enum MarkerSymbol
	{
		Circle
	}

	public enum CharacterSet
	{
		Russian = 204
	}

	/// <summary>
	/// A marker kind; its <see cref="Number"/> is its index in <see cref="Scintilla.Markers"/>.
	/// </summary>
	public class Marker
	{
		internal Marker(int number)
		{
			Number = number;
		}

		public int Number { get; private set; }

		public MarkerSymbol Symbol { get; set; }

		public Color BackColor { get; set; }

		public Color ForeColor { get; set; }
	}

	public class MarkerCollection
	{
		private readonly Dictionary<int, Marker> _markers = new Dictionary<int, Marker>();

		public Marker this[int number]
		{
			get
			{
				if (!_markers.ContainsKey(number))
					_markers[number] = new Marker(number);
				return _markers[number];
			}
		}
	}

	public class Indicator
	{
		public Color Color { get; set; }

		public bool IsDrawnUnder { get; set; }
	}

	public class IndicatorCollection
	{
		private readonly Dictionary<int, Indicator> _indicators = new Dictionary<int, Indicator>();

		public Indicator this[int number]
		{
			get
			{
				if (!_indicators.ContainsKey(number))
					_indicators[number] = new Indicator();
				return _indicators[number];
			}
		}
	}

	public class Margin
	{
		public int Width { get; set; }

		public bool IsClickable { get; set; }
	}

	/// <summary>
	/// Margin 0 shows the line numbers, margin 1 the markers.
	/// </summary>
	public class MarginCollection
	{
		public MarginCollection()
		{
			Margin0 = new Margin();
			Margin1 = new Margin { Width = 16 };
		}

		public Margin Margin0 { get; private set; }

		public Margin Margin1 { get; private set; }
	}

	public class Style
	{
		public CharacterSet CharacterSet { get; set; }

		public string FontName { get; set; }

		public float Size { get; set; }

		public Color BackColor { get; set; }
	}

	public class StyleCollection
	{
		public StyleCollection()
		{
			BraceBad = new Style();
			LineNumber = new Style { BackColor = SystemColors.Control };
		}

		public Style BraceBad { get; private set; }

		public Style LineNumber { get; private set; }
	}

	public class ConfigurationManager
	{
		public string Language { get; set; }
	}

	public class Scrolling
	{
		public int HorizontalWidth { get; set; }
	}
}
