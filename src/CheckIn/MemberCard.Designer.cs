namespace CheckIn
{
    partial class MemberCard
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.pbLogo = new System.Windows.Forms.PictureBox();
            this.pbDoor1 = new System.Windows.Forms.PictureBox();
            this.pbDoor2 = new System.Windows.Forms.PictureBox();
            this.pbMember = new System.Windows.Forms.PictureBox();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.btnSettings = new System.Windows.Forms.Button();
            this.lblCountDown = new System.Windows.Forms.Label();
            this.lblDate = new System.Windows.Forms.Label();
            this.lblLocation = new System.Windows.Forms.Label();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.flowLayoutPanel2 = new System.Windows.Forms.FlowLayoutPanel();
            this.lblMessage = new System.Windows.Forms.Label();
            this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
            this.lblMbrType = new System.Windows.Forms.Label();
            this.lblMbrStatus = new System.Windows.Forms.Label();
            this.lblLastIn = new System.Windows.Forms.Label();
            this.lblBarCode = new System.Windows.Forms.Label();
            this.lbAccount = new System.Windows.Forms.ListBox();
            this.pbSiteLogo = new System.Windows.Forms.PictureBox();
            this.m_KillFormTimer = new System.Windows.Forms.Timer(this.components);
            this.errLayoutPanel3 = new System.Windows.Forms.FlowLayoutPanel();
            this.lblErrMessage = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.pbLogo)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbDoor1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbDoor2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbMember)).BeginInit();
            this.groupBox1.SuspendLayout();
            this.flowLayoutPanel2.SuspendLayout();
            this.flowLayoutPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbSiteLogo)).BeginInit();
            this.errLayoutPanel3.SuspendLayout();
            this.SuspendLayout();
            // 
            // pbLogo
            // 
            this.pbLogo.BackColor = System.Drawing.Color.Transparent;
            this.pbLogo.Image = global::CheckIn.Properties.Resources.IXSARIX90px;
            this.pbLogo.Location = new System.Drawing.Point(287, 1);
            this.pbLogo.Name = "pbLogo";
            this.pbLogo.Size = new System.Drawing.Size(102, 66);
            this.pbLogo.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pbLogo.TabIndex = 0;
            this.pbLogo.TabStop = false;
            // 
            // pbDoor1
            // 
            this.pbDoor1.BackColor = System.Drawing.Color.Transparent;
            this.pbDoor1.Image = global::CheckIn.Properties.Resources.DoorLeft;
            this.pbDoor1.Location = new System.Drawing.Point(15, 447);
            this.pbDoor1.Name = "pbDoor1";
            this.pbDoor1.Size = new System.Drawing.Size(34, 34);
            this.pbDoor1.TabIndex = 1;
            this.pbDoor1.TabStop = false;
            this.toolTip1.SetToolTip(this.pbDoor1, "Open Door 1");
            this.pbDoor1.Click += new System.EventHandler(this.pbDoor1_Click);
            // 
            // pbDoor2
            // 
            this.pbDoor2.BackColor = System.Drawing.Color.Transparent;
            this.pbDoor2.Image = global::CheckIn.Properties.Resources.DoorRight;
            this.pbDoor2.Location = new System.Drawing.Point(55, 447);
            this.pbDoor2.Name = "pbDoor2";
            this.pbDoor2.Size = new System.Drawing.Size(34, 34);
            this.pbDoor2.TabIndex = 2;
            this.pbDoor2.TabStop = false;
            this.toolTip1.SetToolTip(this.pbDoor2, "Open Door 2");
            this.pbDoor2.Visible = false;
            this.pbDoor2.Click += new System.EventHandler(this.pbDoor2_Click);
            // 
            // pbMember
            // 
            this.pbMember.BackColor = System.Drawing.Color.Transparent;
            this.pbMember.Image = global::CheckIn.Properties.Resources.no_avatar;
            this.pbMember.Location = new System.Drawing.Point(234, 22);
            this.pbMember.Name = "pbMember";
            this.pbMember.Size = new System.Drawing.Size(128, 128);
            this.pbMember.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pbMember.TabIndex = 3;
            this.pbMember.TabStop = false;
            // 
            // btnSettings
            // 
            this.btnSettings.BackColor = System.Drawing.Color.Transparent;
            this.btnSettings.FlatAppearance.BorderSize = 0;
            this.btnSettings.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnSettings.Image = global::CheckIn.Properties.Resources.Gear_icon;
            this.btnSettings.Location = new System.Drawing.Point(344, 440);
            this.btnSettings.Name = "btnSettings";
            this.btnSettings.Size = new System.Drawing.Size(36, 41);
            this.btnSettings.TabIndex = 8;
            this.toolTip1.SetToolTip(this.btnSettings, "Settings");
            this.btnSettings.UseVisualStyleBackColor = false;
            this.btnSettings.Click += new System.EventHandler(this.btnSettings_Click);
            // 
            // lblCountDown
            // 
            this.lblCountDown.BackColor = System.Drawing.Color.Transparent;
            this.lblCountDown.Font = new System.Drawing.Font("Microsoft Sans Serif", 16F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic))), System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblCountDown.ForeColor = System.Drawing.Color.Crimson;
            this.lblCountDown.Location = new System.Drawing.Point(132, 1);
            this.lblCountDown.Name = "lblCountDown";
            this.lblCountDown.Size = new System.Drawing.Size(149, 34);
            this.lblCountDown.TabIndex = 11;
            this.lblCountDown.Text = "CountDown";
            this.lblCountDown.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.toolTip1.SetToolTip(this.lblCountDown, "Click Here to stop timer...");
            this.lblCountDown.Click += new System.EventHandler(this.lblCountDown_Click);
            // 
            // lblDate
            // 
            this.lblDate.BackColor = System.Drawing.Color.Transparent;
            this.lblDate.Font = new System.Drawing.Font("Microsoft Sans Serif", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblDate.ForeColor = System.Drawing.Color.DimGray;
            this.lblDate.Location = new System.Drawing.Point(5, 458);
            this.lblDate.Name = "lblDate";
            this.lblDate.Size = new System.Drawing.Size(384, 23);
            this.lblDate.TabIndex = 4;
            this.lblDate.Text = "DateTime";
            this.lblDate.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblLocation
            // 
            this.lblLocation.BackColor = System.Drawing.Color.Transparent;
            this.lblLocation.Font = new System.Drawing.Font("Microsoft Sans Serif", 18F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblLocation.ForeColor = System.Drawing.Color.Cyan;
            this.lblLocation.Location = new System.Drawing.Point(132, 70);
            this.lblLocation.Name = "lblLocation";
            this.lblLocation.Size = new System.Drawing.Size(248, 62);
            this.lblLocation.TabIndex = 6;
            this.lblLocation.Text = "Location";
            this.lblLocation.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // groupBox1
            // 
            this.groupBox1.BackColor = System.Drawing.SystemColors.ControlLight;
            this.groupBox1.Controls.Add(this.flowLayoutPanel2);
            this.groupBox1.Controls.Add(this.flowLayoutPanel1);
            this.groupBox1.Controls.Add(this.lbAccount);
            this.groupBox1.Controls.Add(this.pbMember);
            this.groupBox1.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.groupBox1.ForeColor = System.Drawing.Color.Black;
            this.groupBox1.Location = new System.Drawing.Point(12, 138);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(368, 299);
            this.groupBox1.TabIndex = 7;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Member Number && Name Here";
            // 
            // flowLayoutPanel2
            // 
            this.flowLayoutPanel2.BackColor = System.Drawing.Color.Transparent;
            this.flowLayoutPanel2.Controls.Add(this.lblMessage);
            this.flowLayoutPanel2.Location = new System.Drawing.Point(6, 154);
            this.flowLayoutPanel2.Name = "flowLayoutPanel2";
            this.flowLayoutPanel2.Size = new System.Drawing.Size(356, 46);
            this.flowLayoutPanel2.TabIndex = 9;
            // 
            // lblMessage
            // 
            this.lblMessage.AutoSize = true;
            this.lblMessage.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblMessage.Location = new System.Drawing.Point(3, 0);
            this.lblMessage.Name = "lblMessage";
            this.lblMessage.Size = new System.Drawing.Size(12, 17);
            this.lblMessage.TabIndex = 0;
            this.lblMessage.Text = " ";
            // 
            // flowLayoutPanel1
            // 
            this.flowLayoutPanel1.BackColor = System.Drawing.Color.Transparent;
            this.flowLayoutPanel1.Controls.Add(this.lblMbrType);
            this.flowLayoutPanel1.Controls.Add(this.lblMbrStatus);
            this.flowLayoutPanel1.Controls.Add(this.lblLastIn);
            this.flowLayoutPanel1.Controls.Add(this.lblBarCode);
            this.flowLayoutPanel1.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
            this.flowLayoutPanel1.Location = new System.Drawing.Point(6, 25);
            this.flowLayoutPanel1.Margin = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            this.flowLayoutPanel1.Padding = new System.Windows.Forms.Padding(0, 5, 0, 10);
            this.flowLayoutPanel1.Size = new System.Drawing.Size(222, 125);
            this.flowLayoutPanel1.TabIndex = 8;
            // 
            // lblMbrType
            // 
            this.lblMbrType.AutoSize = true;
            this.lblMbrType.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblMbrType.Location = new System.Drawing.Point(3, 5);
            this.lblMbrType.Name = "lblMbrType";
            this.lblMbrType.Size = new System.Drawing.Size(54, 17);
            this.lblMbrType.TabIndex = 4;
            this.lblMbrType.Text = "Type: ";
            // 
            // lblMbrStatus
            // 
            this.lblMbrStatus.AutoSize = true;
            this.lblMbrStatus.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.5F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblMbrStatus.Location = new System.Drawing.Point(3, 22);
            this.lblMbrStatus.Name = "lblMbrStatus";
            this.lblMbrStatus.Size = new System.Drawing.Size(55, 15);
            this.lblMbrStatus.TabIndex = 5;
            this.lblMbrStatus.Text = "Status: ";
            // 
            // lblLastIn
            // 
            this.lblLastIn.AutoSize = true;
            this.lblLastIn.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.5F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblLastIn.Location = new System.Drawing.Point(3, 37);
            this.lblLastIn.Name = "lblLastIn";
            this.lblLastIn.Size = new System.Drawing.Size(54, 15);
            this.lblLastIn.TabIndex = 6;
            this.lblLastIn.Text = "Last In:";
            // 
            // lblBarCode
            // 
            this.lblBarCode.AutoSize = true;
            this.lblBarCode.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.5F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblBarCode.Location = new System.Drawing.Point(3, 52);
            this.lblBarCode.Name = "lblBarCode";
            this.lblBarCode.Size = new System.Drawing.Size(66, 15);
            this.lblBarCode.TabIndex = 7;
            this.lblBarCode.Text = "BarCode:";
            // 
            // lbAccount
            // 
            this.lbAccount.BackColor = System.Drawing.SystemColors.ControlLight;
            this.lbAccount.FormattingEnabled = true;
            this.lbAccount.ItemHeight = 20;
            this.lbAccount.Location = new System.Drawing.Point(3, 206);
            this.lbAccount.Name = "lbAccount";
            this.lbAccount.Size = new System.Drawing.Size(362, 84);
            this.lbAccount.TabIndex = 0;
            // 
            // pbSiteLogo
            // 
            this.pbSiteLogo.BackColor = System.Drawing.Color.Transparent;
            this.pbSiteLogo.Location = new System.Drawing.Point(5, 1);
            this.pbSiteLogo.Name = "pbSiteLogo";
            this.pbSiteLogo.Size = new System.Drawing.Size(121, 95);
            this.pbSiteLogo.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pbSiteLogo.TabIndex = 12;
            this.pbSiteLogo.TabStop = false;
            // 
            // m_KillFormTimer
            // 
            this.m_KillFormTimer.Interval = 1000;
            this.m_KillFormTimer.Tick += new System.EventHandler(this.m_KillFormTimer_Tick);
            // 
            // errLayoutPanel3
            // 
            this.errLayoutPanel3.BackColor = System.Drawing.Color.Transparent;
            this.errLayoutPanel3.Controls.Add(this.lblErrMessage);
            this.errLayoutPanel3.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
            this.errLayoutPanel3.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.errLayoutPanel3.Location = new System.Drawing.Point(9, 111);
            this.errLayoutPanel3.Name = "errLayoutPanel3";
            this.errLayoutPanel3.Size = new System.Drawing.Size(200, 21);
            this.errLayoutPanel3.TabIndex = 13;
            // 
            // lblErrMessage
            // 
            this.lblErrMessage.AutoSize = true;
            this.lblErrMessage.Location = new System.Drawing.Point(3, 0);
            this.lblErrMessage.Name = "lblErrMessage";
            this.lblErrMessage.Size = new System.Drawing.Size(58, 17);
            this.lblErrMessage.TabIndex = 0;
            this.lblErrMessage.Text = "errMsg";
            // 
            // MemberCard
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackgroundImage = global::CheckIn.Properties.Resources.NormalBackground;
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.ClientSize = new System.Drawing.Size(392, 493);
            this.Controls.Add(this.lblLocation);
            this.Controls.Add(this.errLayoutPanel3);
            this.Controls.Add(this.btnSettings);
            this.Controls.Add(this.pbDoor2);
            this.Controls.Add(this.pbDoor1);
            this.Controls.Add(this.pbSiteLogo);
            this.Controls.Add(this.lblCountDown);
            this.Controls.Add(this.lblDate);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.pbLogo);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "MemberCard";
            this.Text = "MemberCard";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.MemberCard_FormClosed);
            this.Load += new System.EventHandler(this.MemberCard_Load);
            ((System.ComponentModel.ISupportInitialize)(this.pbLogo)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbDoor1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbDoor2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbMember)).EndInit();
            this.groupBox1.ResumeLayout(false);
            this.flowLayoutPanel2.ResumeLayout(false);
            this.flowLayoutPanel2.PerformLayout();
            this.flowLayoutPanel1.ResumeLayout(false);
            this.flowLayoutPanel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbSiteLogo)).EndInit();
            this.errLayoutPanel3.ResumeLayout(false);
            this.errLayoutPanel3.PerformLayout();
            this.ResumeLayout(false);

        }

        private System.Windows.Forms.PictureBox pbLogo;
        private System.Windows.Forms.PictureBox pbDoor1;
        private System.Windows.Forms.PictureBox pbDoor2;
        private System.Windows.Forms.PictureBox pbMember;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.Label lblDate;
        private System.Windows.Forms.Label lblLocation;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Label lblLastIn;
        private System.Windows.Forms.Label lblMbrStatus;
        private System.Windows.Forms.Label lblMbrType;
        private System.Windows.Forms.Button btnSettings;
        private System.Windows.Forms.Label lblCountDown;
        private System.Windows.Forms.PictureBox pbSiteLogo;
        private System.Windows.Forms.Timer m_KillFormTimer;
        private System.Windows.Forms.ListBox lbAccount;
        private System.Windows.Forms.Label lblBarCode;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel1;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel2;
        private System.Windows.Forms.Label lblMessage;
        private System.Windows.Forms.FlowLayoutPanel errLayoutPanel3;
        private System.Windows.Forms.Label lblErrMessage;
    }
}
