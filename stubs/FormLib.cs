// Stand-in for the outside library FormLib, which no registry serves: only the members that b4p calls.
using System.Drawing;
using System.Windows.Forms;
namespace FormLib
{
	public class FormLib
	{
		private Form form;
		public FormLib(Form form, object program)
		{
			this.form = form;
		}
		// true: the form covers the whole screen with no border. There is no window manager under Xvfb,
		// so the form takes the screen's bounds itself.
		public void FullScreen(bool fullScreen)
		{
			if (!fullScreen) return;
			form.FormBorderStyle = FormBorderStyle.None;
			form.StartPosition = FormStartPosition.Manual;
			form.Bounds = Screen.PrimaryScreen.Bounds;
		}
		// the same size and style in the family fontName
		public void ChangeFont(Control control, string fontName)
		{
			control.Font = new Font(fontName, control.Font.Size, control.Font.Style);
		}
	}
}
