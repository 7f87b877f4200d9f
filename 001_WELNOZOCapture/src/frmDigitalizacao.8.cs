using System.Windows.Forms;

namespace _WELNOZO_Capture
{
    public partial class frmDigitalizacao : Form
    {
    }
}
