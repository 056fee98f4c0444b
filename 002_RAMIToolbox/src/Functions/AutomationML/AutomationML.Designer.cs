namespace RAMIToolbox.Functions.AutomationML
{
    partial class AutomationML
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
            this.radioButtonExport = new System.Windows.Forms.RadioButton();
            this.radioButtonImport = new System.Windows.Forms.RadioButton();
            this.radioButtonSynchronize = new System.Windows.Forms.RadioButton();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.buttonOK = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // radioButtonExport
            // 
            this.radioButtonExport.AutoSize = true;
            this.radioButtonExport.Font = new System.Drawing.Font("Microsoft Sans Serif", 10.25F);
            this.radioButtonExport.Location = new System.Drawing.Point(45, 30);
            this.radioButtonExport.Name = "radioButtonExport";
            this.radioButtonExport.Size = new System.Drawing.Size(258, 21);
            this.radioButtonExport.TabIndex = 0;
            this.radioButtonExport.TabStop = true;
            this.radioButtonExport.Text = "Create AutomationML file from Model";
            this.radioButtonExport.UseVisualStyleBackColor = true;
            this.radioButtonExport.CheckedChanged += new System.EventHandler(this.radioButtonExport_CheckedChanged);
            // 
            // radioButtonImport
            // 
            this.radioButtonImport.AutoSize = true;
            this.radioButtonImport.Font = new System.Drawing.Font("Microsoft Sans Serif", 10.25F);
            this.radioButtonImport.Location = new System.Drawing.Point(45, 64);
            this.radioButtonImport.Name = "radioButtonImport";
            this.radioButtonImport.Size = new System.Drawing.Size(258, 21);
            this.radioButtonImport.TabIndex = 1;
            this.radioButtonImport.TabStop = true;
            this.radioButtonImport.Text = "Create Model from AutomationML file";
            this.radioButtonImport.UseVisualStyleBackColor = true;
            // 
            // radioButtonSynchronize
            // 
            this.radioButtonSynchronize.AutoSize = true;
            this.radioButtonSynchronize.Font = new System.Drawing.Font("Microsoft Sans Serif", 10.25F);
            this.radioButtonSynchronize.Location = new System.Drawing.Point(45, 97);
            this.radioButtonSynchronize.Name = "radioButtonSynchronize";
            this.radioButtonSynchronize.Size = new System.Drawing.Size(290, 21);
            this.radioButtonSynchronize.TabIndex = 2;
            this.radioButtonSynchronize.TabStop = true;
            this.radioButtonSynchronize.Text = "Synchronize model with AutomationML file";
            this.radioButtonSynchronize.UseVisualStyleBackColor = true;
            // 
            // buttonCancel
            // 
            this.buttonCancel.Location = new System.Drawing.Point(296, 147);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(75, 23);
            this.buttonCancel.TabIndex = 3;
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            // 
            // buttonOK
            // 
            this.buttonOK.Location = new System.Drawing.Point(380, 147);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(75, 23);
            this.buttonOK.TabIndex = 4;
            this.buttonOK.Text = "OK";
            this.buttonOK.UseVisualStyleBackColor = true;
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // AutomationML
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(467, 179);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.radioButtonSynchronize);
            this.Controls.Add(this.radioButtonImport);
            this.Controls.Add(this.radioButtonExport);
            this.Name = "AutomationML";
            this.Text = "AutomationML";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.RadioButton radioButtonExport;
        private System.Windows.Forms.RadioButton radioButtonImport;
        private System.Windows.Forms.RadioButton radioButtonSynchronize;
        private System.Windows.Forms.Button buttonCancel;
        private System.Windows.Forms.Button buttonOK;
    }
}
