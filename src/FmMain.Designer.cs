namespace AutoBackup
{
    partial class FmMain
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
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.txtDatabase6 = new System.Windows.Forms.TextBox();
            this.label6 = new System.Windows.Forms.Label();
            this.txtDatabase5 = new System.Windows.Forms.TextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.txtDatabase4 = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.txtDatabase3 = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.txtDatabase2 = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.txtDatabase1 = new System.Windows.Forms.TextBox();
            this.lbInfo6 = new System.Windows.Forms.Label();
            this.lbInfo5 = new System.Windows.Forms.Label();
            this.lbInfo4 = new System.Windows.Forms.Label();
            this.lbInfo3 = new System.Windows.Forms.Label();
            this.lbInfo2 = new System.Windows.Forms.Label();
            this.lbInfo1 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.dateTime = new System.Windows.Forms.DateTimePicker();
            this.btnSave = new System.Windows.Forms.Button();
            this.label7 = new System.Windows.Forms.Label();
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.lbInfo = new System.Windows.Forms.ToolStripStatusLabel();
            this.progressBar1 = new System.Windows.Forms.ToolStripProgressBar();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.statusStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.txtDatabase6);
            this.groupBox1.Controls.Add(this.label6);
            this.groupBox1.Controls.Add(this.txtDatabase5);
            this.groupBox1.Controls.Add(this.label5);
            this.groupBox1.Controls.Add(this.txtDatabase4);
            this.groupBox1.Controls.Add(this.label4);
            this.groupBox1.Controls.Add(this.txtDatabase3);
            this.groupBox1.Controls.Add(this.label3);
            this.groupBox1.Controls.Add(this.txtDatabase2);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this.txtDatabase1);
            this.groupBox1.Controls.Add(this.lbInfo6);
            this.groupBox1.Controls.Add(this.lbInfo5);
            this.groupBox1.Controls.Add(this.lbInfo4);
            this.groupBox1.Controls.Add(this.lbInfo3);
            this.groupBox1.Controls.Add(this.lbInfo2);
            this.groupBox1.Controls.Add(this.lbInfo1);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Location = new System.Drawing.Point(12, 12);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(587, 211);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "数据库列表";
            // 
            // txtDatabase6
            // 
            this.txtDatabase6.Location = new System.Drawing.Point(79, 169);
            this.txtDatabase6.Name = "txtDatabase6";
            this.txtDatabase6.Size = new System.Drawing.Size(100, 21);
            this.txtDatabase6.TabIndex = 1;
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(23, 172);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(11, 12);
            this.label6.TabIndex = 0;
            this.label6.Text = "6";
            // 
            // txtDatabase5
            // 
            this.txtDatabase5.Location = new System.Drawing.Point(79, 142);
            this.txtDatabase5.Name = "txtDatabase5";
            this.txtDatabase5.Size = new System.Drawing.Size(100, 21);
            this.txtDatabase5.TabIndex = 1;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(23, 145);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(11, 12);
            this.label5.TabIndex = 0;
            this.label5.Text = "5";
            // 
            // txtDatabase4
            // 
            this.txtDatabase4.Location = new System.Drawing.Point(79, 115);
            this.txtDatabase4.Name = "txtDatabase4";
            this.txtDatabase4.Size = new System.Drawing.Size(100, 21);
            this.txtDatabase4.TabIndex = 1;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(23, 118);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(11, 12);
            this.label4.TabIndex = 0;
            this.label4.Text = "4";
            // 
            // txtDatabase3
            // 
            this.txtDatabase3.Location = new System.Drawing.Point(79, 88);
            this.txtDatabase3.Name = "txtDatabase3";
            this.txtDatabase3.Size = new System.Drawing.Size(100, 21);
            this.txtDatabase3.TabIndex = 1;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(23, 91);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(11, 12);
            this.label3.TabIndex = 0;
            this.label3.Text = "3";
            // 
            // txtDatabase2
            // 
            this.txtDatabase2.Location = new System.Drawing.Point(79, 61);
            this.txtDatabase2.Name = "txtDatabase2";
            this.txtDatabase2.Size = new System.Drawing.Size(100, 21);
            this.txtDatabase2.TabIndex = 1;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(23, 64);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(11, 12);
            this.label2.TabIndex = 0;
            this.label2.Text = "2";
            // 
            // txtDatabase1
            // 
            this.txtDatabase1.Location = new System.Drawing.Point(79, 34);
            this.txtDatabase1.Name = "txtDatabase1";
            this.txtDatabase1.Size = new System.Drawing.Size(100, 21);
            this.txtDatabase1.TabIndex = 1;
            // 
            // lbInfo6
            // 
            this.lbInfo6.AutoSize = true;
            this.lbInfo6.Location = new System.Drawing.Point(185, 172);
            this.lbInfo6.Name = "lbInfo6";
            this.lbInfo6.Size = new System.Drawing.Size(0, 12);
            this.lbInfo6.TabIndex = 0;
            // 
            // lbInfo5
            // 
            this.lbInfo5.AutoSize = true;
            this.lbInfo5.Location = new System.Drawing.Point(185, 145);
            this.lbInfo5.Name = "lbInfo5";
            this.lbInfo5.Size = new System.Drawing.Size(0, 12);
            this.lbInfo5.TabIndex = 0;
            // 
            // lbInfo4
            // 
            this.lbInfo4.AutoSize = true;
            this.lbInfo4.Location = new System.Drawing.Point(185, 118);
            this.lbInfo4.Name = "lbInfo4";
            this.lbInfo4.Size = new System.Drawing.Size(0, 12);
            this.lbInfo4.TabIndex = 0;
            // 
            // lbInfo3
            // 
            this.lbInfo3.AutoSize = true;
            this.lbInfo3.Location = new System.Drawing.Point(185, 91);
            this.lbInfo3.Name = "lbInfo3";
            this.lbInfo3.Size = new System.Drawing.Size(0, 12);
            this.lbInfo3.TabIndex = 0;
            // 
            // lbInfo2
            // 
            this.lbInfo2.AutoSize = true;
            this.lbInfo2.Location = new System.Drawing.Point(185, 64);
            this.lbInfo2.Name = "lbInfo2";
            this.lbInfo2.Size = new System.Drawing.Size(0, 12);
            this.lbInfo2.TabIndex = 0;
            // 
            // lbInfo1
            // 
            this.lbInfo1.AutoSize = true;
            this.lbInfo1.Location = new System.Drawing.Point(185, 37);
            this.lbInfo1.Name = "lbInfo1";
            this.lbInfo1.Size = new System.Drawing.Size(0, 12);
            this.lbInfo1.TabIndex = 0;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(23, 37);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(11, 12);
            this.label1.TabIndex = 0;
            this.label1.Text = "1";
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.dateTime);
            this.groupBox2.Location = new System.Drawing.Point(12, 229);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(587, 56);
            this.groupBox2.TabIndex = 1;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "备份时间";
            // 
            // dateTime
            // 
            this.dateTime.CustomFormat = "HH:mm";
            this.dateTime.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dateTime.Location = new System.Drawing.Point(25, 20);
            this.dateTime.Name = "dateTime";
            this.dateTime.ShowUpDown = true;
            this.dateTime.Size = new System.Drawing.Size(92, 21);
            this.dateTime.TabIndex = 0;
            // 
            // btnSave
            // 
            this.btnSave.Location = new System.Drawing.Point(12, 291);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(587, 39);
            this.btnSave.TabIndex = 2;
            this.btnSave.Text = "保存";
            this.btnSave.UseVisualStyleBackColor = true;
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // label7
            // 
            this.label7.Font = new System.Drawing.Font("宋体", 18F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label7.Location = new System.Drawing.Point(625, 12);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(51, 318);
            this.label7.TabIndex = 3;
            this.label7.Text = "数据库自动备份，请勿关闭！";
            // 
            // statusStrip1
            // 
            this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.lbInfo,
            this.progressBar1});
            this.statusStrip1.Location = new System.Drawing.Point(0, 343);
            this.statusStrip1.Name = "statusStrip1";
            this.statusStrip1.Size = new System.Drawing.Size(688, 22);
            this.statusStrip1.SizingGrip = false;
            this.statusStrip1.TabIndex = 4;
            this.statusStrip1.Text = "statusStrip1";
            // 
            // lbInfo
            // 
            this.lbInfo.Name = "lbInfo";
            this.lbInfo.Size = new System.Drawing.Size(0, 17);
            // 
            // progressBar1
            // 
            this.progressBar1.Name = "progressBar1";
            this.progressBar1.Size = new System.Drawing.Size(100, 16);
            this.progressBar1.Visible = false;
            // 
            // FmMain
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(688, 365);
            this.Controls.Add(this.statusStrip1);
            this.Controls.Add(this.label7);
            this.Controls.Add(this.btnSave);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.groupBox1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FmMain";
            this.Text = "SQLServer自动备份工具";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FmMain_FormClosing);
            this.Load += new System.EventHandler(this.FmMain_Load);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.statusStrip1.ResumeLayout(false);
            this.statusStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.TextBox txtDatabase6;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.TextBox txtDatabase5;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.TextBox txtDatabase4;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.TextBox txtDatabase3;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TextBox txtDatabase2;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox txtDatabase1;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.DateTimePicker dateTime;
        private System.Windows.Forms.Button btnSave;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label lbInfo6;
        private System.Windows.Forms.Label lbInfo5;
        private System.Windows.Forms.Label lbInfo4;
        private System.Windows.Forms.Label lbInfo3;
        private System.Windows.Forms.Label lbInfo2;
        private System.Windows.Forms.Label lbInfo1;
        private System.Windows.Forms.StatusStrip statusStrip1;
        private System.Windows.Forms.ToolStripStatusLabel lbInfo;
        private System.Windows.Forms.ToolStripProgressBar progressBar1;
    }
}
