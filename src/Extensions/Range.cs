using System;
using System.Globalization;
using System.ComponentModel;
using System.ComponentModel.Design;

namespace TryGdiPlus.Extensions
{
	/// <summary>
	/// Range representes a structure that stores range
	/// </summary>
	[Serializable]
	public struct Range
	{
		/// <summary>
		/// Gets a <see cref="Range"/> that has zero Start and End values.
		/// </summary>
		public static readonly Range Empty;

		/// <summary>
		/// Both default to zero, which is what Empty and IsEmpty mean. Nothing enforces Start &lt;=
		/// End.
		/// </summary>
		private int _start;
		private int _end;

		
		/// <summary>
		/// Initializes a new instance of the <see cref="Range"/> class from Start and End values.
		/// </summary>
		/// <param name="start">The range start.</param>
		/// <param name="end">The range End.</param>
		public Range(int start, int end)
		{
			_start = start;
			_end = end;
		}

		/// <summary>
		/// Performs addition of two <see cref='TryGdiPlus.Extensions.Range'/> objects.
		/// </summary>
		/// <param name="sz1"><see cref="TryGdiPlus.Extensions.Range"/> on the left hand of the operator.</param>
		/// <param name="sz2"><see cref="TryGdiPlus.Extensions.Range"/> on the right hand of the operator.</param>
		/// <returns>The addition of the specified <see cref="TryGdiPlus.Extensions.Range"/> objects.</returns>
		public static Range operator +(Range sz1, Range sz2)
		{
			return Range.Add(sz1, sz2);
		}

		/// <summary>
		/// Performs subtraction of two <see cref='TryGdiPlus.Extensions.Range'/> objects.
		/// </summary>
		/// <param name="sz1"><see cref="TryGdiPlus.Extensions.Range"/> on the left hand of the operator.</param>
		/// <param name="sz2"><see cref="TryGdiPlus.Extensions.Range"/> on the right hand of the operator.</param>
		/// <returns>The subtraction of the specified <see cref="TryGdiPlus.Extensions.Range"/> objects.</returns>
		public static Range operator -(Range sz1, Range sz2)
		{
			return Range.Subtract(sz1, sz2);
		}

		/// <summary>
		/// Tests whether two <see cref='TryGdiPlus.Extensions.Range'/> objects have the same Start and End.
		/// </summary>
		/// <returns>True if both Start and End are equal.</returns>
		public static bool operator ==(Range sz1, Range sz2)
		{
			// Compares through the properties, matching Equals field for field.
			return sz1.Start == sz2.Start && sz1.End == sz2.End;
		}

		/// <summary>
		/// Tests whether two <see cref='TryGdiPlus.Extensions.Range'/> objects differ.
		/// </summary>
		/// <returns>True if Start or End differ.</returns>
		public static bool operator !=(Range sz1, Range sz2)
		{
			return !(sz1 == sz2);
		}

		/// <summary>
		/// Gets a value indicating whether this <see cref="Range"/> is
		/// empty, that is both Start and End are zero.
		/// </summary>
		[Browsable(false)]
		public bool IsEmpty
		{
			get
			{
				return _start == 0 && _end == 0;
			}
		}

		/// <summary>
		/// Gets or sets the range start of this <see cref="Range"/>.
		/// </summary>
		public int Start
		{
			get
			{
				return _start;
			}
			set
			{
				_start = value;
			}
		}

		/// <summary>
		/// Gets or sets the range end of this <see cref="Range"/>.
		/// </summary>
		public int End
		{
			get
			{
				return _end;
			}
			set
			{
				_end = value;
			}
		}

		/// <summary>
		/// Performs addition of two <see cref='TryGdiPlus.Extensions.Range'/> objects.
		/// </summary>
		/// <param name="sz1"><see cref="TryGdiPlus.Extensions.Range"/> .</param>
		/// <param name="sz2"><see cref="TryGdiPlus.Extensions.Range"/> .</param>
		/// <returns>The addition of the specified <see cref="TryGdiPlus.Extensions.Range"/> objects.</returns>
		public static Range Add(Range sz1, Range sz2)
		{
			// Add is the span covering both ranges, not a sum. For example, (2,5) + (4,9) gives
			// (2,9), and the gap between disjoint ranges is included: (1,2) + (5,6) gives (1,6).
			return new Range(Math.Min(sz1.Start,sz2.Start), Math.Max(sz1.End, sz2.End));
		}

		/// <summary>
		/// Subtracts two <see cref='TryGdiPlus.Extensions.Range'/> objects.
		/// </summary>
		/// <param name="sz1"><see cref="TryGdiPlus.Extensions.Range"/> .</param>
		/// <param name="sz2"><see cref="TryGdiPlus.Extensions.Range"/>.</param>
		/// <returns>The difference of the specified <see cref="TryGdiPlus.Extensions.Range"/> objects.</returns>
		public static Range Subtract(Range sz1, Range sz2)
		{
			// Subtract is the overlap: (2,5) - (4,9) gives (4,5). Touching ranges such as (2,4)
			// and (4,9) give (4,4), not Empty. Disjoint ranges give Empty, which cannot be told
			// apart from a real (0,0) range.
			Range sz = new Range(Math.Max(sz1.Start, sz2.Start),Math.Min(sz1.End, sz2.End));
			if(sz.Start > sz.End)
				return Empty;

			return sz;
		}


		/// <summary>
		/// Specifies whether this <see cref="TryGdiPlus.Extensions.Range"/> contains the same coordinates as
		/// the specified <see cref="object"/>.
		/// </summary>
		public override bool Equals(object obj)
		{
			if (!(obj is Range))
				return false;

			Range comp = (Range)obj;

			return (comp._start == this._start) &&
				(comp._end == this._end);
		}

		/// <summary>
		/// Returns a hash code.
		/// </summary>
		public override int GetHashCode()
		{
			// Equal ranges hash alike. Mirrored ranges collide: (1,2) and (2,1) both give 3, and
			// any (n,n) gives 0.
			return _start ^ _end;
		}

		/// <summary>
		/// Converts this <see cref="TryGdiPlus.Extensions.Range"/> to a human readable string.
		/// </summary>
		public override string ToString()
		{
			// Formatted with the current culture, so the text is meant for display, not for
			// parsing back.
			return "{Start=" + _start.ToString(CultureInfo.CurrentCulture) +
				", End=" + _end.ToString(CultureInfo.CurrentCulture) + "}";
		}

	}
}
