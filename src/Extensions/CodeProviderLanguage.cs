namespace TryGdiPlus.Extensions
{
	/// <summary>
	/// Languages in which extensions can be written.
	/// </summary>
	public enum CodeProviderLanguage
	{
		/// <summary>
		/// C#.
		/// </summary>
		CSharp,

		/// <summary>
		/// Visual Basic.
		/// </summary>
		VisualBasic
	}
}
