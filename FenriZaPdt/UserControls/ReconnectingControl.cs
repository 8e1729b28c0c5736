/*
 * Code half of a fixed-size screen showing only a "Reconnecting ..." label.
 */
using System.Windows.Forms;

namespace FenriZa.Pdt.UserControls {
	public partial class ReconnectingControl : UserControl {
		public ReconnectingControl() {
			InitializeComponent();
		}
	}
}
