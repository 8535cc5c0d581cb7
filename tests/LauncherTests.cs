/*
 * Drives the launcher from start to end on the test thread. Run invokes b4p's private Main and
 * acts from Application.Idle once the message loop is up. At that moment it copies htControls,
 * because closing the program empties the table. Tests press controls through the protected
 * OnClick, set and read settings in the registry key, and check images by a single pixel. Parallel
 * runs are off because every test shares the registry, the environment and the Application state.
 */
using System;
using System.Collections;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Dbasic;
using Dbasic.EnhancedControls;
using Microsoft.Win32;
using Xunit;
using Timer = System.Windows.Forms.Timer;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts the launcher as Main does, with its settings in the registry key of _globals, and acts
// once the form is shown. HKEY_CURRENT_USER lies in the HOME that the test command gives; HKEY_LOCAL_MACHINE
// in a temporary folder.
public class LauncherTests
{
	/// <summary>
	/// The constructor deletes this key, so each test starts with no settings, which is the
	/// first-start case.
	/// </summary>
	const string Key = "Software\\CyvoVik\\DualBOOT";
	/// <summary>
	/// This folder is static, so one registry folder serves every test, while the profiles are
	/// written again for each test's fresh folders.
	/// </summary>
	static readonly string registryFolder = Temporary();
	readonly string sdMemory = Temporary(), moviNand = Temporary();
	b4p program;
	Hashtable controls; // as they were when the form was shown
	string dialog;

	public LauncherTests()
	{
		Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", registryFolder);
		// Passing false means no exception is thrown when the key does not exist yet.
		Microsoft.Win32.Registry.CurrentUser.DeleteSubKeyTree(Key, false);
		Profile("SDMemory", sdMemory);
		Profile("moviNAND", moviNand);
	}

	static string Temporary()
	{
		return Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName())).FullName;
	}

	// a storage profile whose folder holds a boot loader that leaves a mark when started
	static void Profile(string name, string folder)
	{
		using (RegistryKey k = Microsoft.Win32.Registry.LocalMachine.CreateSubKey("System\\StorageManager\\Profiles\\" + name))
			k.SetValue("Folder", folder.TrimStart('/'));
		// $0 is the script's own path, so running it creates haret.exe.started beside it. The
		// chmod below is needed because the file is started directly, without a shell.
		File.WriteAllText(Path.Combine(folder, "haret.exe"), "#!/bin/sh\ntouch \"$0.started\"\n");
		Process.Start("chmod", "+x " + Path.Combine(folder, "haret.exe")).WaitForExit();
	}

	static bool Booted(string folder)
	{
		// When no mark appears, SpinUntil gives up after 3000 ms, so each false result costs a
		// three-second wait.
		return SpinWait.SpinUntil(() => File.Exists(Path.Combine(folder, "haret.exe.started")), 3000);
	}

	static void Set(string name, object value)
	{
		using (RegistryKey k = Microsoft.Win32.Registry.CurrentUser.CreateSubKey(Key)) k.SetValue(name, value);
	}

	static object Get(string name)
	{
		// OpenSubKey returns null for a missing key. Call this only after the program or Set has
		// created the key.
		return Microsoft.Win32.Registry.CurrentUser.OpenSubKey(Key).GetValue(name);
	}

	// Starts the program as Main does, runs onShown once its form is up, and returns when the program has ended.
	void Run(Action onShown)
	{
		Exception failure = null;
		EventHandler idle = null;
		idle = delegate
		{
			// The handler removes itself first, so onShown runs once even though Idle fires again
			// and again.
			Application.Idle -= idle;
			program = ((CEnhancedForm) Application.OpenForms[0]).program;
			controls = (Hashtable) program.htControls.Clone();
			try { onShown(); }
			catch (Exception e) { failure = e; program.mainForm.Close(); }
		};
		Application.Idle += idle;
		// a program that does not end is closed, dialogs first, and the test fails
		Timer guard = new Timer { Interval = 20000, Enabled = true };
		guard.Tick += delegate
		{
			guard.Enabled = false;
			failure = new TimeoutException("the program did not end");
			// OpenForms is copied first because closing a form changes it during the loop.
			foreach (Form f in new ArrayList(Application.OpenForms)) f.Close();
		};
		// This call blocks until the message loop ends, so onShown and every timer run inside it
		// on this thread.
		typeof(b4p).GetMethod("Main", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, new object[] { new string[0] });
		// Disposing the guard keeps it from firing during a later test's loop.
		guard.Dispose();
		if (failure != null) throw new Exception("failed while running", failure);
	}

	object Control(string name)
	{
		// Reads the snapshot, so controls can still be reached after closing has emptied
		// htControls.
		return controls[name];
	}

	void Click(string name)
	{
		// Unlike PerformClick, OnClick exists on every Control, so it clicks picture boxes as well
		// as buttons.
		typeof(Control).GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(Control(name), new object[] { EventArgs.Empty });
	}

	Timer Timer1
	{
		get { return (Timer) Control("__main_timer1"); }
	}

	// whether the image shows the file: the placeholders are flat fills
	bool Shows(string image, string file)
	{
		// Only pixel (1,1) is compared, so two placeholders with the same colour cannot be told
		// apart.
		using (Bitmap expected = new Bitmap(Path.Combine(program.b4pdir, file)))
			return ((Bitmap) ((PictureBox) Control(image)).Image).GetPixel(1, 1) == expected.GetPixel(1, 1);
	}

	// answers the next dialog, keeping its text
	void Answer(string button, Action whileOpen)
	{
		// The dialog is modal and Click blocks inside it, so this timer ticks in the dialog's own
		// loop.
		Timer poll = new Timer { Interval = 100, Enabled = true };
		poll.Tick += delegate
		{
			foreach (Form f in Application.OpenForms)
				if (!(f is CEnhancedForm))
				{
					poll.Dispose();
					dialog = (string) f.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(f);
					// whileOpen sees the program's state while the dialog is still open.
					whileOpen();
					foreach (Control c in f.Controls)
						if (c.Text == button) ((Button) c).PerformClick();
					// The poll is already disposed, so only the first dialog is answered.
					return;
				}
		};
	}

	[Fact]
	public void FirstStartWritesTheDefaultsAndCountsDown()
	{
		Run(delegate
		{
			// The registry returns DWords as boxed ints, which Equal compares by value.
			Assert.Equal(new object[] { 1, 0, 1 }, new[] { Get("AutoBootEnabled"), Get("FastBootEnabled"), Get("AutoBootAndroid") });
			Assert.True(Shows("__main_imgcheckauto", "checkbtn-on.jpg") && Shows("__main_imgcheckfast", "checkbtn-off.jpg"));
			Assert.True(Shows("__main_imgradioandroid", "radiobtn-on.jpg") && Shows("__main_imgradiowm", "radiobtn-off.jpg"));
			Assert.True(Timer1.Enabled && Timer1.Interval == 1000 && ((Control) Control("__main_imageprogress")).Visible);
			Assert.True(Shows("__main_imageprogress", "runcc_progress-10.bmp"));
			program.mainForm.Close();
		});
	}

	[Theory]
	[InlineData(1, "Booting Android")]
	[InlineData(0, "Booting Windows")]
	public void AutomaticBootCountsDownAndBootsTheTarget(int android, string status)
	{
		Set("FastBootEnabled", 1);
		Set("AutoBootAndroid", android);
		string shown = "";
		Run(delegate
		{
			Assert.True(Shows("__main_imageprogress", "runcc_progress-03.bmp"));
			// This handler was added after the program's own Tick handler, so it runs after that
			// handler and sees the image the program has just set. With fast boot the countdown
			// runs 03, 02, 01, and then it boots.
			Timer1.Tick += delegate
			{
				for (int n = 1; n < 3; n++)
					if (Shows("__main_imageprogress", "runcc_progress-0" + n + ".bmp")) shown += n;
			};
		});
		Assert.Equal("21", shown); // the last tick boots and ends the program
		Assert.Equal(status, ((Label) Control("__main_labelstatus")).Text);
		// With no StorageBootMode set, Android boots from moviNAND.
		Assert.Equal(android == 1, Booted(moviNand));
	}

	[Theory]
	[InlineData(1)]
	[InlineData(0)]
	public void BootAndroidNowStartsTheBootLoaderOfTheChosenProfile(int storageBootMode)
	{
		Set("StorageBootMode", storageBootMode);
		Run(delegate { Click("__main_btnbootandroid"); });
		Assert.Equal("Booting Android", ((Label) Control("__main_labelstatus")).Text);
		Assert.False(((Form) Control("__main_genylauncher")).TopMost || ((Control) Control("__main_imageprogress")).Visible);
		Assert.Equal(storageBootMode == 1, Booted(sdMemory));
		Assert.Equal(storageBootMode != 1, Booted(moviNand));
	}

	[Fact]
	public void BootWindowsNowStopsTheCountdownAndEnds()
	{
		Run(delegate { Click("__main_btnbootwindows"); });
		Assert.Equal("Booting Windows", ((Label) Control("__main_labelstatus")).Text);
		// Both Booted checks wait their full three seconds here.
		Assert.False(Timer1.Enabled || Booted(sdMemory) || Booted(moviNand));
	}

	[Fact]
	public void AutoBootTurnsOffWithFastBootAndTheCountdownAndOnAgain()
	{
		Set("FastBootEnabled", 1);
		Run(delegate
		{
			((Label) Control("__main_labelstatus")).Text = "status";
			Click("__main_btnautoboot");
			Assert.Equal(new object[] { 0, 0 }, new[] { Get("AutoBootEnabled"), Get("FastBootEnabled") });
			Assert.True(Shows("__main_imgcheckauto", "checkbtn-off.jpg") && Shows("__main_imgcheckfast", "checkbtn-off.jpg"));
			Assert.False(Timer1.Enabled || ((Control) Control("__main_imageprogress")).Visible);
			Assert.Equal("", ((Label) Control("__main_labelstatus")).Text);
			Click("__main_imgcheckauto");
			Assert.Equal(1, Get("AutoBootEnabled"));
			Assert.True(Shows("__main_imgcheckauto", "checkbtn-on.jpg"));
			program.mainForm.Close();
		});
	}

	[Fact]
	public void FastBootTurnsOnOnlyWithAutoBootAndOffStopsTheCountdown()
	{
		Run(delegate
		{
			Click("__main_btnfastboot");
			Assert.Equal(1, Get("FastBootEnabled"));
			Assert.True(Shows("__main_imgcheckfast", "checkbtn-on.jpg") && Timer1.Enabled);
			Click("__main_imgcheckfast");
			Assert.Equal(0, Get("FastBootEnabled"));
			Assert.False(Shows("__main_imgcheckfast", "checkbtn-on.jpg") || Timer1.Enabled);
			// This changes the registry directly, behind the form, and the next click reads it
			// from there.
			Set("AutoBootEnabled", 0);
			Click("__main_btnfastboot");
			Assert.Equal(0, Get("FastBootEnabled"));
			program.mainForm.Close();
		});
	}

	[Fact]
	public void AutoBootTargetFollowsTheRadioButtons()
	{
		Run(delegate
		{
			// The clicks alternate the target, Windows, Android, Windows, Android, so each one
			// changes it; "imgradiowm" does not end in "android".
			foreach (string control in new[] { "__main_btnautowindows", "__main_imgradioandroid", "__main_imgradiowm", "__main_btnautoandroid" })
			{
				bool toAndroid = control.EndsWith("android");
				Click(control);
				Assert.Equal(toAndroid ? 1 : 0, Get("AutoBootAndroid"));
				Assert.True(Shows("__main_imgradioandroid", toAndroid ? "radiobtn-on.jpg" : "radiobtn-off.jpg"));
				Assert.True(Shows("__main_imgradiowm", toAndroid ? "radiobtn-off.jpg" : "radiobtn-on.jpg"));
			}
			program.mainForm.Close();
		});
	}

	[Fact]
	public void AnErrorPausesTheTimersAndYesGoesOn()
	{
		bool pausedWhileOpen = true;
		Run(delegate
		{
			// Loading an image from the empty folder fails inside the sub and raises the error
			// dialog.
			program.b4pdir = Temporary(); // holds no images
			Answer("Yes", delegate { pausedWhileOpen = !Timer1.Enabled; });
			Click("__main_btnautowindows");
			Assert.True(Timer1.Enabled && !program.quitFlag);
			program.mainForm.Close();
		});
		Assert.Contains("An error occurred on sub __main_radiowindowsenable", dialog);
		Assert.True(pausedWhileOpen);
	}

	[Fact]
	public void AProfileWithoutTheBootLoaderIsAnErrorAndNoEnds()
	{
		// Without the boot loader, starting it fails.
		File.Delete(Path.Combine(moviNand, "haret.exe"));
		Run(delegate
		{
			Answer("No", delegate { });
			Click("__main_btnbootandroid");
		});
		Assert.Contains("An error occurred on sub __main_bootandroid", dialog);
		Assert.True(program.quitFlag);
	}

	[Fact]
	public void ClosingStopsTheTimersAndDisposesTheControls()
	{
		Run(delegate { program.mainForm.Close(); });
		Assert.False(Timer1.Enabled);
		Assert.True(((Control) Control("__main_btnbootandroid")).IsDisposed);
		// Closing empties the table, which is why Control reads the snapshot.
		Assert.Empty(program.htControls);
	}
}
