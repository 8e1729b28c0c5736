/*
 * Code half of a fixed-size screen showing only a "Connecting ..." label.
 */
using System.Windows.Forms;

namespace FenriZa.Pdt.UserControls {
	public partial class ConnectingControl : UserControl {
		public ConnectingControl() {
			InitializeComponent();
		}
	}
}
