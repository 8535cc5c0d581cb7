using System;
using System.Collections;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Reflection;
namespace Dbasic
{
	// the name-to-control table of b4p
	public class CHtControls : Hashtable
	{
	}
	// b4p only constructs its comparers
	public class CCompareNumbers
	{
	}
	public class Comparer
	{
	}
	public interface IStream
	{
		void Close();
	}
	public interface IEnhancedControl
	{
		void AddRunTimeEvent(string eventName, string subName);
	}

	public class CEnhancedObject
	{
		private b4p program;
		// object to name
		public Hashtable htShemotAzamim = new Hashtable();
		public CEnhancedObject(b4p program)
		{
			this.program = program;
		}
		/// <summary>
		/// The control that initialize registered as "__" + module + "_" + the name in lower case.
		/// </summary>
		public object GetControlStringOrRef(string module, string name)
		{
			return program.htControls["__" + module + "_" + name.ToLower(b4p.cul)];
		}
		/// <summary>
		/// Connects the .NET event eventName of the control to the sub subName of htSubs.
		/// </summary>
		public void AddRunTimeEvent(object control, string name, string eventName, string subName)
		{
			EventInfo ei = control.GetType().GetEvent(eventName);
			ei.AddEventHandler(control, Delegate.CreateDelegate(ei.EventHandlerType, new SubCaller((b4p.del0) program.htSubs[subName]), typeof(SubCaller).GetMethod("Run")));
		}
		/// <summary>
		/// Connects each of the events to the sub named after the control, "_" and the event in lower case,
		/// where initialize registered such a sub.
		/// </summary>
		public void AddEvents(object control, string name, params string[] eventNames)
		{
			foreach (string eventName in eventNames)
			{
				string subName = name + "_" + eventName.ToLower(b4p.cul);
				if (program.htSubs.ContainsKey(subName)) AddRunTimeEvent(control, name, eventName, subName);
			}
		}
		private class SubCaller
		{
			private b4p.del0 sub;
			public SubCaller(b4p.del0 sub)
			{
				this.sub = sub;
			}
			public void Run(object sender, EventArgs e)
			{
				sub();
			}
		}
	}

	public class Other
	{
		public Other(b4p program)
		{
		}
		public string GetStringFromObject(object o)
		{
			return Convert.ToString(o, b4p.cul); // "" for null
		}
		public Bitmap GetBitmapFromString(string path)
		{
			return new Bitmap(LocalPath(path));
		}
		public void Shell(string file, string args)
		{
			Process.Start(new ProcessStartInfo(LocalPath(file), args) { UseShellExecute = false });
		}
		// b4p builds its paths with "\", which becomes the platform's separator.
		private static string LocalPath(string path)
		{
			return path.Replace('\\', Path.DirectorySeparatorChar);
		}
	}
}
