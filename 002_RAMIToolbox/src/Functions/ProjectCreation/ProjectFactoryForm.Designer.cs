namespace RAMIToolbox.Functions.ProjectCreation
{
    partial class ProjectFactoryForm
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

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.comboBoxCW = new System.Windows.Forms.ComboBox();
            this.comboBoxPR = new System.Windows.Forms.ComboBox();
            this.comboBoxDE = new System.Windows.Forms.ComboBox();
            this.comboBoxCD = new System.Windows.Forms.ComboBox();
            this.comboBoxWS = new System.Windows.Forms.ComboBox();
            this.comboBoxWU = new System.Windows.Forms.ComboBox();
            this.comboBoxEN = new System.Windows.Forms.ComboBox();
            this.checkBoxIncludePPR = new System.Windows.Forms.CheckBox();
            this.checkBoxPR = new System.Windows.Forms.CheckBox();
            this.checkBoxDE = new System.Windows.Forms.CheckBox();
            this.checkBoxCD = new System.Windows.Forms.CheckBox();
            this.checkBoxWS = new System.Windows.Forms.CheckBox();
            this.checkBoxWU = new System.Windows.Forms.CheckBox();
            this.checkBoxEN = new System.Windows.Forms.CheckBox();
            this.checkBoxCW = new System.Windows.Forms.CheckBox();
            this.buttonDeselectAll = new System.Windows.Forms.Button();
            this.buttonSelectAll = new System.Windows.Forms.Button();
            this.buttonOK = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox1.Controls.Add(this.comboBoxCW);
            this.groupBox1.Controls.Add(this.comboBoxPR);
            this.groupBox1.Controls.Add(this.comboBoxDE);
            this.groupBox1.Controls.Add(this.comboBoxCD);
            this.groupBox1.Controls.Add(this.comboBoxWS);
            this.groupBox1.Controls.Add(this.comboBoxWU);
            this.groupBox1.Controls.Add(this.comboBoxEN);
            this.groupBox1.Controls.Add(this.checkBoxIncludePPR);
            this.groupBox1.Controls.Add(this.checkBoxPR);
            this.groupBox1.Controls.Add(this.checkBoxDE);
            this.groupBox1.Controls.Add(this.checkBoxCD);
            this.groupBox1.Controls.Add(this.checkBoxWS);
            this.groupBox1.Controls.Add(this.checkBoxWU);
            this.groupBox1.Controls.Add(this.checkBoxEN);
            this.groupBox1.Controls.Add(this.checkBoxCW);
            this.groupBox1.Location = new System.Drawing.Point(11, 12);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(365, 234);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Choose Models to Create:";
            // 
            // comboBoxCW
            // 
            this.comboBoxCW.FormattingEnabled = true;
            this.comboBoxCW.Location = new System.Drawing.Point(167, 29);
            this.comboBoxCW.Name = "comboBoxCW";
            this.comboBoxCW.Size = new System.Drawing.Size(192, 21);
            this.comboBoxCW.TabIndex = 1;
            // 
            // comboBoxPR
            // 
            this.comboBoxPR.FormattingEnabled = true;
            this.comboBoxPR.Location = new System.Drawing.Point(167, 167);
            this.comboBoxPR.Name = "comboBoxPR";
            this.comboBoxPR.Size = new System.Drawing.Size(192, 21);
            this.comboBoxPR.TabIndex = 13;
            // 
            // comboBoxDE
            // 
            this.comboBoxDE.FormattingEnabled = true;
            this.comboBoxDE.Location = new System.Drawing.Point(167, 144);
            this.comboBoxDE.Name = "comboBoxDE";
            this.comboBoxDE.Size = new System.Drawing.Size(192, 21);
            this.comboBoxDE.TabIndex = 11;
            // 
            // comboBoxCD
            // 
            this.comboBoxCD.FormattingEnabled = true;
            this.comboBoxCD.Location = new System.Drawing.Point(167, 121);
            this.comboBoxCD.Name = "comboBoxCD";
            this.comboBoxCD.Size = new System.Drawing.Size(192, 21);
            this.comboBoxCD.TabIndex = 9;
            // 
            // comboBoxWS
            // 
            this.comboBoxWS.FormattingEnabled = true;
            this.comboBoxWS.Location = new System.Drawing.Point(167, 98);
            this.comboBoxWS.Name = "comboBoxWS";
            this.comboBoxWS.Size = new System.Drawing.Size(192, 21);
            this.comboBoxWS.TabIndex = 7;
            // 
            // comboBoxWU
            // 
            this.comboBoxWU.FormattingEnabled = true;
            this.comboBoxWU.Location = new System.Drawing.Point(167, 75);
            this.comboBoxWU.Name = "comboBoxWU";
            this.comboBoxWU.Size = new System.Drawing.Size(192, 21);
            this.comboBoxWU.TabIndex = 5;
            // 
            // comboBoxEN
            // 
            this.comboBoxEN.FormattingEnabled = true;
            this.comboBoxEN.Location = new System.Drawing.Point(167, 52);
            this.comboBoxEN.Name = "comboBoxEN";
            this.comboBoxEN.Size = new System.Drawing.Size(192, 21);
            this.comboBoxEN.TabIndex = 3;
            // 
            // checkBoxIncludePPR
            // 
            this.checkBoxIncludePPR.AutoSize = true;
            this.checkBoxIncludePPR.Location = new System.Drawing.Point(14, 200);
            this.checkBoxIncludePPR.Name = "checkBoxIncludePPR";
            this.checkBoxIncludePPR.Size = new System.Drawing.Size(86, 17);
            this.checkBoxIncludePPR.TabIndex = 14;
            this.checkBoxIncludePPR.Text = "Include PPR";
            this.checkBoxIncludePPR.UseVisualStyleBackColor = true;
            // 
            // checkBoxPR
            // 
            this.checkBoxPR.AutoSize = true;
            this.checkBoxPR.Checked = true;
            this.checkBoxPR.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxPR.Location = new System.Drawing.Point(14, 167);
            this.checkBoxPR.Name = "checkBoxPR";
            this.checkBoxPR.Size = new System.Drawing.Size(121, 17);
            this.checkBoxPR.TabIndex = 12;
            this.checkBoxPR.Text = "Create PR Structure";
            this.toolTip1.SetToolTip(this.checkBoxPR, "Create Structure for \"Product\" Hierarchy Level\r\n");
            this.checkBoxPR.UseVisualStyleBackColor = true;
            this.checkBoxPR.CheckedChanged += new System.EventHandler(this.checkBoxPR_CheckedChanged);
            // 
            // checkBoxDE
            // 
            this.checkBoxDE.AutoSize = true;
            this.checkBoxDE.Checked = true;
            this.checkBoxDE.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxDE.Location = new System.Drawing.Point(14, 144);
            this.checkBoxDE.Name = "checkBoxDE";
            this.checkBoxDE.Size = new System.Drawing.Size(121, 17);
            this.checkBoxDE.TabIndex = 10;
            this.checkBoxDE.Text = "Create DE Structure";
            this.toolTip1.SetToolTip(this.checkBoxDE, "Create Structure for \"Field Device\" Hierarchy Level\r\n");
            this.checkBoxDE.UseVisualStyleBackColor = true;
            this.checkBoxDE.CheckedChanged += new System.EventHandler(this.checkBoxDE_CheckedChanged);
            // 
            // checkBoxCD
            // 
            this.checkBoxCD.AutoSize = true;
            this.checkBoxCD.Checked = true;
            this.checkBoxCD.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxCD.Location = new System.Drawing.Point(14, 121);
            this.checkBoxCD.Name = "checkBoxCD";
            this.checkBoxCD.Size = new System.Drawing.Size(121, 17);
            this.checkBoxCD.TabIndex = 8;
            this.checkBoxCD.Text = "Create CD Structure";
            this.toolTip1.SetToolTip(this.checkBoxCD, "Create Structure for \"Control Device\" Hierarchy Level\r\n");
            this.checkBoxCD.UseVisualStyleBackColor = true;
            this.checkBoxCD.CheckedChanged += new System.EventHandler(this.checkBoxCD_CheckedChanged);
            // 
            // checkBoxWS
            // 
            this.checkBoxWS.AutoSize = true;
            this.checkBoxWS.Checked = true;
            this.checkBoxWS.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxWS.Location = new System.Drawing.Point(14, 98);
            this.checkBoxWS.Name = "checkBoxWS";
            this.checkBoxWS.Size = new System.Drawing.Size(124, 17);
            this.checkBoxWS.TabIndex = 6;
            this.checkBoxWS.Text = "Create WS Structure";
            this.toolTip1.SetToolTip(this.checkBoxWS, "Create Structure for \"Workstation\" Hierarchy Level\r\n");
            this.checkBoxWS.UseVisualStyleBackColor = true;
            this.checkBoxWS.CheckedChanged += new System.EventHandler(this.checkBoxWS_CheckedChanged);
            // 
            // checkBoxWU
            // 
            this.checkBoxWU.AutoSize = true;
            this.checkBoxWU.Checked = true;
            this.checkBoxWU.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxWU.Location = new System.Drawing.Point(14, 75);
            this.checkBoxWU.Name = "checkBoxWU";
            this.checkBoxWU.Size = new System.Drawing.Size(125, 17);
            this.checkBoxWU.TabIndex = 4;
            this.checkBoxWU.Text = "Create WU Structure";
            this.toolTip1.SetToolTip(this.checkBoxWU, "Create Structure for \"Work Centers\" Hierarchy Level\r\n");
            this.checkBoxWU.UseVisualStyleBackColor = true;
            this.checkBoxWU.CheckedChanged += new System.EventHandler(this.checkBoxWU_CheckedChanged);
            // 
            // checkBoxEN
            // 
            this.checkBoxEN.AutoSize = true;
            this.checkBoxEN.Checked = true;
            this.checkBoxEN.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxEN.Location = new System.Drawing.Point(14, 52);
            this.checkBoxEN.Name = "checkBoxEN";
            this.checkBoxEN.Size = new System.Drawing.Size(121, 17);
            this.checkBoxEN.TabIndex = 2;
            this.checkBoxEN.Text = "Create EN Structure";
            this.toolTip1.SetToolTip(this.checkBoxEN, "Create Structure for \"Enterprise\" Hierarchy Level\r\n");
            this.checkBoxEN.UseVisualStyleBackColor = true;
            this.checkBoxEN.CheckedChanged += new System.EventHandler(this.checkBoxEN_CheckedChanged);
            // 
            // checkBoxCW
            // 
            this.checkBoxCW.AutoSize = true;
            this.checkBoxCW.Checked = true;
            this.checkBoxCW.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxCW.Location = new System.Drawing.Point(14, 29);
            this.checkBoxCW.Name = "checkBoxCW";
            this.checkBoxCW.Size = new System.Drawing.Size(124, 17);
            this.checkBoxCW.TabIndex = 0;
            this.checkBoxCW.Text = "Create CW Structure";
            this.toolTip1.SetToolTip(this.checkBoxCW, "Create Structure for \"Connected World\" Hierarchy Level");
            this.checkBoxCW.UseVisualStyleBackColor = true;
            this.checkBoxCW.CheckedChanged += new System.EventHandler(this.checkBoxCW_CheckedChanged);
            // 
            // buttonDeselectAll
            // 
            this.buttonDeselectAll.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.buttonDeselectAll.Location = new System.Drawing.Point(92, 267);
            this.buttonDeselectAll.Name = "buttonDeselectAll";
            this.buttonDeselectAll.Size = new System.Drawing.Size(75, 23);
            this.buttonDeselectAll.TabIndex = 2;
            this.buttonDeselectAll.Text = "Deselect All";
            this.buttonDeselectAll.UseVisualStyleBackColor = true;
            this.buttonDeselectAll.Click += new System.EventHandler(this.buttonDeselectAll_Clicked);
            // 
            // buttonSelectAll
            // 
            this.buttonSelectAll.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.buttonSelectAll.Location = new System.Drawing.Point(11, 267);
            this.buttonSelectAll.Name = "buttonSelectAll";
            this.buttonSelectAll.Size = new System.Drawing.Size(75, 23);
            this.buttonSelectAll.TabIndex = 1;
            this.buttonSelectAll.Text = "Select All";
            this.buttonSelectAll.UseVisualStyleBackColor = true;
            this.buttonSelectAll.Click += new System.EventHandler(this.buttonSelectAll_Clicked);
            // 
            // buttonOK
            // 
            this.buttonOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonOK.Location = new System.Drawing.Point(301, 267);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(75, 23);
            this.buttonOK.TabIndex = 3;
            this.buttonOK.Text = "OK";
            this.buttonOK.UseVisualStyleBackColor = true;
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Location = new System.Drawing.Point(220, 267);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(75, 23);
            this.buttonCancel.TabIndex = 4;
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            // 
            // ProjectFactoryForm
            // 
            this.AcceptButton = this.buttonOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(388, 302);
            this.Controls.Add(this.buttonDeselectAll);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonSelectAll);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.groupBox1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ProjectFactoryForm";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Create Model Structure";
            this.TopMost = true;
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Button buttonOK;
        private System.Windows.Forms.Button buttonCancel;
        private System.Windows.Forms.CheckBox checkBoxWU;
        private System.Windows.Forms.CheckBox checkBoxEN;
        private System.Windows.Forms.CheckBox checkBoxCW;
        private System.Windows.Forms.Button buttonDeselectAll;
        private System.Windows.Forms.Button buttonSelectAll;
        private System.Windows.Forms.CheckBox checkBoxPR;
        private System.Windows.Forms.CheckBox checkBoxDE;
        private System.Windows.Forms.CheckBox checkBoxCD;
        private System.Windows.Forms.CheckBox checkBoxWS;
        private System.Windows.Forms.CheckBox checkBoxIncludePPR;
        private System.Windows.Forms.ComboBox comboBoxEN;
        private System.Windows.Forms.ComboBox comboBoxDE;
        private System.Windows.Forms.ComboBox comboBoxCD;
        private System.Windows.Forms.ComboBox comboBoxWS;
        private System.Windows.Forms.ComboBox comboBoxWU;
        private System.Windows.Forms.ComboBox comboBoxPR;
        private System.Windows.Forms.ComboBox comboBoxCW;
        private System.Windows.Forms.ToolTip toolTip1;
    }
}
