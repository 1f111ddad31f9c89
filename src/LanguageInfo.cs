namespace Language
{
	/// <summary>
	/// A language by the name that LanguageManager gives, e.g. "Chinese" or "English".
	/// </summary>
	public class LanguageInfo
	{
		public string Name;

		public LanguageInfo (string name)
		{
			Name = name;
		}
	}
}
