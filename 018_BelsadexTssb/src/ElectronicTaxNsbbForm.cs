/*
 * Dialog whose two numeric boxes are exposed as read/write string properties, so a caller can
 * preset the values, show the form and read the edited text back.
 */
using System.Windows.Forms;

using JalteRel.WinForm;

namespace Belsadex.Tssb
{
    public partial class ElectronicTaxNsbbForm : Form
    {
        public ElectronicTaxNsbbForm()
        {
            InitializeComponent();
        }

        public string ZzsBddkseLj
        {
            get { return zzsbddkselj.Text; }
            set { zzsbddkselj.Text = value; }
        }

        public string Qmldse
        {
            get { return qmldse.Text; }
            set { qmldse.Text = value; }
        }
    }
}
