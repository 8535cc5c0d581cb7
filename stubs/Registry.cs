// Stand-in for the outside library Registry, which no registry serves: only the members that b4p calls.
// It hands on to Microsoft.Win32.Registry, which Mono keeps in files.
using Microsoft.Win32;
namespace Registry
{
	public class Registry
	{
		private RegistryKey root;
		// 2147483649 is HKEY_CURRENT_USER, 2147483650 HKEY_LOCAL_MACHINE
		public void RootKey(uint hive)
		{
			root = RegistryKey.OpenBaseKey((RegistryHive) unchecked((int) hive), RegistryView.Default);
		}
		// null when the key or the value is missing
		public object GetValue(string key, string name)
		{
			using (RegistryKey k = root.OpenSubKey(key))
				return k == null ? null : k.GetValue(name);
		}
		public string GetString(string key, string name)
		{
			return (string) GetValue(key, name);
		}
		public void SetDWordValue(string key, string name, int value)
		{
			using (RegistryKey k = root.CreateSubKey(key))
				k.SetValue(name, value, RegistryValueKind.DWord);
		}
	}
}
