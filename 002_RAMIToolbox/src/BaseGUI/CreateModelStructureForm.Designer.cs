namespace RAMIToolbox.BaseGUI
{
    partial class CreateModelStructureForm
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
            this.components = new System.ComponentModel.Container();
            this.grbPathSelection = new System.Windows.Forms.GroupBox();
            this.texbShowCurrentPath = new System.Windows.Forms.TextBox();
            this.btnChoosePath = new System.Windows.Forms.Button();
            this.lblTextCurrentPath = new System.Windows.Forms.Label();
            this.btnTemplateValues = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnOK = new System.Windows.Forms.Button();
            this.grbStructureCreation = new System.Windows.Forms.GroupBox();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.lblTextPR = new System.Windows.Forms.Label();
            this.chbPR = new System.Windows.Forms.CheckBox();
            this.texbPR = new System.Windows.Forms.TextBox();
            this.lblTextDE = new System.Windows.Forms.Label();
            this.chbDE = new System.Windows.Forms.CheckBox();
            this.texbDE = new System.Windows.Forms.TextBox();
            this.lblTextCD = new System.Windows.Forms.Label();
            this.chbCD = new System.Windows.Forms.CheckBox();
            this.texbCD = new System.Windows.Forms.TextBox();
            this.lblTextWS = new System.Windows.Forms.Label();
            this.chbWS = new System.Windows.Forms.CheckBox();
            this.texbWS = new System.Windows.Forms.TextBox();
            this.lblTextWU = new System.Windows.Forms.Label();
            this.chbWU = new System.Windows.Forms.CheckBox();
            this.texbWU = new System.Windows.Forms.TextBox();
            this.lblTextEN = new System.Windows.Forms.Label();
            this.chbEN = new System.Windows.Forms.CheckBox();
            this.texbEN = new System.Windows.Forms.TextBox();
            this.lblTextCreatePackage = new System.Windows.Forms.Label();
            this.lblTextRAMIHierarchyLevel = new System.Windows.Forms.Label();
            this.lblTextPackageName = new System.Windows.Forms.Label();
            this.lblTextCW = new System.Windows.Forms.Label();
            this.chbCW = new System.Windows.Forms.CheckBox();
            this.texbCW = new System.Windows.Forms.TextBox();
            this.chbIncludePPR = new System.Windows.Forms.CheckBox();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.grbPathSelection.SuspendLayout();
            this.grbStructureCreation.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // grbPathSelection
            // 
            this.grbPathSelection.Controls.Add(this.texbShowCurrentPath);
            this.grbPathSelection.Controls.Add(this.btnChoosePath);
            this.grbPathSelection.Controls.Add(this.lblTextCurrentPath);
            this.grbPathSelection.Location = new System.Drawing.Point(12, 12);
            this.grbPathSelection.Name = "grbPathSelection";
            this.grbPathSelection.Size = new System.Drawing.Size(527, 44);
            this.grbPathSelection.TabIndex = 0;
            this.grbPathSelection.TabStop = false;
            this.grbPathSelection.Text = "Path Selection";
            // 
            // texbShowCurrentPath
            // 
            this.texbShowCurrentPath.Enabled = false;
            this.texbShowCurrentPath.Location = new System.Drawing.Point(85, 16);
            this.texbShowCurrentPath.Name = "texbShowCurrentPath";
            this.texbShowCurrentPath.Size = new System.Drawing.Size(386, 20);
            this.texbShowCurrentPath.TabIndex = 2;
            // 
            // btnChoosePath
            // 
            this.btnChoosePath.Location = new System.Drawing.Point(478, 13);
            this.btnChoosePath.Name = "btnChoosePath";
            this.btnChoosePath.Size = new System.Drawing.Size(44, 23);
            this.btnChoosePath.TabIndex = 0;
            this.btnChoosePath.Text = ". . .";
            this.toolTip1.SetToolTip(this.btnChoosePath, "Choose a package of a \"RAMI 4.0\" model as entry point to add new packages below");
            this.btnChoosePath.UseVisualStyleBackColor = true;
            this.btnChoosePath.Click += new System.EventHandler(this.btnChoosePath_Click);
            // 
            // lblTextCurrentPath
            // 
            this.lblTextCurrentPath.AutoSize = true;
            this.lblTextCurrentPath.Location = new System.Drawing.Point(10, 20);
            this.lblTextCurrentPath.Name = "lblTextCurrentPath";
            this.lblTextCurrentPath.Size = new System.Drawing.Size(69, 13);
            this.lblTextCurrentPath.TabIndex = 0;
            this.lblTextCurrentPath.Text = "Current Path:";
            // 
            // btnTemplateValues
            // 
            this.btnTemplateValues.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnTemplateValues.Location = new System.Drawing.Point(12, 323);
            this.btnTemplateValues.Name = "btnTemplateValues";
            this.btnTemplateValues.Size = new System.Drawing.Size(158, 23);
            this.btnTemplateValues.TabIndex = 3;
            this.btnTemplateValues.Text = "Fill in Model Template Values";
            this.btnTemplateValues.UseVisualStyleBackColor = true;
            this.btnTemplateValues.Click += new System.EventHandler(this.btnTemplateValues_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(365, 323);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 5;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnOK
            // 
            this.btnOK.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnOK.Location = new System.Drawing.Point(464, 323);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 4;
            this.btnOK.Text = "OK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // grbStructureCreation
            // 
            this.grbStructureCreation.Controls.Add(this.tableLayoutPanel1);
            this.grbStructureCreation.Location = new System.Drawing.Point(12, 62);
            this.grbStructureCreation.Name = "grbStructureCreation";
            this.grbStructureCreation.Size = new System.Drawing.Size(527, 232);
            this.grbStructureCreation.TabIndex = 1;
            this.grbStructureCreation.TabStop = false;
            this.grbStructureCreation.Text = "Structure Creation";
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.CellBorderStyle = System.Windows.Forms.TableLayoutPanelCellBorderStyle.Single;
            this.tableLayoutPanel1.ColumnCount = 3;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 23.25581F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 18.31395F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 58.43023F));
            this.tableLayoutPanel1.Controls.Add(this.lblTextPR, 0, 7);
            this.tableLayoutPanel1.Controls.Add(this.chbPR, 1, 7);
            this.tableLayoutPanel1.Controls.Add(this.texbPR, 2, 7);
            this.tableLayoutPanel1.Controls.Add(this.lblTextDE, 0, 6);
            this.tableLayoutPanel1.Controls.Add(this.chbDE, 1, 6);
            this.tableLayoutPanel1.Controls.Add(this.texbDE, 2, 6);
            this.tableLayoutPanel1.Controls.Add(this.lblTextCD, 0, 5);
            this.tableLayoutPanel1.Controls.Add(this.chbCD, 1, 5);
            this.tableLayoutPanel1.Controls.Add(this.texbCD, 2, 5);
            this.tableLayoutPanel1.Controls.Add(this.lblTextWS, 0, 4);
            this.tableLayoutPanel1.Controls.Add(this.chbWS, 1, 4);
            this.tableLayoutPanel1.Controls.Add(this.texbWS, 2, 4);
            this.tableLayoutPanel1.Controls.Add(this.lblTextWU, 0, 3);
            this.tableLayoutPanel1.Controls.Add(this.chbWU, 1, 3);
            this.tableLayoutPanel1.Controls.Add(this.texbWU, 2, 3);
            this.tableLayoutPanel1.Controls.Add(this.lblTextEN, 0, 2);
            this.tableLayoutPanel1.Controls.Add(this.chbEN, 1, 2);
            this.tableLayoutPanel1.Controls.Add(this.texbEN, 2, 2);
            this.tableLayoutPanel1.Controls.Add(this.lblTextCreatePackage, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this.lblTextRAMIHierarchyLevel, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.lblTextPackageName, 2, 0);
            this.tableLayoutPanel1.Controls.Add(this.lblTextCW, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.chbCW, 1, 1);
            this.tableLayoutPanel1.Controls.Add(this.texbCW, 2, 1);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(3, 16);
            this.tableLayoutPanel1.Margin = new System.Windows.Forms.Padding(2);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 8;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 32F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 24F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 24F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 24F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 24F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 24F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 24F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 24F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(521, 213);
            this.tableLayoutPanel1.TabIndex = 1;
            // 
            // lblTextPR
            // 
            this.lblTextPR.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.lblTextPR.AutoSize = true;
            this.lblTextPR.Location = new System.Drawing.Point(50, 191);
            this.lblTextPR.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.lblTextPR.Name = "lblTextPR";
            this.lblTextPR.Size = new System.Drawing.Size(22, 13);
            this.lblTextPR.TabIndex = 21;
            this.lblTextPR.Text = "PR";
            // 
            // chbPR
            // 
            this.chbPR.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.chbPR.AutoSize = true;
            this.chbPR.Location = new System.Drawing.Point(161, 191);
            this.chbPR.Margin = new System.Windows.Forms.Padding(2);
            this.chbPR.Name = "chbPR";
            this.chbPR.Size = new System.Drawing.Size(15, 14);
            this.chbPR.TabIndex = 13;
            this.toolTip1.SetToolTip(this.chbPR, "Check this to create a new package of the stereotype \"PR\"");
            this.chbPR.UseVisualStyleBackColor = true;
            this.chbPR.CheckedChanged += new System.EventHandler(this.chbPR_CheckedChanged);
            // 
            // texbPR
            // 
            this.texbPR.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.texbPR.Location = new System.Drawing.Point(221, 188);
            this.texbPR.Margin = new System.Windows.Forms.Padding(2);
            this.texbPR.Name = "texbPR";
            this.texbPR.Size = new System.Drawing.Size(294, 20);
            this.texbPR.TabIndex = 14;
            this.toolTip1.SetToolTip(this.texbPR, "The initial name of the package it will have after creation");
            // 
            // lblTextDE
            // 
            this.lblTextDE.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.lblTextDE.AutoSize = true;
            this.lblTextDE.Location = new System.Drawing.Point(50, 164);
            this.lblTextDE.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.lblTextDE.Name = "lblTextDE";
            this.lblTextDE.Size = new System.Drawing.Size(22, 13);
            this.lblTextDE.TabIndex = 18;
            this.lblTextDE.Text = "DE";
            // 
            // chbDE
            // 
            this.chbDE.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.chbDE.AutoSize = true;
            this.chbDE.Location = new System.Drawing.Point(161, 164);
            this.chbDE.Margin = new System.Windows.Forms.Padding(2);
            this.chbDE.Name = "chbDE";
            this.chbDE.Size = new System.Drawing.Size(15, 14);
            this.chbDE.TabIndex = 11;
            this.toolTip1.SetToolTip(this.chbDE, "Check this to create a new package of the stereotype \"DE\"");
            this.chbDE.UseVisualStyleBackColor = true;
            this.chbDE.CheckedChanged += new System.EventHandler(this.chbDE_CheckedChanged);
            // 
            // texbDE
            // 
            this.texbDE.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.texbDE.Location = new System.Drawing.Point(221, 161);
            this.texbDE.Margin = new System.Windows.Forms.Padding(2);
            this.texbDE.Name = "texbDE";
            this.texbDE.Size = new System.Drawing.Size(294, 20);
            this.texbDE.TabIndex = 12;
            this.toolTip1.SetToolTip(this.texbDE, "The initial name of the package it will have after creation");
            // 
            // lblTextCD
            // 
            this.lblTextCD.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.lblTextCD.AutoSize = true;
            this.lblTextCD.Location = new System.Drawing.Point(50, 139);
            this.lblTextCD.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.lblTextCD.Name = "lblTextCD";
            this.lblTextCD.Size = new System.Drawing.Size(22, 13);
            this.lblTextCD.TabIndex = 15;
            this.lblTextCD.Text = "CD";
            // 
            // chbCD
            // 
            this.chbCD.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.chbCD.AutoSize = true;
            this.chbCD.Location = new System.Drawing.Point(161, 139);
            this.chbCD.Margin = new System.Windows.Forms.Padding(2);
            this.chbCD.Name = "chbCD";
            this.chbCD.Size = new System.Drawing.Size(15, 14);
            this.chbCD.TabIndex = 9;
            this.toolTip1.SetToolTip(this.chbCD, "Check this to create a new package of the stereotype \"CD\"");
            this.chbCD.UseVisualStyleBackColor = true;
            this.chbCD.CheckedChanged += new System.EventHandler(this.chbCD_CheckedChanged);
            // 
            // texbCD
            // 
            this.texbCD.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.texbCD.Location = new System.Drawing.Point(221, 136);
            this.texbCD.Margin = new System.Windows.Forms.Padding(2);
            this.texbCD.Name = "texbCD";
            this.texbCD.Size = new System.Drawing.Size(294, 20);
            this.texbCD.TabIndex = 10;
            this.toolTip1.SetToolTip(this.texbCD, "The initial name of the package it will have after creation");
            // 
            // lblTextWS
            // 
            this.lblTextWS.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.lblTextWS.AutoSize = true;
            this.lblTextWS.Location = new System.Drawing.Point(48, 114);
            this.lblTextWS.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.lblTextWS.Name = "lblTextWS";
            this.lblTextWS.Size = new System.Drawing.Size(25, 13);
            this.lblTextWS.TabIndex = 12;
            this.lblTextWS.Text = "WS";
            // 
            // chbWS
            // 
            this.chbWS.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.chbWS.AutoSize = true;
            this.chbWS.Location = new System.Drawing.Point(161, 114);
            this.chbWS.Margin = new System.Windows.Forms.Padding(2);
            this.chbWS.Name = "chbWS";
            this.chbWS.Size = new System.Drawing.Size(15, 14);
            this.chbWS.TabIndex = 7;
            this.toolTip1.SetToolTip(this.chbWS, "Check this to create a new package of the stereotype \"WS\"");
            this.chbWS.UseVisualStyleBackColor = true;
            this.chbWS.CheckedChanged += new System.EventHandler(this.chbWS_CheckedChanged);
            // 
            // texbWS
            // 
            this.texbWS.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.texbWS.Location = new System.Drawing.Point(221, 111);
            this.texbWS.Margin = new System.Windows.Forms.Padding(2);
            this.texbWS.Name = "texbWS";
            this.texbWS.Size = new System.Drawing.Size(294, 20);
            this.texbWS.TabIndex = 8;
            this.toolTip1.SetToolTip(this.texbWS, "The initial name of the package it will have after creation");
            // 
            // lblTextWU
            // 
            this.lblTextWU.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.lblTextWU.AutoSize = true;
            this.lblTextWU.Location = new System.Drawing.Point(48, 89);
            this.lblTextWU.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.lblTextWU.Name = "lblTextWU";
            this.lblTextWU.Size = new System.Drawing.Size(26, 13);
            this.lblTextWU.TabIndex = 9;
            this.lblTextWU.Text = "WU";
            // 
            // chbWU
            // 
            this.chbWU.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.chbWU.AutoSize = true;
            this.chbWU.Location = new System.Drawing.Point(161, 89);
            this.chbWU.Margin = new System.Windows.Forms.Padding(2);
            this.chbWU.Name = "chbWU";
            this.chbWU.Size = new System.Drawing.Size(15, 14);
            this.chbWU.TabIndex = 5;
            this.toolTip1.SetToolTip(this.chbWU, "Check this to create a new package of the stereotype \"WU\"");
            this.chbWU.UseVisualStyleBackColor = true;
            this.chbWU.CheckedChanged += new System.EventHandler(this.chbWU_CheckedChanged);
            // 
            // texbWU
            // 
            this.texbWU.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.texbWU.Location = new System.Drawing.Point(221, 86);
            this.texbWU.Margin = new System.Windows.Forms.Padding(2);
            this.texbWU.Name = "texbWU";
            this.texbWU.Size = new System.Drawing.Size(294, 20);
            this.texbWU.TabIndex = 6;
            this.toolTip1.SetToolTip(this.texbWU, "The initial name of the package it will have after creation");
            // 
            // lblTextEN
            // 
            this.lblTextEN.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.lblTextEN.AutoSize = true;
            this.lblTextEN.Location = new System.Drawing.Point(50, 64);
            this.lblTextEN.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.lblTextEN.Name = "lblTextEN";
            this.lblTextEN.Size = new System.Drawing.Size(22, 13);
            this.lblTextEN.TabIndex = 6;
            this.lblTextEN.Text = "EN";
            // 
            // chbEN
            // 
            this.chbEN.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.chbEN.AutoSize = true;
            this.chbEN.Location = new System.Drawing.Point(161, 64);
            this.chbEN.Margin = new System.Windows.Forms.Padding(2);
            this.chbEN.Name = "chbEN";
            this.chbEN.Size = new System.Drawing.Size(15, 14);
            this.chbEN.TabIndex = 3;
            this.toolTip1.SetToolTip(this.chbEN, "Check this to create a new package of the stereotype \"EN\"");
            this.chbEN.UseVisualStyleBackColor = true;
            this.chbEN.CheckedChanged += new System.EventHandler(this.chbEN_CheckedChanged);
            // 
            // texbEN
            // 
            this.texbEN.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.texbEN.Location = new System.Drawing.Point(221, 61);
            this.texbEN.Margin = new System.Windows.Forms.Padding(2);
            this.texbEN.Name = "texbEN";
            this.texbEN.Size = new System.Drawing.Size(294, 20);
            this.texbEN.TabIndex = 4;
            this.toolTip1.SetToolTip(this.texbEN, "The initial name of the package it will have after creation");
            // 
            // lblTextCreatePackage
            // 
            this.lblTextCreatePackage.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.lblTextCreatePackage.AutoSize = true;
            this.lblTextCreatePackage.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblTextCreatePackage.Location = new System.Drawing.Point(134, 1);
            this.lblTextCreatePackage.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.lblTextCreatePackage.Name = "lblTextCreatePackage";
            this.lblTextCreatePackage.Size = new System.Drawing.Size(69, 32);
            this.lblTextCreatePackage.TabIndex = 1;
            this.lblTextCreatePackage.Text = "Create Package";
            // 
            // lblTextRAMIHierarchyLevel
            // 
            this.lblTextRAMIHierarchyLevel.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.lblTextRAMIHierarchyLevel.AutoSize = true;
            this.lblTextRAMIHierarchyLevel.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblTextRAMIHierarchyLevel.Location = new System.Drawing.Point(3, 1);
            this.lblTextRAMIHierarchyLevel.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.lblTextRAMIHierarchyLevel.Name = "lblTextRAMIHierarchyLevel";
            this.lblTextRAMIHierarchyLevel.Size = new System.Drawing.Size(115, 32);
            this.lblTextRAMIHierarchyLevel.TabIndex = 0;
            this.lblTextRAMIHierarchyLevel.Text = "RAMI Hierarchy Level";
            // 
            // lblTextPackageName
            // 
            this.lblTextPackageName.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.lblTextPackageName.AutoSize = true;
            this.lblTextPackageName.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblTextPackageName.Location = new System.Drawing.Point(311, 9);
            this.lblTextPackageName.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.lblTextPackageName.Name = "lblTextPackageName";
            this.lblTextPackageName.Size = new System.Drawing.Size(114, 16);
            this.lblTextPackageName.TabIndex = 2;
            this.lblTextPackageName.Text = "Package Name";
            // 
            // lblTextCW
            // 
            this.lblTextCW.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.lblTextCW.AutoSize = true;
            this.lblTextCW.Location = new System.Drawing.Point(48, 39);
            this.lblTextCW.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.lblTextCW.Name = "lblTextCW";
            this.lblTextCW.Size = new System.Drawing.Size(25, 13);
            this.lblTextCW.TabIndex = 3;
            this.lblTextCW.Text = "CW";
            // 
            // chbCW
            // 
            this.chbCW.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.chbCW.AutoSize = true;
            this.chbCW.Location = new System.Drawing.Point(161, 39);
            this.chbCW.Margin = new System.Windows.Forms.Padding(2);
            this.chbCW.Name = "chbCW";
            this.chbCW.Size = new System.Drawing.Size(15, 14);
            this.chbCW.TabIndex = 1;
            this.toolTip1.SetToolTip(this.chbCW, "Check this to create a new package of the stereotype \"CW\"");
            this.chbCW.UseVisualStyleBackColor = true;
            this.chbCW.CheckedChanged += new System.EventHandler(this.chbCW_CheckedChanged);
            // 
            // texbCW
            // 
            this.texbCW.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.texbCW.Location = new System.Drawing.Point(221, 36);
            this.texbCW.Margin = new System.Windows.Forms.Padding(2);
            this.texbCW.Name = "texbCW";
            this.texbCW.Size = new System.Drawing.Size(294, 20);
            this.texbCW.TabIndex = 2;
            this.toolTip1.SetToolTip(this.texbCW, "The initial name of the package it will have after creation");
            // 
            // chbIncludePPR
            // 
            this.chbIncludePPR.AutoSize = true;
            this.chbIncludePPR.Location = new System.Drawing.Point(15, 300);
            this.chbIncludePPR.Name = "chbIncludePPR";
            this.chbIncludePPR.Size = new System.Drawing.Size(86, 17);
            this.chbIncludePPR.TabIndex = 2;
            this.chbIncludePPR.Text = "Include PPR";
            this.chbIncludePPR.UseVisualStyleBackColor = true;
            // 
            // CreateModelStructureForm
            // 
            this.AcceptButton = this.btnOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(548, 353);
            this.Controls.Add(this.chbIncludePPR);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnTemplateValues);
            this.Controls.Add(this.grbStructureCreation);
            this.Controls.Add(this.grbPathSelection);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "CreateModelStructureForm";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Create Model Structure";
            this.TopMost = true;
            this.grbPathSelection.ResumeLayout(false);
            this.grbPathSelection.PerformLayout();
            this.grbStructureCreation.ResumeLayout(false);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.GroupBox grbPathSelection;
        private System.Windows.Forms.TextBox texbShowCurrentPath;
        private System.Windows.Forms.Button btnChoosePath;
        private System.Windows.Forms.Label lblTextCurrentPath;
        private System.Windows.Forms.Button btnTemplateValues;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.GroupBox grbStructureCreation;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.Label lblTextPR;
        private System.Windows.Forms.CheckBox chbPR;
        private System.Windows.Forms.TextBox texbPR;
        private System.Windows.Forms.Label lblTextDE;
        private System.Windows.Forms.CheckBox chbDE;
        private System.Windows.Forms.TextBox texbDE;
        private System.Windows.Forms.Label lblTextCD;
        private System.Windows.Forms.CheckBox chbCD;
        private System.Windows.Forms.TextBox texbCD;
        private System.Windows.Forms.Label lblTextWS;
        private System.Windows.Forms.CheckBox chbWS;
        private System.Windows.Forms.TextBox texbWS;
        private System.Windows.Forms.Label lblTextWU;
        private System.Windows.Forms.CheckBox chbWU;
        private System.Windows.Forms.TextBox texbWU;
        private System.Windows.Forms.Label lblTextEN;
        private System.Windows.Forms.CheckBox chbEN;
        private System.Windows.Forms.TextBox texbEN;
        private System.Windows.Forms.Label lblTextCreatePackage;
        private System.Windows.Forms.Label lblTextRAMIHierarchyLevel;
        private System.Windows.Forms.Label lblTextPackageName;
        private System.Windows.Forms.Label lblTextCW;
        private System.Windows.Forms.CheckBox chbCW;
        private System.Windows.Forms.TextBox texbCW;
        private System.Windows.Forms.CheckBox chbIncludePPR;
        private System.Windows.Forms.ToolTip toolTip1;
    }
}
