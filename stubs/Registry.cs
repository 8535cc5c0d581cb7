// Stand-in for the outside library Registry, which no registry serves: only the members that b4p calls.
// It hands on to Microsoft.Win32.Registry, which Mono keeps in files.
using Microsoft.Win32;
namespace Registry
{
	public class Registry
	{
		private RegistryKey root;
		public void RootKey(RegistryHive hive)
		{
			root = RegistryKey.OpenBaseKey(hive, RegistryView.Default);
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
