namespace 导入Flash数据
{
    partial class FormMain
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
            this.label4 = new System.Windows.Forms.Label();
            this.cbB_PortList = new System.Windows.Forms.ComboBox();
            this.cB_ImportVoice = new System.Windows.Forms.CheckBox();
            this.cB_ImportFont = new System.Windows.Forms.CheckBox();
            this.cB_ImportPwrOnImg = new System.Windows.Forms.CheckBox();
            this.tB_PathVoice = new System.Windows.Forms.TextBox();
            this.btn_LoadVoice = new System.Windows.Forms.Button();
            this.btn_LoadFont = new System.Windows.Forms.Button();
            this.btn_Image = new System.Windows.Forms.Button();
            this.tB_PathFont = new System.Windows.Forms.TextBox();
            this.tB_PathPwrImage = new System.Windows.Forms.TextBox();
            this.btn_Import = new System.Windows.Forms.Button();
            this.openFileDialog_bin = new System.Windows.Forms.OpenFileDialog();
            this.panel_Progress = new System.Windows.Forms.Panel();
            this.label_ProgressValue = new System.Windows.Forms.Label();
            this.panel_Progress.SuspendLayout();
            this.SuspendLayout();
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(62, 54);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(44, 18);
            this.label4.TabIndex = 3;
            this.label4.Text = "Port";
            // 
            // cbB_PortList
            // 
            this.cbB_PortList.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbB_PortList.FormattingEnabled = true;
            this.cbB_PortList.Location = new System.Drawing.Point(110, 50);
            this.cbB_PortList.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.cbB_PortList.Name = "cbB_PortList";
            this.cbB_PortList.Size = new System.Drawing.Size(136, 26);
            this.cbB_PortList.TabIndex = 4;
            this.cbB_PortList.TextChanged += new System.EventHandler(this.cbB_PortList_TextChanged);
            this.cbB_PortList.SelectedIndexChanged += new System.EventHandler(this.cbB_PortList_TextChanged);
            this.cbB_PortList.Click += new System.EventHandler(this.cbB_PortList_Click);
            // 
            // cB_ImportVoice
            // 
            this.cB_ImportVoice.AutoSize = true;
            this.cB_ImportVoice.Location = new System.Drawing.Point(668, 298);
            this.cB_ImportVoice.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.cB_ImportVoice.Name = "cB_ImportVoice";
            this.cB_ImportVoice.Size = new System.Drawing.Size(106, 22);
            this.cB_ImportVoice.TabIndex = 5;
            this.cB_ImportVoice.Text = "导入语音";
            this.cB_ImportVoice.UseVisualStyleBackColor = true;
            this.cB_ImportVoice.Visible = false;
            // 
            // cB_ImportFont
            // 
            this.cB_ImportFont.AutoSize = true;
            this.cB_ImportFont.Checked = true;
            this.cB_ImportFont.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cB_ImportFont.Location = new System.Drawing.Point(668, 338);
            this.cB_ImportFont.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.cB_ImportFont.Name = "cB_ImportFont";
            this.cB_ImportFont.Size = new System.Drawing.Size(106, 22);
            this.cB_ImportFont.TabIndex = 6;
            this.cB_ImportFont.Text = "导入字库";
            this.cB_ImportFont.UseVisualStyleBackColor = true;
            this.cB_ImportFont.Visible = false;
            // 
            // cB_ImportPwrOnImg
            // 
            this.cB_ImportPwrOnImg.AutoSize = true;
            this.cB_ImportPwrOnImg.Location = new System.Drawing.Point(668, 376);
            this.cB_ImportPwrOnImg.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.cB_ImportPwrOnImg.Name = "cB_ImportPwrOnImg";
            this.cB_ImportPwrOnImg.Size = new System.Drawing.Size(142, 22);
            this.cB_ImportPwrOnImg.TabIndex = 7;
            this.cB_ImportPwrOnImg.Text = "导入开机图片";
            this.cB_ImportPwrOnImg.UseVisualStyleBackColor = true;
            this.cB_ImportPwrOnImg.Visible = false;
            // 
            // tB_PathVoice
            // 
            this.tB_PathVoice.Font = new System.Drawing.Font("宋体", 10.8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.tB_PathVoice.Location = new System.Drawing.Point(182, 292);
            this.tB_PathVoice.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.tB_PathVoice.Name = "tB_PathVoice";
            this.tB_PathVoice.ReadOnly = true;
            this.tB_PathVoice.Size = new System.Drawing.Size(474, 32);
            this.tB_PathVoice.TabIndex = 8;
            // 
            // btn_LoadVoice
            // 
            this.btn_LoadVoice.Location = new System.Drawing.Point(56, 290);
            this.btn_LoadVoice.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.btn_LoadVoice.Name = "btn_LoadVoice";
            this.btn_LoadVoice.Size = new System.Drawing.Size(120, 34);
            this.btn_LoadVoice.TabIndex = 11;
            this.btn_LoadVoice.Text = "Load";
            this.btn_LoadVoice.UseVisualStyleBackColor = true;
            this.btn_LoadVoice.Click += new System.EventHandler(this.btn_LoadVoice_Click);
            // 
            // btn_LoadFont
            // 
            this.btn_LoadFont.Location = new System.Drawing.Point(56, 136);
            this.btn_LoadFont.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.btn_LoadFont.Name = "btn_LoadFont";
            this.btn_LoadFont.Size = new System.Drawing.Size(120, 34);
            this.btn_LoadFont.TabIndex = 12;
            this.btn_LoadFont.Text = "Load";
            this.btn_LoadFont.UseVisualStyleBackColor = true;
            this.btn_LoadFont.Click += new System.EventHandler(this.btn_LoadFont_Click);
            // 
            // btn_Image
            // 
            this.btn_Image.Location = new System.Drawing.Point(56, 372);
            this.btn_Image.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.btn_Image.Name = "btn_Image";
            this.btn_Image.Size = new System.Drawing.Size(120, 34);
            this.btn_Image.TabIndex = 13;
            this.btn_Image.Text = "加载图片";
            this.btn_Image.UseVisualStyleBackColor = true;
            this.btn_Image.Visible = false;
            this.btn_Image.Click += new System.EventHandler(this.btn_Image_Click);
            // 
            // tB_PathFont
            // 
            this.tB_PathFont.Font = new System.Drawing.Font("宋体", 10.8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.tB_PathFont.Location = new System.Drawing.Point(182, 136);
            this.tB_PathFont.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.tB_PathFont.Name = "tB_PathFont";
            this.tB_PathFont.ReadOnly = true;
            this.tB_PathFont.Size = new System.Drawing.Size(628, 32);
            this.tB_PathFont.TabIndex = 14;
            // 
            // tB_PathPwrImage
            // 
            this.tB_PathPwrImage.Font = new System.Drawing.Font("宋体", 10.8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.tB_PathPwrImage.Location = new System.Drawing.Point(182, 372);
            this.tB_PathPwrImage.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.tB_PathPwrImage.Name = "tB_PathPwrImage";
            this.tB_PathPwrImage.ReadOnly = true;
            this.tB_PathPwrImage.Size = new System.Drawing.Size(474, 32);
            this.tB_PathPwrImage.TabIndex = 15;
            this.tB_PathPwrImage.Visible = false;
            // 
            // btn_Import
            // 
            this.btn_Import.Location = new System.Drawing.Point(123, 214);
            this.btn_Import.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.btn_Import.Name = "btn_Import";
            this.btn_Import.Size = new System.Drawing.Size(608, 47);
            this.btn_Import.TabIndex = 16;
            this.btn_Import.Text = "Import";
            this.btn_Import.UseVisualStyleBackColor = true;
            this.btn_Import.Click += new System.EventHandler(this.btn_Import_Click);
            // 
            // openFileDialog_bin
            // 
            this.openFileDialog_bin.Filter = "bin(*.bin)|*.bin";
            // 
            // panel_Progress
            // 
            this.panel_Progress.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.panel_Progress.Controls.Add(this.label_ProgressValue);
            this.panel_Progress.Location = new System.Drawing.Point(202, 99);
            this.panel_Progress.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.panel_Progress.Name = "panel_Progress";
            this.panel_Progress.Size = new System.Drawing.Size(485, 90);
            this.panel_Progress.TabIndex = 17;
            this.panel_Progress.Visible = false;
            // 
            // label_ProgressValue
            // 
            this.label_ProgressValue.AutoSize = true;
            this.label_ProgressValue.Font = new System.Drawing.Font("宋体", 10.8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label_ProgressValue.Location = new System.Drawing.Point(166, 34);
            this.label_ProgressValue.Name = "label_ProgressValue";
            this.label_ProgressValue.Size = new System.Drawing.Size(175, 22);
            this.label_ProgressValue.TabIndex = 0;
            this.label_ProgressValue.Text = "Please Wait……";
            this.label_ProgressValue.Visible = false;
            // 
            // FormMain
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(9F, 18F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(891, 285);
            this.Controls.Add(this.panel_Progress);
            this.Controls.Add(this.tB_PathFont);
            this.Controls.Add(this.btn_Import);
            this.Controls.Add(this.tB_PathPwrImage);
            this.Controls.Add(this.btn_Image);
            this.Controls.Add(this.btn_LoadFont);
            this.Controls.Add(this.btn_LoadVoice);
            this.Controls.Add(this.tB_PathVoice);
            this.Controls.Add(this.cB_ImportPwrOnImg);
            this.Controls.Add(this.cB_ImportFont);
            this.Controls.Add(this.cB_ImportVoice);
            this.Controls.Add(this.cbB_PortList);
            this.Controls.Add(this.label4);
            this.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.MaximizeBox = false;
            this.Name = "FormMain";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "BT8000 Import Font Tools";
            this.Load += new System.EventHandler(this.FormMain_Load);
            this.panel_Progress.ResumeLayout(false);
            this.panel_Progress.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.ComboBox cbB_PortList;
        private System.Windows.Forms.CheckBox cB_ImportVoice;
        private System.Windows.Forms.CheckBox cB_ImportFont;
        private System.Windows.Forms.CheckBox cB_ImportPwrOnImg;
        private System.Windows.Forms.TextBox tB_PathVoice;
        private System.Windows.Forms.Button btn_LoadVoice;
        private System.Windows.Forms.Button btn_LoadFont;
        private System.Windows.Forms.Button btn_Image;
        private System.Windows.Forms.TextBox tB_PathFont;
        private System.Windows.Forms.TextBox tB_PathPwrImage;
        private System.Windows.Forms.Button btn_Import;
        private System.Windows.Forms.OpenFileDialog openFileDialog_bin;
        private System.Windows.Forms.Panel panel_Progress;
        private System.Windows.Forms.Label label_ProgressValue;
    }
}
