namespace TryGdiPlus
{
	using System;
	using System.Diagnostics;
	using System.Runtime.InteropServices;
	using System.Windows.Forms;

	/// <summary>
	/// Helper for creating cursors from files.
	/// </summary>
	public static class CursorUtil
	{
		/// <param name="filename">The name of the cursor file.</param>
		[DllImport("User32.dll", CharSet = CharSet.Unicode)]
		private static extern IntPtr LoadCursorFromFile(string filename);

		/// <summary>
		/// Creates the specified cursor file.
		/// </summary>
		/// <param name="filename">The name of the cursor file.</param>
		/// <returns>If success, the new <see cref="Cursor"/> instance. Otherwise, <b>null</b>.</returns>
		public static Cursor Create(string filename)
		{
			IntPtr handle;
			Cursor cursor = null;

			try
			{
				handle = LoadCursorFromFile(filename);
				if (!IntPtr.Zero.Equals(handle))
				{
					cursor = new Cursor(handle);
				}
				else
				{
					// Thrown only to reach the catch below, so a failed load and any exception
					// from the call both end in a trace line and a null return. Callers never see
					// an exception.
					throw new ApplicationException("Could not create cursor from file " + filename);
				}
			}
			catch (Exception exception)
			{
				Trace.WriteLine(exception, "CursorUtil");
			}

			return cursor;
		}
	}
}
