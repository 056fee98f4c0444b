namespace RAMIToolbox.BaseGUI
{
    partial class ChoosePathForm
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
            this.trvPackages = new System.Windows.Forms.TreeView();
            this.lblTextSelectedPath = new System.Windows.Forms.Label();
            this.texbSelectedPath = new System.Windows.Forms.TextBox();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // trvPackages
            // 
            this.trvPackages.HideSelection = false;
            this.trvPackages.Location = new System.Drawing.Point(12, 12);
            this.trvPackages.Name = "trvPackages";
            this.trvPackages.Size = new System.Drawing.Size(400, 260);
            this.trvPackages.TabIndex = 0;
            this.trvPackages.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.trvPackages_AfterSelect);
            // 
            // lblTextSelectedPath
            // 
            this.lblTextSelectedPath.AutoSize = true;
            this.lblTextSelectedPath.Location = new System.Drawing.Point(12, 285);
            this.lblTextSelectedPath.Name = "lblTextSelectedPath";
            this.lblTextSelectedPath.Size = new System.Drawing.Size(52, 13);
            this.lblTextSelectedPath.TabIndex = 1;
            this.lblTextSelectedPath.Text = "Selected:";
            // 
            // texbSelectedPath
            // 
            this.texbSelectedPath.Enabled = false;
            this.texbSelectedPath.Location = new System.Drawing.Point(70, 282);
            this.texbSelectedPath.Name = "texbSelectedPath";
            this.texbSelectedPath.Size = new System.Drawing.Size(342, 20);
            this.texbSelectedPath.TabIndex = 2;
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(256, 312);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 3;
            this.btnOK.Text = "OK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(337, 312);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 4;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // ChoosePathForm
            // 
            this.AcceptButton = this.btnOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(424, 347);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.texbSelectedPath);
            this.Controls.Add(this.lblTextSelectedPath);
            this.Controls.Add(this.trvPackages);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ChoosePathForm";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Choose Path";
            this.TopMost = true;
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.TreeView trvPackages;
        private System.Windows.Forms.Label lblTextSelectedPath;
        private System.Windows.Forms.TextBox texbSelectedPath;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnCancel;
    }
}
