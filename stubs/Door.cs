// Stand-in for the outside library Door, which no registry serves: only the members that b4p calls.
using System;
using System.Globalization;
using System.Reflection;
using System.Windows.Forms;
namespace Door
{
	public class Object
	{
		private object target;
		public Object(bool newObject)
		{
		}
		public void FromControl(Control control)
		{
			target = control;
		}
		// sets the public property name, the text converted to the property's type
		public void SetProperty(string name, string value)
		{
			PropertyInfo property = target.GetType().GetProperty(name);
			property.SetValue(target, Convert.ChangeType(value, property.PropertyType, CultureInfo.InvariantCulture), null);
		}
	}
}
