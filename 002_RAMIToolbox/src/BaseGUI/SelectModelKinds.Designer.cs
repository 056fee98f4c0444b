namespace RAMIToolbox.BaseGUI
{
    partial class SelectModelKinds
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

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.lblTextLevelLayer = new System.Windows.Forms.Label();
            this.texbLevelLayer = new System.Windows.Forms.TextBox();
            this.chlbModelKinds = new System.Windows.Forms.CheckedListBox();
            this.btnCreate = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lblTextLevelLayer
            // 
            this.lblTextLevelLayer.AutoSize = true;
            this.lblTextLevelLayer.Location = new System.Drawing.Point(12, 15);
            this.lblTextLevelLayer.Name = "lblTextLevelLayer";
            this.lblTextLevelLayer.Size = new System.Drawing.Size(68, 13);
            this.lblTextLevelLayer.TabIndex = 0;
            this.lblTextLevelLayer.Text = "Level/Layer:";
            // 
            // texbLevelLayer
            // 
            this.texbLevelLayer.Enabled = false;
            this.texbLevelLayer.Location = new System.Drawing.Point(86, 12);
            this.texbLevelLayer.Name = "texbLevelLayer";
            this.texbLevelLayer.Size = new System.Drawing.Size(226, 20);
            this.texbLevelLayer.TabIndex = 1;
            // 
            // chlbModelKinds
            // 
            this.chlbModelKinds.CheckOnClick = true;
            this.chlbModelKinds.FormattingEnabled = true;
            this.chlbModelKinds.Location = new System.Drawing.Point(12, 42);
            this.chlbModelKinds.Name = "chlbModelKinds";
            this.chlbModelKinds.Size = new System.Drawing.Size(300, 139);
            this.chlbModelKinds.TabIndex = 2;
            // 
            // btnCreate
            // 
            this.btnCreate.Location = new System.Drawing.Point(156, 192);
            this.btnCreate.Name = "btnCreate";
            this.btnCreate.Size = new System.Drawing.Size(75, 23);
            this.btnCreate.TabIndex = 3;
            this.btnCreate.Text = "Create";
            this.btnCreate.UseVisualStyleBackColor = true;
            this.btnCreate.Click += new System.EventHandler(this.btnCreate_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(237, 192);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 4;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // SelectModelKinds
            // 
            this.AcceptButton = this.btnCreate;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(324, 227);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnCreate);
            this.Controls.Add(this.chlbModelKinds);
            this.Controls.Add(this.texbLevelLayer);
            this.Controls.Add(this.lblTextLevelLayer);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SelectModelKinds";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Add Model";
            this.TopMost = true;
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Label lblTextLevelLayer;
        private System.Windows.Forms.TextBox texbLevelLayer;
        private System.Windows.Forms.CheckedListBox chlbModelKinds;
        private System.Windows.Forms.Button btnCreate;
        private System.Windows.Forms.Button btnCancel;
    }
}
