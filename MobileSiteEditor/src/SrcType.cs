namespace MobileSiteEditor
{
	/// <summary>
	/// What the Ftp dialog uploads: the whole site or one file.
	/// </summary>
	public enum SrcType
	{
		PROJECT,
		FILE
	}
}
