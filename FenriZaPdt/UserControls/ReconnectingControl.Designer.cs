#pragma warning disable 108
using System.Drawing;
using System.Windows.Forms;

using System.Resources;
namespace FenriZa.Pdt.UserControls {
	partial class ReconnectingControl : System.Windows.Forms.UserControl {
		protected override void Dispose(bool disposing) {
			if (disposing && components != null) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region 대화 컨트롤러에서 디자이너를 사용하여 생성한 코드



		/// <summary>
		/// 디자이너 지원에 필요한 메서드입니다.
		/// 이 메서드의 내용을
		/// 코드 편집기로 수정하지 마세요.
		/// </summary>
		private void InitializeComponent() {
			label1 = new System.Windows.Forms.Label();
			this.SuspendLayout();
			label1.BackColor = System.Drawing.Color.Black;
			label1.ForeColor = System.Drawing.Color.White;
			label1.Location = new System.Drawing.Point(140, 248);
			label1.Name = "label1";
			label1.Size = new System.Drawing.Size(200, 40);
			label1.Text = "Reconnecting ...";
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			BackColor = System.Drawing.Color.White;
			this.Controls.Add(label1);
			this.Name = "ReconnectingControl";
			this.Size = new System.Drawing.Size(480, 536);
			this.ResumeLayout(false);
		}
		#endregion

		private System.Windows.Forms.Label label1;

		/// <summary>
		/// 필수 디자이너 변수입니다.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
	}
}
