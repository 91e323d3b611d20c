using System;
using Microsoft.Win32;

namespace MobileSiteEditor
{
	/// <summary>
	/// Reads and writes the program's values under HKEY_CURRENT_USER\Software\MobileSiteEditor
	/// (Mono keeps that key in a file under the user's home).
	/// </summary>
	public class ModifyRegistry
	{
		private const string SubKey = @"Software\MobileSiteEditor";

		/// <summary>
		/// Null when the key or the value is missing.
		/// </summary>
		public string Read(string KeyName)
		{
			using (RegistryKey key = Registry.CurrentUser.OpenSubKey(SubKey))
			{
				if (key == null)
					return null;
				object value = key.GetValue(KeyName);
				return value == null ? null : value.ToString();
			}
		}

		public void Write(string KeyName, string Value)
		{
			using (RegistryKey key = Registry.CurrentUser.CreateSubKey(SubKey))
				key.SetValue(KeyName, Value);
		}
	}
}
