using System.Windows.Forms;

namespace solveNor
{
    /// <summary>
    /// Text box for whole numbers: typed digits and control keys (Backspace, Ctrl+C/V/X) pass,
    /// every other character is refused.
    /// </summary>
    public class DecimalTextBox : TextBox
    {
        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            if ((e.KeyChar < '0' || e.KeyChar > '9') && !char.IsControl(e.KeyChar))
            {
                e.Handled = true;
            }
            base.OnKeyPress(e);
        }
    }
}
