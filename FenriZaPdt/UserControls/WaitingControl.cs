/*
 * A plain white panel showing only a centred "Waiting..." label, with no behaviour.
 */
using System.Windows.Forms;

namespace FenriZa.Pdt.UserControls
{
    public partial class WaitingControl : UserControl
    {
        #region Constructors

        public WaitingControl()
        {
            InitializeComponent();
        }
        #endregion



    }
}
