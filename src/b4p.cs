/*
 * Builds a single full-screen form of image buttons that reads boot settings from the registry,
 * then either counts down with a timer and starts one of two boot paths, or waits for taps that
 * change those settings or boot at once. Main constructs the class, and the constructor runs
 * initialize, _globals and __main_app_start in that order, then the message loop. initialize
 * creates the controls and registers each sub by name. _globals sets the registry key paths and
 * the countdown start. __main_app_start creates the helper objects, fills in missing settings and
 * starts the countdown. The subs share var__main_n (the countdown) and __main_reg, whose root key
 * is switched between CurrentUser and LocalMachine, so a read or write lands under whichever root
 * the last RootKey call chose. Every sub catches its own exceptions and passes them to ShowError.
 */
using System;
using System.Collections;
using System.Text;
using System.Windows.Forms;
using System.Drawing;
using System.Globalization;
using System.Threading;
using System.Reflection;
using System.IO;
using Dbasic;
using Dbasic.EnhancedControls;
using Microsoft.Win32;
using Timer = System.Windows.Forms.Timer;
namespace Dbasic

{
public class b4p
{
	public const double fixX = 1; // screen  = (screen  - fix) * scale: to make correct screen size.
	public const double fixY = 1; // screen  = (screen  - fix) * scale
	// references to the forms and enhanced control class
	public CEnhancedForm mainForm;  // initial form
	public CEnhancedForm shownForm; // currently displayed form
	public CEnhancedObject CEnhancedObject;
	private Other Other;

	// hashtable of subroutines
	public Hashtable htSubs = new Hashtable();
	/// <summary>
	/// Keyed by the same "__main_..." names as the fields below; __main_app_start also stores its
	/// helper objects here, and ShowError and CloseProgram walk every entry.
	/// </summary>
	public CHtControls htControls = new CHtControls();
	public CaseInsensitiveComparer caseNotCompare = new CaseInsensitiveComparer();
	public Comparer caseCompare = new Comparer();
	public CCompareNumbers numbersCompare = new CCompareNumbers();

	// various vars
	public bool quitFlag = false;
	private string[] localVars;
	public ASCIIEncoding ae = new ASCIIEncoding();
	public string sender = "";
	public string dateFormat = "MM/dd/yyyy"; 
	public string timeFormat = "HH:mm"; 
	public Hashtable htStreams = new Hashtable();
	/// <summary>
	/// CodeBase is a URI-style path here, so it may carry a "file:\" prefix (or "file:" off Windows)
	/// that the constructor strips before use.
	/// </summary>
	public string b4pdir = Path.GetDirectoryName(Assembly.GetExecutingAssembly().GetName().CodeBase);
	/// <summary>
	/// Fixed en-US culture used to parse and format the countdown in __main_timer1_tick, so the
	/// number text does not depend on the device's regional settings.
	/// </summary>
	public static CultureInfo cul = new CultureInfo("en-US",false);
	/// <summary>
	/// Held as the text "true" or "false" and turned into a bool by bool.Parse in __main_app_start
	/// to choose full screen; the constructor sets it to "false" only when CodeBase had the
	/// "file:\" prefix and the platform is not WinCE.
	/// </summary>
	public static string cPPC = "true";
	private Random rnd = new Random();
	public Thread tdRunning;
	public Exception lastError;
	public static double scaleX = 1; // size of screen current orientation
	public static double scaleY = 1; // size of screen current orientation
	public static bool autoScale = false; // size of screen current orientation
	public Color transColor = Color.Violet;
	public SolidBrush foreBrush = new SolidBrush(Color.Violet); // the transparent color for some controls and forms

	/// <summary>
	/// del0 is the signature every sub in htSubs is registered with; del1 to del3 take one to three
	/// string arguments, and no sub here is registered with them.
	/// </summary>
	public delegate string del0();
	public delegate string del1(string a);
	public delegate string del2(string a,string b);
	public delegate string del3(string a,string b,string c);
	/// <summary>
	/// The constructor runs the whole program, including the message loop, so Main returns only
	/// after the shown form closes or startup fails.
	/// </summary>
	static void Main(string[] args)
	{
		new b4p(args);
	}

	/// <summary>
	/// Controls that implement IEnhancedControl take the event themselves; any other object is
	/// handed to CEnhancedObject together with its name.
	/// </summary>
	private void AddRuntimeEvent(string name,string eventName,string subName)
	{
		if(htControls[name] is IEnhancedControl)
			((IEnhancedControl) htControls[name]).AddRunTimeEvent(eventName,subName);
		else
			CEnhancedObject.AddRunTimeEvent(htControls[name],name,eventName,subName);
	}
	/// <summary>
	/// Treats "" and "0" as equal in either order, so an unset value matches zero: ("", "0") is
	/// true, ("0", "") is true, ("", "1") is false.
	/// </summary>
	public bool CompareEqual(string lSide, string rSide)
    {
       if ((lSide == "" && rSide == "0") || (lSide == "0" && rSide == ""))
        return true;
      return lSide == rSide;
    }
    /// <summary>
    /// Only an empty left side matches a right side of "0": ("", "0") is true but ("0", "") is
    /// false. With a right side of "" it is a plain equality test, so LCompareEqual(x, "") is true
    /// only when x is exactly empty.
    /// </summary>
    public bool LCompareEqual(string lSide, string rSide)
    {
      if ((lSide == "" && rSide == "0"))
        return true;
      return lSide == rSide;
    }

    /// <summary>
    /// Mirror of LCompareEqual: only ("0", "") gets the special match.
    /// </summary>
    public bool RCompareEqual(string lSide, string rSide)
    {
      if ((lSide == "0" && rSide == ""))
        return true;
      return lSide == rSide;
    }
	
	/// <summary>
	/// Returns true when the program should stop (already quitting, or the user chose No) and false
	/// when it should go on. Callers in this class ignore the result.
	/// </summary>
	public bool ShowError(Exception ex,string subName)
	{
		Cursor.Current = Cursors.Default;
		// Once quitting, no further dialogs are shown, so errors during teardown pass silently.
		if (quitFlag == true) return true;
		// Enabled timers are paused while the modal dialog is open, because the dialog keeps
		// pumping messages and a timer tick could otherwise raise the same error again behind it.
		ArrayList disabledTimers = new ArrayList();
		object o;
		foreach (DictionaryEntry de in htControls)
		{
			o = de.Value;
			if ((o is Timer) && ((Timer) o).Enabled == true)
			{
				((Timer) o).Enabled = false;
				disabledTimers.Add(o);
			}
		}
		if (MessageBox.Show("An error occurred on sub "+subName+".\r\n\r\n" + ex.Message + "\r\nContinue?", "Basic4ppc", MessageBoxButtons.YesNo, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1) == DialogResult.No)
		{
			quitFlag = true;
			if (mainForm != null) mainForm.Close();
			return true;
		}
		else
		{
			// Only the timers this call disabled are switched back on; timers that were already
			// off stay off.
			foreach (Timer t in disabledTimers)
				t.Enabled = true;
			return false;
		}
	}
	/// <summary>
	/// quitFlag is set first so any ShowError raised during teardown returns at once instead of
	/// showing a dialog. Streams are closed and cleared before the controls are released.
	/// </summary>
	public void CloseProgram()
	{
		quitFlag = true;
		shownForm = null;
		// destroy all
		if (CEnhancedObject.htShemotAzamim != null) CEnhancedObject.htShemotAzamim.Clear();
		foreach (DictionaryEntry de in htStreams)
			((IStream) de.Value).Close();
		htStreams.Clear();
		object o;
		foreach (DictionaryEntry de in htControls)
		{
			o = de.Value;
			// The main form is not closed here; other forms are closed and timers stopped, and
			// every entry that is IDisposable, the main form included, is then disposed.
			if ((o is CEnhancedForm ) && o != mainForm)
			    ((CEnhancedForm ) o).Close();
			else if (o is Timer)
				((Timer) o).Enabled = false;
			// A failing Dispose is swallowed so one bad object does not stop the rest of the loop
			// from being released.
			try
			{
				if (o != null && o is IDisposable) ((IDisposable) o).Dispose();
			}
			catch
			{}
		}
		htControls.Clear();
		GC.Collect();
		Cursor.Current = Cursors.Default;
	}
	
    /// <summary>
    /// Order matters: CEnhancedObject and Other must exist before initialize and the subs use them,
    /// the controls must exist before __main_app_start reads them, and _globals must set the key
    /// strings before __main_app_start reads the registry. Any exception here ends startup with one
    /// message box, and Main then returns.
    /// </summary>
    public b4p(string[] args)
    {
	    try
	    {
	    CEnhancedObject = new CEnhancedObject(this);
		Other = new Other(this);
   		tdRunning = Thread.CurrentThread;
		 // Example: the text "file:\" followed by a path loses its first 6 characters, leaving the
		 // path starting at its backslash.
		 if (b4pdir.StartsWith("file:\\")) // get rid of the "file:\" prefix
	     {
		    b4pdir = b4pdir.Remove(0,6);
		   if (Environment.OSVersion.Platform != System.PlatformID.WinCE) cPPC = "false";
	     }
		 else if (b4pdir.StartsWith("file:")) b4pdir = b4pdir.Remove(0,5); // "file:/" off Windows
	    var__main_args = args;
	    initialize();
	    _globals();
	    // Application.Run blocks until shownForm closes; if nothing set shownForm during startup,
	    // the constructor returns without a message loop.
	    __main_app_start(); if(shownForm != null) Application.Run(shownForm);
	    }
	    catch(Exception exGlobal)
	    {MessageBox.Show("Error loading program.\n" + exGlobal.Message,"Basic4ppc", MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);}
    }
		// all new globals must be defined here: type name
	private string _globals() 
	{ 
		 // The countdown starts at 10 ticks; __main_app_start lowers it to "3" when fast boot is
		 // on. The first key is the settings key read under CurrentUser; the other two are storage
		 // profile keys read under LocalMachine in __main_bootandroid.
		 var__main_n =  "10";
		 var__main_key =  "Software\\CyvoVik\\DualBOOT";
		 var__main_keysdmemory =  "System\\StorageManager\\Profiles\\SDMemory";
		 var__main_keynand =  "System\\StorageManager\\Profiles\\moviNAND";
		 return "";
	}
 	/// <summary>
 	/// The button and the check image beside it (__main_imgcheckauto_click) both toggle the same
 	/// setting through __main_functionautoboot.
 	/// </summary>
 	private string __main_btnautoboot_click() 
	{ 
	 try {
		 __main_functionautoboot();
		 return ""; } catch(Exception exSub) { ShowError(exSub,"__main_btnautoboot_click"); return "";} 
	}
 	private string __main_imgradioandroid_click() 
	{ 
	 try {
		 __main_radioandroidenable();
		 return ""; } catch(Exception exSub) { ShowError(exSub,"__main_imgradioandroid_click"); return "";} 
	}
 	/// <summary>
 	/// Reads StorageBootMode under whatever root key the previous registry call left, then switches
 	/// to LocalMachine to read the profile folder. It launches an executable from that folder and
 	/// returns; the caller closes the form afterwards.
 	/// </summary>
 	private string __main_bootandroid() 
	{ 
	 try {
		string cScriptPath = "";
		string cStorageBootMode = "";
		 // Clears the TopMost flag set in __main_app_start, so the form no longer stays above
		 // other windows.
		 __main_ofrm.SetProperty("TopMost","false");
		 __main_timer1.Enabled = false;
		 __main_labelstatus.Text =  "Booting Android";
		 cStorageBootMode = Other.GetStringFromObject(__main_reg.GetValue(var__main_key,"StorageBootMode"));
		 __main_reg.RootKey(RegistryHive.LocalMachine);
		 // "1" selects the SDMemory profile. Any other value, empty included, selects the moviNAND
		 // profile. Example: a Folder value of "Storage Card" gives the path "\Storage
		 // Card\haret.exe".
		 if (LCompareEqual(cStorageBootMode, "1"))
		 { 
			cScriptPath = __main_reg.GetString(var__main_keysdmemory,"Folder");
			Other.Shell("\\" + cScriptPath + "\\haret.exe","");
		 } 
		 else 
		 { 
			cScriptPath = __main_reg.GetString(var__main_keynand,"Folder");
			Other.Shell("\\" + cScriptPath + "\\haret.exe","");
		 } 
		// Blocks the UI thread for one second before returning.
		System.Threading.Thread.Sleep(1000);
		 return ""; } catch(Exception exSub) { ShowError(exSub,"__main_bootandroid"); return "";} 
	}
 	private string __main_btnautowindows_click() 
	{ 
	 try {
		 __main_radiowindowsenable();
		 return ""; } catch(Exception exSub) { ShowError(exSub,"__main_btnautowindows_click"); return "";} 
	}
 	/// <summary>
 	/// Toggles AutoBootEnabled. Any value other than "1", empty or "0" included, counts as off and
 	/// is switched on. Switching off also forces FastBootEnabled to 0, stops the countdown, hides
 	/// the progress image and clears the status text. Switching on only updates the image and the
 	/// value; the countdown starts only in __main_app_start.
 	/// </summary>
 	private string __main_functionautoboot() 
	{ 
	 try {
		string cAB;
		 __main_reg.RootKey(RegistryHive.CurrentUser);
		 cAB = Other.GetStringFromObject(__main_reg.GetValue(var__main_key,"AutoBootEnabled"));
		 if (LCompareEqual(cAB, "1"))
		 { 
			 __main_imgcheckauto.MyBitmap =  Other.GetBitmapFromString(b4pdir + "\\checkbtn-off.jpg");
			 __main_reg.SetDWordValue(var__main_key,"AutoBootEnabled",0);
			 __main_timer1.Enabled = false;
			 __main_imageprogress.Visible = false;
			 __main_labelstatus.Text =  "";
			 __main_imgcheckfast.MyBitmap =  Other.GetBitmapFromString(b4pdir + "\\checkbtn-off.jpg");
			 __main_reg.SetDWordValue(var__main_key,"FastBootEnabled",0);
		 } 
		 else 
		 {
			 __main_imgcheckauto.MyBitmap =  Other.GetBitmapFromString(b4pdir + "\\checkbtn-on.jpg");
			 __main_reg.SetDWordValue(var__main_key,"AutoBootEnabled",1);
		 }
		 return ""; } catch(Exception exSub) { ShowError(exSub,"__main_functionautoboot"); return "";} 
	}
 	/// <summary>
 	/// Writes AutoBootAndroid = 0 under the current root key; __main_timer1_tick reads this value
 	/// at zero and then takes the Windows path. The two radio images are swapped so exactly one
 	/// shows "on".
 	/// </summary>
 	private string __main_radiowindowsenable() 
	{ 
	 try {
		 __main_imgradiowm.MyBitmap =  Other.GetBitmapFromString(b4pdir + "\\radiobtn-on.jpg");
		 __main_imgradioandroid.MyBitmap =  Other.GetBitmapFromString(b4pdir + "\\radiobtn-off.jpg");
		 __main_reg.SetDWordValue(var__main_key,"AutoBootAndroid",0);
		 return ""; } catch(Exception exSub) { ShowError(exSub,"__main_radiowindowsenable"); return "";} 
	}
 	/// <summary>
 	/// Hides the progress image, runs the Windows path, then closes the main form if one is set, or
 	/// else tears everything down with CloseProgram.
 	/// </summary>
 	private string __main_btnbootwindows_click() 
	{ 
	 try {
		 __main_imageprogress.Visible = false;
		 __main_bootwindows();
		if(mainForm != null) mainForm.Close(); else CloseProgram();
		 return ""; } catch(Exception exSub) { ShowError(exSub,"__main_btnbootwindows_click"); return "";} 
	}
 	/// <summary>
 	/// Creates three helper objects in the same pattern, then reads three settings. An empty
 	/// (missing) value is written back with a default: auto boot 1, fast boot 0, Android 1. The
 	/// images are drawn to match the settings, and the countdown starts only when auto boot is "1".
 	/// </summary>
 	private string __main_app_start() 
	{ 
	 try {
		string cAB = "";
		string cFB = "";
		string cBA = "";
		// When the object is being replaced, its old entry is removed from htShemotAzamim first,
		// so the reverse map does not keep the earlier object.
		if(htControls["__main_formlib1"] != null) CEnhancedObject.htShemotAzamim.Remove(htControls["__main_formlib1"]);
		 __main_formlib1 = new FormLib.FormLib((Form)CEnhancedObject.GetControlStringOrRef("main","GenyLauncher"),this);
		htControls["__main_formlib1"] = __main_formlib1;
		CEnhancedObject.htShemotAzamim[__main_formlib1] = "__main_formlib1";
		 // The screen mode comes from cPPC: full screen only when that text parses as true.
		 __main_formlib1.FullScreen( bool.Parse(cPPC.ToLower(cul)));
		 __main_formlib1.ChangeFont( (Control) CEnhancedObject.GetControlStringOrRef("main","LabelStatus"),"HelveticaNeue LT 35 Thin");
		 __main_genylauncher.MyBitmap =  Other.GetBitmapFromString(b4pdir + "\\genydualboot-bg.jpg");
		 __main_genylauncher.show();
		if(htControls["__main_ofrm"] != null) CEnhancedObject.htShemotAzamim.Remove(htControls["__main_ofrm"]);
		 __main_ofrm = new Door.Object(false);
		htControls["__main_ofrm"] = __main_ofrm;
		CEnhancedObject.htShemotAzamim[__main_ofrm] = "__main_ofrm";
		 __main_ofrm.FromControl( (Control) CEnhancedObject.GetControlStringOrRef("main","GenyLauncher"));
		 __main_ofrm.SetProperty("TopMost","true");
		if(htControls["__main_reg"] != null) CEnhancedObject.htShemotAzamim.Remove(htControls["__main_reg"]);
		 __main_reg = new Registry.Registry();
		htControls["__main_reg"] = __main_reg;
		CEnhancedObject.htShemotAzamim[__main_reg] = "__main_reg";
		 __main_reg.RootKey(RegistryHive.CurrentUser);
		 cAB = Other.GetStringFromObject(__main_reg.GetValue(var__main_key,"AutoBootEnabled"));
		 cFB = Other.GetStringFromObject(__main_reg.GetValue(var__main_key,"FastBootEnabled"));
		 cBA = Other.GetStringFromObject(__main_reg.GetValue(var__main_key,"AutoBootAndroid"));
		 // This test is true only for an exactly empty value, because the "" versus "0" match
		 // applies only when the right side is "0".
		 if (LCompareEqual(cAB, ""))
		 {
			 __main_reg.SetDWordValue(var__main_key,"AutoBootEnabled",1);
			cAB =  "1";
		 }
		 if (LCompareEqual(cFB, ""))
		 {
			 __main_reg.SetDWordValue(var__main_key,"FastBootEnabled",0);
			cFB =  "0";
		 }
		 if (LCompareEqual(cBA, ""))
		 {
			 __main_reg.SetDWordValue(var__main_key,"AutoBootAndroid",1);
			cBA =  "1";
		 }
		 // Fast boot shortens the countdown from 10 ticks to 3.
		 if (LCompareEqual(cFB, "1"))
		 {
			 __main_imgcheckfast.MyBitmap =  Other.GetBitmapFromString(b4pdir + "\\checkbtn-on.jpg");
			var__main_n =  "3";
		 } 
		 else 
		 { 
			 __main_imgcheckfast.MyBitmap =  Other.GetBitmapFromString(b4pdir + "\\checkbtn-off.jpg");
		 }
		 if (LCompareEqual(cBA, "1"))
		 { 
			 __main_imgradiowm.MyBitmap =  Other.GetBitmapFromString(b4pdir + "\\radiobtn-off.jpg");
			 __main_imgradioandroid.MyBitmap =  Other.GetBitmapFromString(b4pdir + "\\radiobtn-on.jpg");
		 } 
		 else 
		 { 
			 __main_imgradiowm.MyBitmap =  Other.GetBitmapFromString(b4pdir + "\\radiobtn-on.jpg");
			 __main_imgradioandroid.MyBitmap =  Other.GetBitmapFromString(b4pdir + "\\radiobtn-off.jpg");
		 }
		 if (LCompareEqual(cAB, "1"))
		 {
			 __main_imgcheckauto.MyBitmap =  Other.GetBitmapFromString(b4pdir + "\\checkbtn-on.jpg");
			 // 1000 ms replaces the 500 ms set in initialize, so each tick is one second. Ticks
			 // arrive only once Application.Run is pumping messages.
			 __main_timer1.Interval =  1000;
			 __main_timer1.Enabled = true;
			 // Builds two-digit image names: an n of "3" gives "runcc_progress-03.bmp", while "10"
			 // gives "runcc_progress-10.bmp".
			 if (LCompareEqual(var__main_n, "3"))
			 {
				 __main_imageprogress.MyBitmap =  Other.GetBitmapFromString(b4pdir + "\\runcc_progress-0" +var__main_n + ".bmp");
			 } 
			 else 
			 { 
				 __main_imageprogress.MyBitmap =  Other.GetBitmapFromString(b4pdir + "\\runcc_progress-" +var__main_n + ".bmp");
			 }
			 __main_imageprogress.Visible = true;
		 } 
		 else 
		 { 
			 __main_imgcheckauto.MyBitmap =  Other.GetBitmapFromString(b4pdir + "\\checkbtn-off.jpg");
		 }
		 return ""; } catch(Exception exSub) { ShowError(exSub,"__main_app_start"); return "";} 
	}
 	/// <summary>
 	/// Toggles FastBootEnabled. Switching off also stops the countdown, hides the progress image
 	/// and clears the status text. Switching on is allowed only while AutoBootEnabled is "1";
 	/// otherwise it writes 0 and stays off. var__main_n is not changed, so the new setting affects
 	/// only the next start.
 	/// </summary>
 	private string __main_functionfastboot() 
	{ 
	 try {
		string cAB = "";
		string cFB = "";
		 __main_reg.RootKey(RegistryHive.CurrentUser);
		 cAB = Other.GetStringFromObject(__main_reg.GetValue(var__main_key,"AutoBootEnabled"));
		 cFB = Other.GetStringFromObject(__main_reg.GetValue(var__main_key,"FastBootEnabled"));
		 if (LCompareEqual(cFB, "1"))
		 {
			 __main_imgcheckfast.MyBitmap =  Other.GetBitmapFromString(b4pdir + "\\checkbtn-off.jpg");
			 __main_reg.SetDWordValue(var__main_key,"FastBootEnabled",0);
			 __main_timer1.Enabled = false;
			 __main_imageprogress.Visible = false;
			 __main_labelstatus.Text =  "";
		 } 
		 else 
		 { 
			 if (LCompareEqual(cAB, "1"))
			 { 
				 __main_imgcheckfast.MyBitmap =  Other.GetBitmapFromString(b4pdir + "\\checkbtn-on.jpg");
				 __main_reg.SetDWordValue(var__main_key,"FastBootEnabled",1);
			 } 
			 else 
			 { 
				 __main_imgcheckfast.MyBitmap =  Other.GetBitmapFromString(b4pdir + "\\checkbtn-off.jpg");
				 __main_reg.SetDWordValue(var__main_key,"FastBootEnabled",0);
			 }
		 }
		 return ""; } catch(Exception exSub) { ShowError(exSub,"__main_functionfastboot"); return "";} 
	}
 	private string __main_imgcheckfast_click() 
	{ 
	 try {
		 __main_functionfastboot();
		 return ""; } catch(Exception exSub) { ShowError(exSub,"__main_imgcheckfast_click"); return "";} 
	}
 	/// <summary>
 	/// Each tick lowers the countdown by one and shows the matching progress image. At zero it
 	/// reads AutoBootAndroid under CurrentUser, runs one boot path and closes the form.
 	/// </summary>
 	private string __main_timer1_tick() 
	{ try {
		string cAB;
		// Parsed and formatted with the en-US culture; an empty value counts as 0. Example: "10"
		// becomes "9", and "3" becomes "2".
		var__main_n = ((var__main_n == "" ? 0 : double.Parse(var__main_n, cul)) - (1)).ToString(cul);
		 // The result of ToString is never empty, so this test matches only the text "0".
		 if (LCompareEqual(var__main_n, "0"))
		 {
			 __main_reg.RootKey(RegistryHive.CurrentUser);
			cAB = Other.GetStringFromObject( __main_reg.GetValue( var__main_key,"AutoBootAndroid"));
			 __main_imageprogress.MyBitmap =  Other.GetBitmapFromString(b4pdir + "\\runcc_progress-0" +var__main_n + ".bmp");
			 // Only "1" starts the Android path; any other value, empty included, takes the
			 // Windows path.
			 if (LCompareEqual(cAB, "1"))
			 { 
				 __main_bootandroid();
			 } 
			 else 
			 { 
				 __main_bootwindows();
			 }
			if(mainForm != null) mainForm.Close(); else CloseProgram();
			 return ""; 
		 } 
		 __main_imageprogress.Visible = true;
		 // Prefixes a zero for the single-digit values the tick produces: "9" gives
		 // "runcc_progress-09.bmp".
		 __main_imageprogress.MyBitmap =  Other.GetBitmapFromString(b4pdir + "\\runcc_progress-0" +var__main_n + ".bmp");
		 return ""; } catch(Exception exSub) { ShowError(exSub,"__main_timer1_tick"); return "";} 
	}
 	/// <summary>
 	/// Runs the Android path at once, without waiting for the countdown, then closes the form the
 	/// same way as the Windows button.
 	/// </summary>
 	private string __main_btnbootandroid_click() 
	{ 
	 try {
		 __main_imageprogress.Visible = false;
		 __main_bootandroid();
		if(mainForm != null) mainForm.Close(); else CloseProgram();
		 return ""; } catch(Exception exSub) { ShowError(exSub,"__main_btnbootandroid_click"); return "";} 
	}
 	private string __main_btnautoandroid_click() 
	{ 
	 try {
		 __main_radioandroidenable();
		 return ""; } catch(Exception exSub) { ShowError(exSub,"__main_btnautoandroid_click"); return "";} 
	}
 	private string __main_imgradiowm_click() 
	{ 
	 try {
		 __main_radiowindowsenable();
		 return ""; } catch(Exception exSub) { ShowError(exSub,"__main_imgradiowm_click"); return "";} 
	}
 	/// <summary>
 	/// Launches nothing itself: it only clears TopMost, stops the countdown and sets the status
 	/// text; the caller then closes the form.
 	/// </summary>
 	private string __main_bootwindows() 
	{ 
	 try {
		 __main_ofrm.SetProperty("TopMost","false");
		 __main_timer1.Enabled = false;
		 __main_labelstatus.Text =  "Booting Windows";
		 return ""; } catch(Exception exSub) { ShowError(exSub,"__main_bootwindows"); return "";} 
	}
 	private string __main_imgcheckauto_click() 
	{ 
	 try {
		 __main_functionautoboot();
		 return ""; } catch(Exception exSub) { ShowError(exSub,"__main_imgcheckauto_click"); return "";} 
	}
 	private string __main_btnfastboot_click() 
	{ 
	 try {
		 __main_functionfastboot();
		 return ""; } catch(Exception exSub) { ShowError(exSub,"__main_btnfastboot_click"); return "";} 
	}
 	/// <summary>
 	/// Writes AutoBootAndroid = 1 and swaps the radio images, the mirror of
 	/// __main_radiowindowsenable.
 	/// </summary>
 	private string __main_radioandroidenable() 
	{ 
	 try {
		 __main_imgradiowm.MyBitmap =  Other.GetBitmapFromString(b4pdir + "\\radiobtn-off.jpg");
		 __main_imgradioandroid.MyBitmap =  Other.GetBitmapFromString(b4pdir + "\\radiobtn-on.jpg");
		 __main_reg.SetDWordValue(var__main_key,"AutoBootAndroid",1);
		 return ""; } catch(Exception exSub) { ShowError(exSub,"__main_radioandroidenable"); return "";} 
	}


	/// <summary>
	/// Registers every sub in htSubs under its own name, then creates the controls. Hashtable.Add
	/// throws on a duplicate key, so this can run only once for each instance.
	/// </summary>
	private void initialize()
	{ 
		 htSubs.Add("__main_radioandroidenable",new del0( __main_radioandroidenable));
		 htSubs.Add("__main_btnfastboot_click",new del0( __main_btnfastboot_click));
		 htSubs.Add("__main_imgcheckauto_click",new del0( __main_imgcheckauto_click));
		 htSubs.Add("__main_bootwindows",new del0( __main_bootwindows));
		 htSubs.Add("__main_imgradiowm_click",new del0( __main_imgradiowm_click));
		 htSubs.Add("__main_btnautoandroid_click",new del0( __main_btnautoandroid_click));
		 htSubs.Add("__main_btnbootandroid_click",new del0( __main_btnbootandroid_click));
		 htSubs.Add("__main_timer1_tick",new del0( __main_timer1_tick));
		 htSubs.Add("__main_imgcheckfast_click",new del0( __main_imgcheckfast_click));
		 htSubs.Add("__main_functionfastboot",new del0( __main_functionfastboot));
		 htSubs.Add("__main_app_start",new del0( __main_app_start));
		 htSubs.Add("__main_btnbootwindows_click",new del0( __main_btnbootwindows_click));
		 htSubs.Add("__main_radiowindowsenable",new del0( __main_radiowindowsenable));
		 htSubs.Add("__main_functionautoboot",new del0( __main_functionautoboot));
		 htSubs.Add("__main_btnautowindows_click",new del0( __main_btnautowindows_click));
		 htSubs.Add("__main_bootandroid",new del0( __main_bootandroid));
		 htSubs.Add("__main_imgradioandroid_click",new del0( __main_imgradioandroid_click));
		 htSubs.Add("__main_btnautoboot_click",new del0( __main_btnautoboot_click));
	  
		// The form is created first, because every visible control below is added to its Controls
		// collection.
		__main_genylauncher = new CEnhancedForm(this);
		htControls.Add("__main_genylauncher",__main_genylauncher);
		__main_genylauncher.name = "__main_genylauncher";
		 __main_genylauncher.Text = "";
		 __main_genylauncher.BackColor = Color.Gainsboro;
		 // Fills the form's drawing surface with its back color once, at creation.
		 __main_genylauncher.graphics.FillRectangle( new SolidBrush( __main_genylauncher.BackColor), 0,0, __main_genylauncher.Width, __main_genylauncher.Height);
		 __main_genylauncher.AddEvents();
		 // contol __main_genylauncher created
		 		 
		__main_imgcheckfast = new CEnhancedImage(this);
		htControls.Add("__main_imgcheckfast",__main_imgcheckfast);
		 __main_imgcheckfast.name = "__main_imgcheckfast";
		 // Positions are pixel coordinates on the form. This image, at x 110..152 and y 512..548,
		 // lies inside the fast-boot button's area (x 60..420, y 495..555), so the button and the
		 // image both toggle fast boot.
		 __main_imgcheckfast.Left =  110;
		 __main_imgcheckfast.Top =  512;
		 __main_imgcheckfast.Width =  42;
		 __main_imgcheckfast.Height =  36;
		 __main_imgcheckfast.BackColor = Color.Beige;
		 __main_imgcheckfast.Enabled = true;
		 __main_imgcheckfast.Visible = true;
		 __main_imgcheckfast.MyImageMode = "cCenterImage";
		 __main_imgcheckfast.AddEvents();
		 __main_genylauncher.Controls.Add(__main_imgcheckfast);
		 // contol __main_imgcheckfast created
		 		 
		__main_imgcheckauto = new CEnhancedImage(this);
		htControls.Add("__main_imgcheckauto",__main_imgcheckauto);
		 __main_imgcheckauto.name = "__main_imgcheckauto";
		 __main_imgcheckauto.Left =  110;
		 // Likewise sits inside the auto-boot button's area (y 425..485).
		 __main_imgcheckauto.Top =  444;
		 __main_imgcheckauto.Width =  42;
		 __main_imgcheckauto.Height =  36;
		 __main_imgcheckauto.BackColor = Color.Beige;
		 __main_imgcheckauto.Enabled = true;
		 __main_imgcheckauto.Visible = true;
		 __main_imgcheckauto.MyImageMode = "cCenterImage";
		 __main_imgcheckauto.AddEvents();
		 __main_genylauncher.Controls.Add(__main_imgcheckauto);
		 // contol __main_imgcheckauto created
		 		 
		__main_imgradiowm = new CEnhancedImage(this);
		htControls.Add("__main_imgradiowm",__main_imgradiowm);
		 __main_imgradiowm.name = "__main_imgradiowm";
		 // Lies inside the Windows auto button's area (x 5..235, y 330..410).
		 __main_imgradiowm.Left =  100;
		 __main_imgradiowm.Top =  336;
		 __main_imgradiowm.Width =  32;
		 __main_imgradiowm.Height =  32;
		 __main_imgradiowm.BackColor = Color.Beige;
		 __main_imgradiowm.Enabled = true;
		 __main_imgradiowm.Visible = true;
		 __main_imgradiowm.MyImageMode = "cCenterImage";
		 __main_imgradiowm.AddEvents();
		 __main_genylauncher.Controls.Add(__main_imgradiowm);
		 // contol __main_imgradiowm created
		 		 
		__main_imgradioandroid = new CEnhancedImage(this);
		htControls.Add("__main_imgradioandroid",__main_imgradioandroid);
		 __main_imgradioandroid.name = "__main_imgradioandroid";
		 // Lies inside the Android auto button's area (x 245..475, y 330..410).
		 __main_imgradioandroid.Left =  343;
		 __main_imgradioandroid.Top =  336;
		 __main_imgradioandroid.Width =  32;
		 __main_imgradioandroid.Height =  32;
		 __main_imgradioandroid.BackColor = Color.Beige;
		 __main_imgradioandroid.Enabled = true;
		 __main_imgradioandroid.Visible = true;
		 __main_imgradioandroid.MyImageMode = "cCenterImage";
		 __main_imgradioandroid.AddEvents();
		 __main_genylauncher.Controls.Add(__main_imgradioandroid);
		 // contol __main_imgradioandroid created
		 		 
		__main_btnfastboot = new CEnhancedImageButton(this);
		htControls.Add("__main_btnfastboot",__main_btnfastboot);
		 __main_btnfastboot.name = "__main_btnfastboot";
		 __main_btnfastboot.Left =  60;
		 __main_btnfastboot.Top =  495;
		 __main_btnfastboot.Width =  360;
		 __main_btnfastboot.Height =  60;
		 __main_btnfastboot.Text =  "";
		 __main_btnfastboot.BackColor = Color.FromArgb(-2830136);
		 __main_btnfastboot.ForeColor = Color.Black;
		 __main_btnfastboot.imageMode = "cCenterImage";
		 __main_btnfastboot.Transparent = true;
		 __main_btnfastboot.Enabled = true;
		 __main_btnfastboot.Visible = true;
		 __main_btnfastboot.Font = new Font(__main_btnfastboot.Font.Name,9f,__main_btnfastboot.Font.Style);
		 __main_btnfastboot.AddEvents();
		 __main_genylauncher.Controls.Add(__main_btnfastboot);
		 // contol __main_btnfastboot created
		 		 
		__main_btnautoboot = new CEnhancedImageButton(this);
		htControls.Add("__main_btnautoboot",__main_btnautoboot);
		 __main_btnautoboot.name = "__main_btnautoboot";
		 __main_btnautoboot.Left =  60;
		 __main_btnautoboot.Top =  425;
		 __main_btnautoboot.Width =  360;
		 __main_btnautoboot.Height =  60;
		 __main_btnautoboot.Text =  "";
		 __main_btnautoboot.BackColor = Color.FromArgb(-2830136);
		 __main_btnautoboot.ForeColor = Color.Black;
		 __main_btnautoboot.imageMode = "cCenterImage";
		 __main_btnautoboot.Transparent = true;
		 __main_btnautoboot.Enabled = true;
		 __main_btnautoboot.Visible = true;
		 __main_btnautoboot.Font = new Font(__main_btnautoboot.Font.Name,9f,__main_btnautoboot.Font.Style);
		 __main_btnautoboot.AddEvents();
		 __main_genylauncher.Controls.Add(__main_btnautoboot);
		 // contol __main_btnautoboot created
		 		 
		__main_btnautoandroid = new CEnhancedImageButton(this);
		htControls.Add("__main_btnautoandroid",__main_btnautoandroid);
		 __main_btnautoandroid.name = "__main_btnautoandroid";
		 __main_btnautoandroid.Left =  245;
		 __main_btnautoandroid.Top =  330;
		 __main_btnautoandroid.Width =  230;
		 __main_btnautoandroid.Height =  80;
		 __main_btnautoandroid.Text =  "";
		 __main_btnautoandroid.BackColor = Color.FromArgb(-2830136);
		 __main_btnautoandroid.ForeColor = Color.Black;
		 __main_btnautoandroid.imageMode = "cCenterImage";
		 __main_btnautoandroid.Transparent = true;
		 __main_btnautoandroid.Enabled = true;
		 __main_btnautoandroid.Visible = true;
		 __main_btnautoandroid.Font = new Font(__main_btnautoandroid.Font.Name,9f,__main_btnautoandroid.Font.Style);
		 __main_btnautoandroid.AddEvents();
		 __main_genylauncher.Controls.Add(__main_btnautoandroid);
		 // contol __main_btnautoandroid created
		 		 
		__main_imageprogress = new CEnhancedImage(this);
		htControls.Add("__main_imageprogress",__main_imageprogress);
		 __main_imageprogress.name = "__main_imageprogress";
		 __main_imageprogress.Left =  50;
		 __main_imageprogress.Top =  725;
		 __main_imageprogress.Width =  380;
		 __main_imageprogress.Height =  22;
		 __main_imageprogress.BackColor = Color.Beige;
		 __main_imageprogress.Enabled = true;
		 // Starts hidden; __main_app_start or the timer shows it once a countdown is running.
		 __main_imageprogress.Visible = false;
		 __main_imageprogress.MyImageMode = "cCenterImage";
		 __main_imageprogress.AddEvents();
		 __main_genylauncher.Controls.Add(__main_imageprogress);
		 // contol __main_imageprogress created
		 		 
		__main_btnbootandroid = new CEnhancedImageButton(this);
		htControls.Add("__main_btnbootandroid",__main_btnbootandroid);
		 __main_btnbootandroid.name = "__main_btnbootandroid";
		 // The two boot buttons share the band y 100..290, each 240 wide, side by side at x 0 and
		 // x 240.
		 __main_btnbootandroid.Left =  240;
		 __main_btnbootandroid.Top =  100;
		 __main_btnbootandroid.Width =  240;
		 __main_btnbootandroid.Height =  190;
		 __main_btnbootandroid.Text =  "";
		 __main_btnbootandroid.BackColor = Color.FromArgb(-2830136);
		 __main_btnbootandroid.ForeColor = Color.Black;
		 __main_btnbootandroid.imageMode = "cCenterImage";
		 __main_btnbootandroid.Transparent = true;
		 __main_btnbootandroid.Enabled = true;
		 __main_btnbootandroid.Visible = true;
		 __main_btnbootandroid.Font = new Font(__main_btnbootandroid.Font.Name,9f,__main_btnbootandroid.Font.Style);
		 __main_btnbootandroid.AddEvents();
		 __main_genylauncher.Controls.Add(__main_btnbootandroid);
		 // contol __main_btnbootandroid created
		 		 
		__main_btnbootwindows = new CEnhancedImageButton(this);
		htControls.Add("__main_btnbootwindows",__main_btnbootwindows);
		 __main_btnbootwindows.name = "__main_btnbootwindows";
		 __main_btnbootwindows.Left =  0;
		 __main_btnbootwindows.Top =  100;
		 __main_btnbootwindows.Width =  240;
		 __main_btnbootwindows.Height =  190;
		 __main_btnbootwindows.Text =  "";
		 __main_btnbootwindows.BackColor = Color.FromArgb(-2830136);
		 __main_btnbootwindows.ForeColor = Color.Black;
		 __main_btnbootwindows.imageMode = "cCenterImage";
		 __main_btnbootwindows.Transparent = true;
		 __main_btnbootwindows.Enabled = true;
		 __main_btnbootwindows.Visible = true;
		 __main_btnbootwindows.Font = new Font(__main_btnbootwindows.Font.Name,9f,__main_btnbootwindows.Font.Style);
		 __main_btnbootwindows.AddEvents();
		 __main_genylauncher.Controls.Add(__main_btnbootwindows);
		 // contol __main_btnbootwindows created
		 		 
		__main_labelstatus = new CEnhancedLabel(this);
		htControls.Add("__main_labelstatus",__main_labelstatus);
		 __main_labelstatus.name = "__main_labelstatus";
		 __main_labelstatus.Left =  120;
		 __main_labelstatus.Top =  750;
		 __main_labelstatus.Width =  240;
		 __main_labelstatus.Height =  50;
		 __main_labelstatus.Text =  "";
		 __main_labelstatus.BackColor = Color.Gainsboro;
		 __main_labelstatus.ForeColor = Color.Black;
		 __main_labelstatus.Enabled = true;
		 __main_labelstatus.Visible = true;
		 __main_labelstatus.Transparent = true;
		 __main_labelstatus.Font = new Font(__main_labelstatus.Font.Name,12f,__main_labelstatus.Font.Style);
		 __main_genylauncher.Controls.Add(__main_labelstatus);
		 // contol __main_labelstatus created
		 		 
		__main_timer1 = new CEnhancedTimer(this);
		htControls.Add("__main_timer1",__main_timer1);
		__main_timer1.name = "__main_timer1";
		 __main_timer1.Enabled = false;
		 __main_timer1.Interval =  500;
		 __main_timer1.AddEvents();
		 		 
		__main_btnautowindows = new CEnhancedImageButton(this);
		htControls.Add("__main_btnautowindows",__main_btnautowindows);
		 __main_btnautowindows.name = "__main_btnautowindows";
		 __main_btnautowindows.Left =  5;
		 __main_btnautowindows.Top =  330;
		 __main_btnautowindows.Width =  230;
		 __main_btnautowindows.Height =  80;
		 __main_btnautowindows.Text =  "";
		 __main_btnautowindows.BackColor = Color.FromArgb(-2830136);
		 __main_btnautowindows.ForeColor = Color.Black;
		 __main_btnautowindows.imageMode = "cCenterImage";
		 __main_btnautowindows.Transparent = true;
		 __main_btnautowindows.Enabled = true;
		 __main_btnautowindows.Visible = true;
		 __main_btnautowindows.Font = new Font(__main_btnautowindows.Font.Name,9f,__main_btnautowindows.Font.Style);
		 __main_btnautowindows.AddEvents();
		 __main_genylauncher.Controls.Add(__main_btnautowindows);
		 // contol __main_btnautowindows created
		 		 
	}
	// all variable declaration should be here: Type var1,var2...
	private FormLib.FormLib __main_formlib1;
	private CEnhancedForm __main_genylauncher;
	private CEnhancedImage __main_imgcheckfast;
	private CEnhancedImage __main_imgcheckauto;
	private CEnhancedImage __main_imgradiowm;
	private CEnhancedImage __main_imgradioandroid;
	private CEnhancedImageButton __main_btnfastboot;
	private CEnhancedImageButton __main_btnautoboot;
	private CEnhancedImageButton __main_btnautoandroid;
	private CEnhancedImage __main_imageprogress;
	private CEnhancedImageButton __main_btnbootandroid;
	private CEnhancedImageButton __main_btnbootwindows;
	private CEnhancedLabel __main_labelstatus;
	private CEnhancedTimer __main_timer1;
	private CEnhancedImageButton __main_btnautowindows;
	/// <summary>
	/// Shared by every sub that touches settings. Its root key is changed by RootKey calls, so
	/// callers set the root before reading when it matters.
	/// </summary>
	private Registry.Registry __main_reg;
	private Door.Object __main_ofrm;
	private string[] var__main_args;
	private string var__main_key = "";
	private string var__main_keysdmemory = "";
	private string var__main_keynand = "";
	/// <summary>
	/// The countdown held as text: "10" or "3" at start, decreased by one on each tick down to "0".
	/// </summary>
	private string var__main_n = "";
}}
