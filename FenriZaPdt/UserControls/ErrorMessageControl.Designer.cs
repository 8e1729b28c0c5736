#pragma warning disable 108
using System;
using System.Drawing;
using System.Windows.Forms;

using System.Resources;
namespace FenriZa.Pdt.UserControls {
	partial class ErrorMessageControl : System.Windows.Forms.UserControl {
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
			m_OkButton = new System.Windows.Forms.Button();
			label2 = new System.Windows.Forms.Label();
			m_ErrorCode = new System.Windows.Forms.Label();
			m_ErrorMessage = new System.Windows.Forms.Label();
			this.SuspendLayout();
			label1.BackColor = System.Drawing.Color.Black;
			label1.Dock = System.Windows.Forms.DockStyle.Top;
			label1.ForeColor = System.Drawing.Color.White;
			label1.Location = new System.Drawing.Point(0, 0);
			label1.Name = "label1";
			label1.Size = new System.Drawing.Size(480, 40);
			label1.Text = "Error Message";
			label1.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			m_OkButton.BackColor = System.Drawing.Color.FromArgb(255, 128, 128);
			m_OkButton.Dock = System.Windows.Forms.DockStyle.Bottom;
			m_OkButton.Location = new System.Drawing.Point(0, 496);
			m_OkButton.Name = "m_OkButton";
			m_OkButton.Size = new System.Drawing.Size(480, 40);
			m_OkButton.TabIndex = 1;
			m_OkButton.Text = "OK";
			m_OkButton.Click += new System.EventHandler(OnOkButtonClick);
			label2.BackColor = System.Drawing.Color.Black;
			label2.ForeColor = System.Drawing.Color.White;
			label2.Location = new System.Drawing.Point(0, 40);
			label2.Name = "label2";
			label2.Size = new System.Drawing.Size(143, 40);
			label2.Text = "Error Code:";
			m_ErrorCode.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			m_ErrorCode.BackColor = System.Drawing.Color.Black;
			m_ErrorCode.ForeColor = System.Drawing.Color.White;
			m_ErrorCode.Location = new System.Drawing.Point(142, 40);
			m_ErrorCode.Name = "m_ErrorCode";
			m_ErrorCode.Size = new System.Drawing.Size(338, 40);
			m_ErrorMessage.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			m_ErrorMessage.BackColor = System.Drawing.Color.Black;
			m_ErrorMessage.ForeColor = System.Drawing.Color.White;
			m_ErrorMessage.Location = new System.Drawing.Point(0, 80);
			m_ErrorMessage.Name = "m_ErrorMessage";
			m_ErrorMessage.Size = new System.Drawing.Size(480, 413);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			BackColor = System.Drawing.Color.White;
			this.Controls.Add(m_ErrorMessage);
			this.Controls.Add(m_ErrorCode);
			this.Controls.Add(label2);
			this.Controls.Add(label1);
			this.Controls.Add(m_OkButton);
			this.Name = "ErrorMessageControl";
			this.Size = new System.Drawing.Size(480, 536);
			this.ResumeLayout(false);
		}
		#endregion

		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Button m_OkButton;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label m_ErrorCode;
		private System.Windows.Forms.Label m_ErrorMessage;

		/// <summary>
		/// 필수 디자이너 변수입니다.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
	}
}
