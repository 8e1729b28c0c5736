/*
 * Screen that shows an error set through AssignError and raises Completed when OK is clicked.
 */
using System;
using System.Windows.Forms;

namespace FenriZa.Pdt.UserControls {
	public partial class ErrorMessageControl : UserControl {
		public event EventHandler Completed;

		public ErrorMessageControl() {
			InitializeComponent();
		}

		public void AssignError(string errorCode, string errorMessage) {
			m_ErrorCode.Text = errorCode;
			m_ErrorMessage.Text = errorMessage;
		}

		private void OnOkButtonClick(object sender, EventArgs e) {
			// Copying the delegate first keeps an unsubscribe on another thread from nulling it
			// between the check and the call.
			EventHandler handler = Completed;
			if (handler != null) {
				handler(this, EventArgs.Empty);
			}
		}
	}
}
