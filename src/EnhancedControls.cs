/*
 * Windows Forms controls that the b4p program drives by name. Each keeps the program and its name,
 * and its AddEvents hands that name and one .NET event (Click, or Tick for the timer) to
 * CEnhancedObject.AddEvents, which connects the event only where a matching sub exists. The name
 * must be set before AddEvents: with a null name the lookup uses "_click" and connects nothing.
 * The first form shown becomes the main form, and closing it ends the program.
 */
using System.Drawing;
using System.Windows.Forms;
namespace Dbasic.EnhancedControls
{
	public class CEnhancedForm : Form
	{
		public b4p program;
		public string name;
		// drawn on the buffer of the form's starting size, which is the form's background
		public Graphics graphics;
		public CEnhancedForm(b4p program)
		{
			this.program = program;
			Size = Screen.PrimaryScreen.Bounds.Size;
			// The bitmap keeps the screen size from construction, so if the form is resized later,
			// the bitmap does not follow and drawing past its edges is clipped.
			BackgroundImage = new Bitmap(Width, Height);
			// None draws the bitmap unscaled from the top-left corner, so coordinates given to
			// graphics match the form's own coordinates.
			BackgroundImageLayout = ImageLayout.None;
			graphics = Graphics.FromImage(BackgroundImage);
			// Closing any other form leaves the program running.
			FormClosed += delegate { if (this == program.mainForm) program.CloseProgram(); };
		}
		public Bitmap MyBitmap
		{
			// The image is drawn at its own size over what is already there. Drawing into the
			// background image does not repaint the form, which is why Invalidate is called.
			set { graphics.DrawImage(value, 0, 0, value.Width, value.Height); Invalidate(); }
		}
		public void AddEvents()
		{
			program.CEnhancedObject.AddEvents(this, name, "Click");
		}
		public void show()
		{
			program.shownForm = this;
			// Later show calls only change shownForm.
			if (program.mainForm == null) program.mainForm = this; // which Application.Run shows
		}
	}

	public class CEnhancedImage : PictureBox
	{
		private b4p program;
		public string name;
		public CEnhancedImage(b4p program)
		{
			this.program = program;
		}
		public Bitmap MyBitmap
		{
			set { Image = value; }
		}
		public string MyImageMode
		{
			// Any other mode leaves SizeMode unchanged.
			set { if (value == "cCenterImage") SizeMode = PictureBoxSizeMode.CenterImage; }
		}
		public void AddEvents()
		{
			program.CEnhancedObject.AddEvents(this, name, "Click");
		}
	}

	public class CEnhancedImageButton : Button
	{
		private b4p program;
		public string name;
		public string imageMode;
		public CEnhancedImageButton(b4p program)
		{
			this.program = program;
			// Flat style with a zero border keeps a frame from being drawn around the button's
			// image.
			FlatStyle = FlatStyle.Flat;
			FlatAppearance.BorderSize = 0;
		}
		// shows the parent's background through the button
		public bool Transparent
		{
			set { if (value) BackColor = Color.Transparent; }
		}
		public void AddEvents()
		{
			program.CEnhancedObject.AddEvents(this, name, "Click");
		}
	}

	public class CEnhancedLabel : Label
	{
		public string name;
		public CEnhancedLabel(b4p program)
		{
		}
		public bool Transparent
		{
			set { if (value) BackColor = Color.Transparent; }
		}
	}

	public class CEnhancedTimer : Timer
	{
		private b4p program;
		public string name;
		public CEnhancedTimer(b4p program)
		{
			this.program = program;
		}
		public void AddEvents()
		{
			program.CEnhancedObject.AddEvents(this, name, "Tick");
		}
	}
}
