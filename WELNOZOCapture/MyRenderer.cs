/*
 * Renders tool strips in the professional style, but pressed menu items are filled with one dark
 * blue.
 */
using System.Drawing;
using System.Windows.Forms;

namespace _WELNOZO_Capture
{
public class MyRenderer : ToolStripProfessionalRenderer
{
	public MyRenderer()
		: base(new MyColors())
	{
	}
}
internal class MyColors : ProfessionalColorTable
{
	/// <summary>
	/// The gradient's begin and end colors match, so the pressed fill is solid.
	/// </summary>
	public override Color MenuItemPressedGradientBegin => Color.FromArgb(40, 61, 90);

	public override Color MenuItemPressedGradientEnd => Color.FromArgb(40, 61, 90);
}
}
