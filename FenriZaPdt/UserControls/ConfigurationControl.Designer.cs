namespace FenriZa.Pdt.UserControls
{
    partial class ConfigurationControl
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.m_OkButton = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.m_HostName = new System.Windows.Forms.TextBox();
            this.m_Port = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.m_DeviceType = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.m_DeviceId = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.m_Height = new System.Windows.Forms.TextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.m_Width = new System.Windows.Forms.TextBox();
            this.label6 = new System.Windows.Forms.Label();
            this.m_MessageLabel = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // m_OkButton
            // 
            this.m_OkButton.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.m_OkButton.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.m_OkButton.Location = new System.Drawing.Point(0, 496);
            this.m_OkButton.Name = "m_OkButton";
            this.m_OkButton.Size = new System.Drawing.Size(480, 40);
            this.m_OkButton.TabIndex = 6;
            this.m_OkButton.Text = "OK";
            this.m_OkButton.Click += new System.EventHandler(this.OnOkButtonClick);
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(3, 3);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(173, 40);
            this.label1.Text = "Host Name:";
            // 
            // m_HostName
            // 
            this.m_HostName.Location = new System.Drawing.Point(169, 3);
            this.m_HostName.Name = "m_HostName";
            this.m_HostName.Size = new System.Drawing.Size(308, 41);
            this.m_HostName.TabIndex = 0;
            // 
            // m_Port
            // 
            this.m_Port.Location = new System.Drawing.Point(169, 50);
            this.m_Port.Name = "m_Port";
            this.m_Port.Size = new System.Drawing.Size(308, 41);
            this.m_Port.TabIndex = 1;
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(3, 50);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(173, 40);
            this.label2.Text = "Port:";
            // 
            // m_DeviceType
            // 
            this.m_DeviceType.Location = new System.Drawing.Point(169, 144);
            this.m_DeviceType.Name = "m_DeviceType";
            this.m_DeviceType.Size = new System.Drawing.Size(308, 41);
            this.m_DeviceType.TabIndex = 3;
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(3, 144);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(173, 40);
            this.label3.Text = "Device Type:";
            // 
            // m_DeviceId
            // 
            this.m_DeviceId.Location = new System.Drawing.Point(169, 97);
            this.m_DeviceId.Name = "m_DeviceId";
            this.m_DeviceId.Size = new System.Drawing.Size(308, 41);
            this.m_DeviceId.TabIndex = 2;
            // 
            // label4
            // 
            this.label4.Location = new System.Drawing.Point(3, 97);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(173, 40);
            this.label4.Text = "Device Id:";
            // 
            // m_Height
            // 
            this.m_Height.Location = new System.Drawing.Point(169, 238);
            this.m_Height.Name = "m_Height";
            this.m_Height.Size = new System.Drawing.Size(308, 41);
            this.m_Height.TabIndex = 5;
            // 
            // label5
            // 
            this.label5.Location = new System.Drawing.Point(3, 238);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(173, 40);
            this.label5.Text = "Height:";
            // 
            // m_Width
            // 
            this.m_Width.Location = new System.Drawing.Point(169, 191);
            this.m_Width.Name = "m_Width";
            this.m_Width.Size = new System.Drawing.Size(308, 41);
            this.m_Width.TabIndex = 4;
            // 
            // label6
            // 
            this.label6.Location = new System.Drawing.Point(3, 191);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(173, 40);
            this.label6.Text = "Width:";
            // 
            // m_MessageLabel
            // 
            this.m_MessageLabel.ForeColor = System.Drawing.Color.Red;
            this.m_MessageLabel.Location = new System.Drawing.Point(3, 295);
            this.m_MessageLabel.Name = "m_MessageLabel";
            this.m_MessageLabel.Size = new System.Drawing.Size(474, 40);
            this.m_MessageLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // ConfigurationControl
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.m_MessageLabel);
            this.Controls.Add(this.m_Height);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.m_Width);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.m_DeviceType);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.m_DeviceId);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.m_Port);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.m_HostName);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.m_OkButton);
            this.Name = "ConfigurationControl";
            this.Size = new System.Drawing.Size(480, 536);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Button m_OkButton;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox m_HostName;
        private System.Windows.Forms.TextBox m_Port;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox m_DeviceType;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TextBox m_DeviceId;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.TextBox m_Height;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.TextBox m_Width;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label m_MessageLabel;
    }
}
