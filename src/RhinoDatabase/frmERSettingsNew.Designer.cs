namespace RhinoDatabase
{
    partial class frmERSettingsNew
    {
        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.lblTitle = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.txtERURL = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.txtToken = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.cbReport1Enabled = new System.Windows.Forms.CheckBox();
            this.label4 = new System.Windows.Forms.Label();
            this.cbReport2Enabled = new System.Windows.Forms.CheckBox();
            this.pReport1 = new System.Windows.Forms.Panel();
            this.pReport2 = new System.Windows.Forms.Panel();
            this.label5 = new System.Windows.Forms.Label();
            this.txtSchemaID1 = new System.Windows.Forms.TextBox();
            this.label6 = new System.Windows.Forms.Label();
            this.txtSourceField1 = new System.Windows.Forms.TextBox();
            this.label7 = new System.Windows.Forms.Label();
            this.txtLocationField1 = new System.Windows.Forms.TextBox();
            this.label8 = new System.Windows.Forms.Label();
            this.txtCommentField1 = new System.Windows.Forms.TextBox();
            this.label9 = new System.Windows.Forms.Label();
            this.cbRhinoNameType1 = new System.Windows.Forms.ComboBox();
            this.lblSubjectGroupID1 = new System.Windows.Forms.Label();
            this.txtSubjectGroupID1 = new System.Windows.Forms.TextBox();
            this.label10 = new System.Windows.Forms.Label();
            this.cbFilter1 = new System.Windows.Forms.ComboBox();
            this.pFilter1 = new System.Windows.Forms.Panel();
            this.label12 = new System.Windows.Forms.Label();
            this.txtFilterField1 = new System.Windows.Forms.TextBox();
            this.label14 = new System.Windows.Forms.Label();
            this.txtFilterCondition1 = new System.Windows.Forms.TextBox();
            this.label15 = new System.Windows.Forms.Label();
            this.cbReportType1 = new System.Windows.Forms.ComboBox();
            this.pField1 = new System.Windows.Forms.Panel();
            this.lblReportType = new System.Windows.Forms.Label();
            this.txtAnimalNo1 = new System.Windows.Forms.TextBox();
            this.label16 = new System.Windows.Forms.Label();
            this.txtRhinoFieldName1 = new System.Windows.Forms.TextBox();
            this.label17 = new System.Windows.Forms.Label();
            this.txtConditionField1 = new System.Windows.Forms.TextBox();
            this.label18 = new System.Windows.Forms.Label();
            this.txtSexField1 = new System.Windows.Forms.TextBox();
            this.label19 = new System.Windows.Forms.Label();
            this.txtAgeField1 = new System.Windows.Forms.TextBox();
            this.label32 = new System.Windows.Forms.Label();
            this.txtSchemaID2 = new System.Windows.Forms.TextBox();
            this.label31 = new System.Windows.Forms.Label();
            this.txtSourceField2 = new System.Windows.Forms.TextBox();
            this.label30 = new System.Windows.Forms.Label();
            this.txtLocationField2 = new System.Windows.Forms.TextBox();
            this.label29 = new System.Windows.Forms.Label();
            this.txtCommentField2 = new System.Windows.Forms.TextBox();
            this.label27 = new System.Windows.Forms.Label();
            this.cbRhinoNameType2 = new System.Windows.Forms.ComboBox();
            this.lblSubjectGroupID2 = new System.Windows.Forms.Label();
            this.txtSubjectGroupID2 = new System.Windows.Forms.TextBox();
            this.label26 = new System.Windows.Forms.Label();
            this.cbFilter2 = new System.Windows.Forms.ComboBox();
            this.pFilter2 = new System.Windows.Forms.Panel();
            this.label23 = new System.Windows.Forms.Label();
            this.txtFilterField2 = new System.Windows.Forms.TextBox();
            this.label24 = new System.Windows.Forms.Label();
            this.txtFilterCondition2 = new System.Windows.Forms.TextBox();
            this.label25 = new System.Windows.Forms.Label();
            this.cbReportType2 = new System.Windows.Forms.ComboBox();
            this.lblReportType2 = new System.Windows.Forms.Label();
            this.txtAnimalNo2 = new System.Windows.Forms.TextBox();
            this.label22 = new System.Windows.Forms.Label();
            this.txtRhinoFieldName2 = new System.Windows.Forms.TextBox();
            this.label21 = new System.Windows.Forms.Label();
            this.txtConditionField2 = new System.Windows.Forms.TextBox();
            this.label20 = new System.Windows.Forms.Label();
            this.txtSexField2 = new System.Windows.Forms.TextBox();
            this.label13 = new System.Windows.Forms.Label();
            this.txtAgeField2 = new System.Windows.Forms.TextBox();
            this.panel1 = new System.Windows.Forms.Panel();
            this.btnSave = new System.Windows.Forms.Button();
            this.btnClose = new System.Windows.Forms.Button();
            this.pReport1.SuspendLayout();
            this.pReport2.SuspendLayout();
            this.pFilter1.SuspendLayout();
            this.pField1.SuspendLayout();
            this.pFilter2.SuspendLayout();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblTitle
            // 
            this.lblTitle.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold);
            this.lblTitle.AutoSize = true;
            this.lblTitle.Location = new System.Drawing.Point(12, 9);
            this.lblTitle.Name = "lblTitle";
            this.lblTitle.TabIndex = 0;
            this.lblTitle.Text = "Configuring EarthRanger Import Settings";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 48);
            this.label1.Name = "label1";
            this.label1.TabIndex = 1;
            this.label1.Text = "EarthRanger URL:";
            // 
            // txtERURL
            // 
            this.txtERURL.Location = new System.Drawing.Point(130, 45);
            this.txtERURL.Name = "txtERURL";
            this.txtERURL.Size = new System.Drawing.Size(360, 20);
            this.txtERURL.TabIndex = 2;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(12, 76);
            this.label2.Name = "label2";
            this.label2.TabIndex = 3;
            this.label2.Text = "Token:";
            // 
            // txtToken
            // 
            this.txtToken.Location = new System.Drawing.Point(130, 73);
            this.txtToken.Name = "txtToken";
            this.txtToken.Size = new System.Drawing.Size(360, 20);
            this.txtToken.TabIndex = 4;
            // 
            // label3
            // 
            this.label3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold);
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(12, 110);
            this.label3.Name = "label3";
            this.label3.TabIndex = 5;
            this.label3.Text = "Report 1";
            // 
            // cbReport1Enabled
            // 
            this.cbReport1Enabled.AutoSize = true;
            this.cbReport1Enabled.Location = new System.Drawing.Point(90, 108);
            this.cbReport1Enabled.Name = "cbReport1Enabled";
            this.cbReport1Enabled.TabIndex = 6;
            this.cbReport1Enabled.Text = "Enabled";
            this.cbReport1Enabled.CheckedChanged += new System.EventHandler(this.cbReport1Enabled_CheckedChanged);
            // 
            // label4
            // 
            this.label4.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold);
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(452, 110);
            this.label4.Name = "label4";
            this.label4.TabIndex = 7;
            this.label4.Text = "Report 2";
            // 
            // cbReport2Enabled
            // 
            this.cbReport2Enabled.AutoSize = true;
            this.cbReport2Enabled.Location = new System.Drawing.Point(530, 108);
            this.cbReport2Enabled.Name = "cbReport2Enabled";
            this.cbReport2Enabled.TabIndex = 8;
            this.cbReport2Enabled.Text = "Enabled";
            this.cbReport2Enabled.CheckedChanged += new System.EventHandler(this.cbReport2Enabled_CheckedChanged);
            // 
            // pReport1
            // 
            this.pReport1.Controls.Add(this.label5);
            this.pReport1.Controls.Add(this.txtSchemaID1);
            this.pReport1.Controls.Add(this.label6);
            this.pReport1.Controls.Add(this.txtSourceField1);
            this.pReport1.Controls.Add(this.label7);
            this.pReport1.Controls.Add(this.txtLocationField1);
            this.pReport1.Controls.Add(this.label8);
            this.pReport1.Controls.Add(this.txtCommentField1);
            this.pReport1.Controls.Add(this.label9);
            this.pReport1.Controls.Add(this.cbRhinoNameType1);
            this.pReport1.Controls.Add(this.lblSubjectGroupID1);
            this.pReport1.Controls.Add(this.txtSubjectGroupID1);
            this.pReport1.Controls.Add(this.label10);
            this.pReport1.Controls.Add(this.cbFilter1);
            this.pReport1.Controls.Add(this.pFilter1);
            this.pReport1.Controls.Add(this.label15);
            this.pReport1.Controls.Add(this.cbReportType1);
            this.pReport1.Controls.Add(this.pField1);
            this.pReport1.Location = new System.Drawing.Point(12, 135);
            this.pReport1.Name = "pReport1";
            this.pReport1.Size = new System.Drawing.Size(430, 440);
            this.pReport1.TabIndex = 9;
            this.pReport1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pReport1.Visible = false;
            // 
            // pReport2
            // 
            this.pReport2.Controls.Add(this.label32);
            this.pReport2.Controls.Add(this.txtSchemaID2);
            this.pReport2.Controls.Add(this.label31);
            this.pReport2.Controls.Add(this.txtSourceField2);
            this.pReport2.Controls.Add(this.label30);
            this.pReport2.Controls.Add(this.txtLocationField2);
            this.pReport2.Controls.Add(this.label29);
            this.pReport2.Controls.Add(this.txtCommentField2);
            this.pReport2.Controls.Add(this.label27);
            this.pReport2.Controls.Add(this.cbRhinoNameType2);
            this.pReport2.Controls.Add(this.lblSubjectGroupID2);
            this.pReport2.Controls.Add(this.txtSubjectGroupID2);
            this.pReport2.Controls.Add(this.label26);
            this.pReport2.Controls.Add(this.cbFilter2);
            this.pReport2.Controls.Add(this.pFilter2);
            this.pReport2.Controls.Add(this.label25);
            this.pReport2.Controls.Add(this.cbReportType2);
            this.pReport2.Controls.Add(this.lblReportType2);
            this.pReport2.Controls.Add(this.txtAnimalNo2);
            this.pReport2.Controls.Add(this.label22);
            this.pReport2.Controls.Add(this.txtRhinoFieldName2);
            this.pReport2.Controls.Add(this.label21);
            this.pReport2.Controls.Add(this.txtConditionField2);
            this.pReport2.Controls.Add(this.label20);
            this.pReport2.Controls.Add(this.txtSexField2);
            this.pReport2.Controls.Add(this.label13);
            this.pReport2.Controls.Add(this.txtAgeField2);
            this.pReport2.Location = new System.Drawing.Point(452, 135);
            this.pReport2.Name = "pReport2";
            this.pReport2.Size = new System.Drawing.Size(430, 440);
            this.pReport2.TabIndex = 10;
            this.pReport2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pReport2.Visible = false;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(8, 13);
            this.label5.Name = "label5";
            this.label5.TabIndex = 11;
            this.label5.Text = "Schema ID:";
            // 
            // txtSchemaID1
            // 
            this.txtSchemaID1.Location = new System.Drawing.Point(150, 10);
            this.txtSchemaID1.Name = "txtSchemaID1";
            this.txtSchemaID1.Size = new System.Drawing.Size(260, 20);
            this.txtSchemaID1.TabIndex = 12;
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(8, 41);
            this.label6.Name = "label6";
            this.label6.TabIndex = 13;
            this.label6.Text = "Source Field:";
            // 
            // txtSourceField1
            // 
            this.txtSourceField1.Location = new System.Drawing.Point(150, 38);
            this.txtSourceField1.Name = "txtSourceField1";
            this.txtSourceField1.Size = new System.Drawing.Size(260, 20);
            this.txtSourceField1.TabIndex = 14;
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(8, 69);
            this.label7.Name = "label7";
            this.label7.TabIndex = 15;
            this.label7.Text = "Location Field:";
            // 
            // txtLocationField1
            // 
            this.txtLocationField1.Location = new System.Drawing.Point(150, 66);
            this.txtLocationField1.Name = "txtLocationField1";
            this.txtLocationField1.Size = new System.Drawing.Size(260, 20);
            this.txtLocationField1.TabIndex = 16;
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(8, 97);
            this.label8.Name = "label8";
            this.label8.TabIndex = 17;
            this.label8.Text = "Comment Field:";
            // 
            // txtCommentField1
            // 
            this.txtCommentField1.Location = new System.Drawing.Point(150, 94);
            this.txtCommentField1.Name = "txtCommentField1";
            this.txtCommentField1.Size = new System.Drawing.Size(260, 20);
            this.txtCommentField1.TabIndex = 18;
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(8, 125);
            this.label9.Name = "label9";
            this.label9.TabIndex = 19;
            this.label9.Text = "Rhino Name Type:";
            // 
            // cbRhinoNameType1
            // 
            this.cbRhinoNameType1.Location = new System.Drawing.Point(150, 122);
            this.cbRhinoNameType1.Name = "cbRhinoNameType1";
            this.cbRhinoNameType1.Size = new System.Drawing.Size(260, 21);
            this.cbRhinoNameType1.TabIndex = 20;
            this.cbRhinoNameType1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbRhinoNameType1.Items.AddRange(new object[] {
            "Text",
            "Subject Group"});
            this.cbRhinoNameType1.SelectedIndexChanged += new System.EventHandler(this.cbRhinoNameType1_SelectedIndexChanged);
            // 
            // lblSubjectGroupID1
            // 
            this.lblSubjectGroupID1.AutoSize = true;
            this.lblSubjectGroupID1.Location = new System.Drawing.Point(8, 153);
            this.lblSubjectGroupID1.Name = "lblSubjectGroupID1";
            this.lblSubjectGroupID1.TabIndex = 21;
            this.lblSubjectGroupID1.Text = "Subject Group ID:";
            // 
            // txtSubjectGroupID1
            // 
            this.txtSubjectGroupID1.Location = new System.Drawing.Point(150, 150);
            this.txtSubjectGroupID1.Name = "txtSubjectGroupID1";
            this.txtSubjectGroupID1.Size = new System.Drawing.Size(260, 20);
            this.txtSubjectGroupID1.TabIndex = 22;
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(8, 181);
            this.label10.Name = "label10";
            this.label10.TabIndex = 23;
            this.label10.Text = "Filter:";
            // 
            // cbFilter1
            // 
            this.cbFilter1.Location = new System.Drawing.Point(150, 178);
            this.cbFilter1.Name = "cbFilter1";
            this.cbFilter1.Size = new System.Drawing.Size(260, 21);
            this.cbFilter1.TabIndex = 24;
            this.cbFilter1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbFilter1.Items.AddRange(new object[] {
            "Yes",
            "No"});
            this.cbFilter1.SelectedIndexChanged += new System.EventHandler(this.cbFilter1_SelectedIndexChanged);
            // 
            // pFilter1
            // 
            this.pFilter1.Controls.Add(this.label12);
            this.pFilter1.Controls.Add(this.txtFilterField1);
            this.pFilter1.Controls.Add(this.label14);
            this.pFilter1.Controls.Add(this.txtFilterCondition1);
            this.pFilter1.Location = new System.Drawing.Point(8, 206);
            this.pFilter1.Name = "pFilter1";
            this.pFilter1.Size = new System.Drawing.Size(410, 56);
            this.pFilter1.TabIndex = 25;
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Location = new System.Drawing.Point(0, 6);
            this.label12.Name = "label12";
            this.label12.TabIndex = 26;
            this.label12.Text = "Filter Field:";
            // 
            // txtFilterField1
            // 
            this.txtFilterField1.Location = new System.Drawing.Point(142, 3);
            this.txtFilterField1.Name = "txtFilterField1";
            this.txtFilterField1.Size = new System.Drawing.Size(260, 20);
            this.txtFilterField1.TabIndex = 27;
            // 
            // label14
            // 
            this.label14.AutoSize = true;
            this.label14.Location = new System.Drawing.Point(0, 34);
            this.label14.Name = "label14";
            this.label14.TabIndex = 28;
            this.label14.Text = "Filter Condition:";
            // 
            // txtFilterCondition1
            // 
            this.txtFilterCondition1.Location = new System.Drawing.Point(142, 31);
            this.txtFilterCondition1.Name = "txtFilterCondition1";
            this.txtFilterCondition1.Size = new System.Drawing.Size(260, 20);
            this.txtFilterCondition1.TabIndex = 29;
            // 
            // label15
            // 
            this.label15.AutoSize = true;
            this.label15.Location = new System.Drawing.Point(8, 269);
            this.label15.Name = "label15";
            this.label15.TabIndex = 30;
            this.label15.Text = "Report Type:";
            // 
            // cbReportType1
            // 
            this.cbReportType1.Location = new System.Drawing.Point(150, 266);
            this.cbReportType1.Name = "cbReportType1";
            this.cbReportType1.Size = new System.Drawing.Size(260, 21);
            this.cbReportType1.TabIndex = 31;
            this.cbReportType1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbReportType1.Items.AddRange(new object[] {
            "Field",
            "Array"});
            this.cbReportType1.SelectedIndexChanged += new System.EventHandler(this.cbReportType1_SelectedIndexChanged);
            // 
            // pField1
            // 
            this.pField1.Controls.Add(this.lblReportType);
            this.pField1.Controls.Add(this.txtAnimalNo1);
            this.pField1.Controls.Add(this.label16);
            this.pField1.Controls.Add(this.txtRhinoFieldName1);
            this.pField1.Controls.Add(this.label17);
            this.pField1.Controls.Add(this.txtConditionField1);
            this.pField1.Controls.Add(this.label18);
            this.pField1.Controls.Add(this.txtSexField1);
            this.pField1.Controls.Add(this.label19);
            this.pField1.Controls.Add(this.txtAgeField1);
            this.pField1.Location = new System.Drawing.Point(8, 294);
            this.pField1.Name = "pField1";
            this.pField1.Size = new System.Drawing.Size(410, 140);
            this.pField1.TabIndex = 32;
            // 
            // lblReportType
            // 
            this.lblReportType.AutoSize = true;
            this.lblReportType.Location = new System.Drawing.Point(0, 6);
            this.lblReportType.Name = "lblReportType";
            this.lblReportType.TabIndex = 33;
            this.lblReportType.Text = "No Of Animals:";
            // 
            // txtAnimalNo1
            // 
            this.txtAnimalNo1.Location = new System.Drawing.Point(142, 3);
            this.txtAnimalNo1.Name = "txtAnimalNo1";
            this.txtAnimalNo1.Size = new System.Drawing.Size(260, 20);
            this.txtAnimalNo1.TabIndex = 34;
            // 
            // label16
            // 
            this.label16.AutoSize = true;
            this.label16.Location = new System.Drawing.Point(0, 34);
            this.label16.Name = "label16";
            this.label16.TabIndex = 35;
            this.label16.Text = "Rhino Name Field:";
            // 
            // txtRhinoFieldName1
            // 
            this.txtRhinoFieldName1.Location = new System.Drawing.Point(142, 31);
            this.txtRhinoFieldName1.Name = "txtRhinoFieldName1";
            this.txtRhinoFieldName1.Size = new System.Drawing.Size(260, 20);
            this.txtRhinoFieldName1.TabIndex = 36;
            // 
            // label17
            // 
            this.label17.AutoSize = true;
            this.label17.Location = new System.Drawing.Point(0, 62);
            this.label17.Name = "label17";
            this.label17.TabIndex = 37;
            this.label17.Text = "Condition Field:";
            // 
            // txtConditionField1
            // 
            this.txtConditionField1.Location = new System.Drawing.Point(142, 59);
            this.txtConditionField1.Name = "txtConditionField1";
            this.txtConditionField1.Size = new System.Drawing.Size(260, 20);
            this.txtConditionField1.TabIndex = 38;
            // 
            // label18
            // 
            this.label18.AutoSize = true;
            this.label18.Location = new System.Drawing.Point(0, 90);
            this.label18.Name = "label18";
            this.label18.TabIndex = 39;
            this.label18.Text = "Sex Field:";
            // 
            // txtSexField1
            // 
            this.txtSexField1.Location = new System.Drawing.Point(142, 87);
            this.txtSexField1.Name = "txtSexField1";
            this.txtSexField1.Size = new System.Drawing.Size(260, 20);
            this.txtSexField1.TabIndex = 40;
            // 
            // label19
            // 
            this.label19.AutoSize = true;
            this.label19.Location = new System.Drawing.Point(0, 118);
            this.label19.Name = "label19";
            this.label19.TabIndex = 41;
            this.label19.Text = "Age Field:";
            // 
            // txtAgeField1
            // 
            this.txtAgeField1.Location = new System.Drawing.Point(142, 115);
            this.txtAgeField1.Name = "txtAgeField1";
            this.txtAgeField1.Size = new System.Drawing.Size(260, 20);
            this.txtAgeField1.TabIndex = 42;
            // 
            // label32
            // 
            this.label32.AutoSize = true;
            this.label32.Location = new System.Drawing.Point(8, 13);
            this.label32.Name = "label32";
            this.label32.TabIndex = 43;
            this.label32.Text = "Schema ID:";
            // 
            // txtSchemaID2
            // 
            this.txtSchemaID2.Location = new System.Drawing.Point(150, 10);
            this.txtSchemaID2.Name = "txtSchemaID2";
            this.txtSchemaID2.Size = new System.Drawing.Size(260, 20);
            this.txtSchemaID2.TabIndex = 44;
            // 
            // label31
            // 
            this.label31.AutoSize = true;
            this.label31.Location = new System.Drawing.Point(8, 41);
            this.label31.Name = "label31";
            this.label31.TabIndex = 45;
            this.label31.Text = "Source Field:";
            // 
            // txtSourceField2
            // 
            this.txtSourceField2.Location = new System.Drawing.Point(150, 38);
            this.txtSourceField2.Name = "txtSourceField2";
            this.txtSourceField2.Size = new System.Drawing.Size(260, 20);
            this.txtSourceField2.TabIndex = 46;
            // 
            // label30
            // 
            this.label30.AutoSize = true;
            this.label30.Location = new System.Drawing.Point(8, 69);
            this.label30.Name = "label30";
            this.label30.TabIndex = 47;
            this.label30.Text = "Location Field:";
            // 
            // txtLocationField2
            // 
            this.txtLocationField2.Location = new System.Drawing.Point(150, 66);
            this.txtLocationField2.Name = "txtLocationField2";
            this.txtLocationField2.Size = new System.Drawing.Size(260, 20);
            this.txtLocationField2.TabIndex = 48;
            // 
            // label29
            // 
            this.label29.AutoSize = true;
            this.label29.Location = new System.Drawing.Point(8, 97);
            this.label29.Name = "label29";
            this.label29.TabIndex = 49;
            this.label29.Text = "Comment Field:";
            // 
            // txtCommentField2
            // 
            this.txtCommentField2.Location = new System.Drawing.Point(150, 94);
            this.txtCommentField2.Name = "txtCommentField2";
            this.txtCommentField2.Size = new System.Drawing.Size(260, 20);
            this.txtCommentField2.TabIndex = 50;
            // 
            // label27
            // 
            this.label27.AutoSize = true;
            this.label27.Location = new System.Drawing.Point(8, 125);
            this.label27.Name = "label27";
            this.label27.TabIndex = 51;
            this.label27.Text = "Rhino Name Type:";
            // 
            // cbRhinoNameType2
            // 
            this.cbRhinoNameType2.Location = new System.Drawing.Point(150, 122);
            this.cbRhinoNameType2.Name = "cbRhinoNameType2";
            this.cbRhinoNameType2.Size = new System.Drawing.Size(260, 21);
            this.cbRhinoNameType2.TabIndex = 52;
            this.cbRhinoNameType2.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbRhinoNameType2.Items.AddRange(new object[] {
            "Text",
            "Subject Group"});
            this.cbRhinoNameType2.SelectedIndexChanged += new System.EventHandler(this.cbRhinoNameType2_SelectedIndexChanged);
            // 
            // lblSubjectGroupID2
            // 
            this.lblSubjectGroupID2.AutoSize = true;
            this.lblSubjectGroupID2.Location = new System.Drawing.Point(8, 153);
            this.lblSubjectGroupID2.Name = "lblSubjectGroupID2";
            this.lblSubjectGroupID2.TabIndex = 53;
            this.lblSubjectGroupID2.Text = "Subject Group ID:";
            // 
            // txtSubjectGroupID2
            // 
            this.txtSubjectGroupID2.Location = new System.Drawing.Point(150, 150);
            this.txtSubjectGroupID2.Name = "txtSubjectGroupID2";
            this.txtSubjectGroupID2.Size = new System.Drawing.Size(260, 20);
            this.txtSubjectGroupID2.TabIndex = 54;
            // 
            // label26
            // 
            this.label26.AutoSize = true;
            this.label26.Location = new System.Drawing.Point(8, 181);
            this.label26.Name = "label26";
            this.label26.TabIndex = 55;
            this.label26.Text = "Filter:";
            // 
            // cbFilter2
            // 
            this.cbFilter2.Location = new System.Drawing.Point(150, 178);
            this.cbFilter2.Name = "cbFilter2";
            this.cbFilter2.Size = new System.Drawing.Size(260, 21);
            this.cbFilter2.TabIndex = 56;
            this.cbFilter2.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbFilter2.Items.AddRange(new object[] {
            "Yes",
            "No"});
            this.cbFilter2.SelectedIndexChanged += new System.EventHandler(this.cbFilter2_SelectedIndexChanged);
            // 
            // pFilter2
            // 
            this.pFilter2.Controls.Add(this.label23);
            this.pFilter2.Controls.Add(this.txtFilterField2);
            this.pFilter2.Controls.Add(this.label24);
            this.pFilter2.Controls.Add(this.txtFilterCondition2);
            this.pFilter2.Location = new System.Drawing.Point(8, 206);
            this.pFilter2.Name = "pFilter2";
            this.pFilter2.Size = new System.Drawing.Size(410, 56);
            this.pFilter2.TabIndex = 57;
            // 
            // label23
            // 
            this.label23.AutoSize = true;
            this.label23.Location = new System.Drawing.Point(0, 6);
            this.label23.Name = "label23";
            this.label23.TabIndex = 58;
            this.label23.Text = "Filter Field:";
            // 
            // txtFilterField2
            // 
            this.txtFilterField2.Location = new System.Drawing.Point(142, 3);
            this.txtFilterField2.Name = "txtFilterField2";
            this.txtFilterField2.Size = new System.Drawing.Size(260, 20);
            this.txtFilterField2.TabIndex = 59;
            // 
            // label24
            // 
            this.label24.AutoSize = true;
            this.label24.Location = new System.Drawing.Point(0, 34);
            this.label24.Name = "label24";
            this.label24.TabIndex = 60;
            this.label24.Text = "Filter Condition:";
            // 
            // txtFilterCondition2
            // 
            this.txtFilterCondition2.Location = new System.Drawing.Point(142, 31);
            this.txtFilterCondition2.Name = "txtFilterCondition2";
            this.txtFilterCondition2.Size = new System.Drawing.Size(260, 20);
            this.txtFilterCondition2.TabIndex = 61;
            // 
            // label25
            // 
            this.label25.AutoSize = true;
            this.label25.Location = new System.Drawing.Point(8, 269);
            this.label25.Name = "label25";
            this.label25.TabIndex = 62;
            this.label25.Text = "Report Type:";
            // 
            // cbReportType2
            // 
            this.cbReportType2.Location = new System.Drawing.Point(150, 266);
            this.cbReportType2.Name = "cbReportType2";
            this.cbReportType2.Size = new System.Drawing.Size(260, 21);
            this.cbReportType2.TabIndex = 63;
            this.cbReportType2.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbReportType2.Items.AddRange(new object[] {
            "Field",
            "Array"});
            this.cbReportType2.SelectedIndexChanged += new System.EventHandler(this.cbReportType2_SelectedIndexChanged);
            // 
            // lblReportType2
            // 
            this.lblReportType2.AutoSize = true;
            this.lblReportType2.Location = new System.Drawing.Point(8, 300);
            this.lblReportType2.Name = "lblReportType2";
            this.lblReportType2.TabIndex = 64;
            this.lblReportType2.Text = "No Of Animals:";
            // 
            // txtAnimalNo2
            // 
            this.txtAnimalNo2.Location = new System.Drawing.Point(150, 297);
            this.txtAnimalNo2.Name = "txtAnimalNo2";
            this.txtAnimalNo2.Size = new System.Drawing.Size(260, 20);
            this.txtAnimalNo2.TabIndex = 65;
            // 
            // label22
            // 
            this.label22.AutoSize = true;
            this.label22.Location = new System.Drawing.Point(8, 328);
            this.label22.Name = "label22";
            this.label22.TabIndex = 66;
            this.label22.Text = "Rhino Name Field:";
            // 
            // txtRhinoFieldName2
            // 
            this.txtRhinoFieldName2.Location = new System.Drawing.Point(150, 325);
            this.txtRhinoFieldName2.Name = "txtRhinoFieldName2";
            this.txtRhinoFieldName2.Size = new System.Drawing.Size(260, 20);
            this.txtRhinoFieldName2.TabIndex = 67;
            // 
            // label21
            // 
            this.label21.AutoSize = true;
            this.label21.Location = new System.Drawing.Point(8, 356);
            this.label21.Name = "label21";
            this.label21.TabIndex = 68;
            this.label21.Text = "Condition Field:";
            // 
            // txtConditionField2
            // 
            this.txtConditionField2.Location = new System.Drawing.Point(150, 353);
            this.txtConditionField2.Name = "txtConditionField2";
            this.txtConditionField2.Size = new System.Drawing.Size(260, 20);
            this.txtConditionField2.TabIndex = 69;
            // 
            // label20
            // 
            this.label20.AutoSize = true;
            this.label20.Location = new System.Drawing.Point(8, 384);
            this.label20.Name = "label20";
            this.label20.TabIndex = 70;
            this.label20.Text = "Sex Field:";
            // 
            // txtSexField2
            // 
            this.txtSexField2.Location = new System.Drawing.Point(150, 381);
            this.txtSexField2.Name = "txtSexField2";
            this.txtSexField2.Size = new System.Drawing.Size(260, 20);
            this.txtSexField2.TabIndex = 71;
            // 
            // label13
            // 
            this.label13.AutoSize = true;
            this.label13.Location = new System.Drawing.Point(8, 412);
            this.label13.Name = "label13";
            this.label13.TabIndex = 72;
            this.label13.Text = "Age Field:";
            // 
            // txtAgeField2
            // 
            this.txtAgeField2.Location = new System.Drawing.Point(150, 409);
            this.txtAgeField2.Name = "txtAgeField2";
            this.txtAgeField2.Size = new System.Drawing.Size(260, 20);
            this.txtAgeField2.TabIndex = 73;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.btnSave);
            this.panel1.Controls.Add(this.btnClose);
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(894, 50);
            this.panel1.TabIndex = 74;
            this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
            // 
            // btnSave
            // 
            this.btnSave.Location = new System.Drawing.Point(700, 12);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(85, 26);
            this.btnSave.TabIndex = 75;
            this.btnSave.Text = "Save";
            this.btnSave.UseVisualStyleBackColor = true;
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // btnClose
            // 
            this.btnClose.Location = new System.Drawing.Point(795, 12);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(85, 26);
            this.btnClose.TabIndex = 76;
            this.btnClose.Text = "Close";
            this.btnClose.UseVisualStyleBackColor = true;
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // frmERSettingsNew
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(894, 636);
            this.Controls.Add(this.lblTitle);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.txtERURL);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.txtToken);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.cbReport1Enabled);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.cbReport2Enabled);
            this.Controls.Add(this.pReport1);
            this.Controls.Add(this.pReport2);
            this.Controls.Add(this.panel1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.Name = "frmERSettingsNew";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "EarthRanger Settings";
            this.Load += new System.EventHandler(this.frmERSettingsNew_Load);
            this.pReport1.ResumeLayout(false);
            this.pReport1.PerformLayout();
            this.pReport2.ResumeLayout(false);
            this.pReport2.PerformLayout();
            this.pFilter1.ResumeLayout(false);
            this.pFilter1.PerformLayout();
            this.pField1.ResumeLayout(false);
            this.pField1.PerformLayout();
            this.pFilter2.ResumeLayout(false);
            this.pFilter2.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
