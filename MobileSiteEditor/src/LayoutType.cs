namespace MobileSiteEditor
{
	/// <summary>
	/// The three layout groups of the layout manager.
	/// </summary>
	public enum LayoutType
	{
		TEXT,
		IMAGE,
		MIX
	}
}
