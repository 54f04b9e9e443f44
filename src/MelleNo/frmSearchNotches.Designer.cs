namespace MelleNo
{
    partial class frmSearchNotches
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmSearchNotches));
            this.wbRhino = new System.Windows.Forms.WebBrowser();
            this.btnSearch = new System.Windows.Forms.Button();
            this.pictureBox2 = new System.Windows.Forms.PictureBox();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.cb20 = new System.Windows.Forms.CheckBox();
            this.cb200 = new System.Windows.Forms.CheckBox();
            this.cb10 = new System.Windows.Forms.CheckBox();
            this.cb40 = new System.Windows.Forms.CheckBox();
            this.cb2 = new System.Windows.Forms.CheckBox();
            this.cb4 = new System.Windows.Forms.CheckBox();
            this.cb100 = new System.Windows.Forms.CheckBox();
            this.cb1 = new System.Windows.Forms.CheckBox();
            this.lblMain = new System.Windows.Forms.Label();
            this.rbExact = new System.Windows.Forms.RadioButton();
            this.rbMatching = new System.Windows.Forms.RadioButton();
            this.rbCustom = new System.Windows.Forms.RadioButton();
            this.label1 = new System.Windows.Forms.Label();
            this.txtNotchNumber = new System.Windows.Forms.TextBox();
            this.cbInPop = new System.Windows.Forms.CheckBox();
            this.btnClose = new System.Windows.Forms.Button();
            this.pEars = new System.Windows.Forms.Panel();
            this.rbBoth = new System.Windows.Forms.RadioButton();
            this.rbFemale = new System.Windows.Forms.RadioButton();
            this.rbMale = new System.Windows.Forms.RadioButton();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.pEars.SuspendLayout();
            this.SuspendLayout();
            // 
            // wbRhino
            // 
            this.wbRhino.Location = new System.Drawing.Point(12, 138);
            this.wbRhino.MinimumSize = new System.Drawing.Size(20, 20);
            this.wbRhino.Name = "wbRhino";
            this.wbRhino.Size = new System.Drawing.Size(768, 402);
            this.wbRhino.TabIndex = 0;
            this.wbRhino.Url = new System.Uri("", System.UriKind.Relative);
            this.wbRhino.Navigating += new System.Windows.Forms.WebBrowserNavigatingEventHandler(this.wbRhino_Navigating);
            // 
            // btnSearch
            // 
            this.btnSearch.Location = new System.Drawing.Point(705, 109);
            this.btnSearch.Name = "btnSearch";
            this.btnSearch.Size = new System.Drawing.Size(75, 23);
            this.btnSearch.TabIndex = 1;
            this.btnSearch.Text = "Search";
            this.btnSearch.UseVisualStyleBackColor = true;
            this.btnSearch.Click += new System.EventHandler(this.btnSearch_Click);
            // 
            // pictureBox2
            // 
            this.pictureBox2.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox2.Image")));
            this.pictureBox2.Location = new System.Drawing.Point(167, 7);
            this.pictureBox2.Name = "pictureBox2";
            this.pictureBox2.Size = new System.Drawing.Size(77, 95);
            this.pictureBox2.TabIndex = 3;
            this.pictureBox2.TabStop = false;
            // 
            // pictureBox1
            // 
            this.pictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox1.Image")));
            this.pictureBox1.Location = new System.Drawing.Point(36, 7);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(77, 95);
            this.pictureBox1.TabIndex = 4;
            this.pictureBox1.TabStop = false;
            // 
            // cb20
            // 
            this.cb20.AutoSize = true;
            this.cb20.Checked = true;
            this.cb20.CheckState = System.Windows.Forms.CheckState.Indeterminate;
            this.cb20.Location = new System.Drawing.Point(15, 17);
            this.cb20.Name = "cb20";
            this.cb20.Size = new System.Drawing.Size(15, 14);
            this.cb20.TabIndex = 5;
            this.cb20.ThreeState = true;
            this.cb20.UseVisualStyleBackColor = true;
            // 
            // cb200
            // 
            this.cb200.AutoSize = true;
            this.cb200.Checked = true;
            this.cb200.CheckState = System.Windows.Forms.CheckState.Indeterminate;
            this.cb200.Location = new System.Drawing.Point(15, 51);
            this.cb200.Name = "cb200";
            this.cb200.Size = new System.Drawing.Size(15, 14);
            this.cb200.TabIndex = 6;
            this.cb200.ThreeState = true;
            this.cb200.UseVisualStyleBackColor = true;
            // 
            // cb10
            // 
            this.cb10.AutoSize = true;
            this.cb10.Checked = true;
            this.cb10.CheckState = System.Windows.Forms.CheckState.Indeterminate;
            this.cb10.Location = new System.Drawing.Point(64, 108);
            this.cb10.Name = "cb10";
            this.cb10.Size = new System.Drawing.Size(15, 14);
            this.cb10.TabIndex = 7;
            this.cb10.ThreeState = true;
            this.cb10.UseVisualStyleBackColor = true;
            // 
            // cb40
            // 
            this.cb40.AutoSize = true;
            this.cb40.Checked = true;
            this.cb40.CheckState = System.Windows.Forms.CheckState.Indeterminate;
            this.cb40.Location = new System.Drawing.Point(119, 17);
            this.cb40.Name = "cb40";
            this.cb40.Size = new System.Drawing.Size(15, 14);
            this.cb40.TabIndex = 8;
            this.cb40.ThreeState = true;
            this.cb40.UseVisualStyleBackColor = true;
            // 
            // cb2
            // 
            this.cb2.AutoSize = true;
            this.cb2.Checked = true;
            this.cb2.CheckState = System.Windows.Forms.CheckState.Indeterminate;
            this.cb2.Location = new System.Drawing.Point(250, 17);
            this.cb2.Name = "cb2";
            this.cb2.Size = new System.Drawing.Size(15, 14);
            this.cb2.TabIndex = 9;
            this.cb2.ThreeState = true;
            this.cb2.UseVisualStyleBackColor = true;
            // 
            // cb4
            // 
            this.cb4.AutoSize = true;
            this.cb4.Checked = true;
            this.cb4.CheckState = System.Windows.Forms.CheckState.Indeterminate;
            this.cb4.Location = new System.Drawing.Point(146, 17);
            this.cb4.Name = "cb4";
            this.cb4.Size = new System.Drawing.Size(15, 14);
            this.cb4.TabIndex = 10;
            this.cb4.ThreeState = true;
            this.cb4.UseVisualStyleBackColor = true;
            // 
            // cb100
            // 
            this.cb100.AutoSize = true;
            this.cb100.Checked = true;
            this.cb100.CheckState = System.Windows.Forms.CheckState.Indeterminate;
            this.cb100.Location = new System.Drawing.Point(250, 51);
            this.cb100.Name = "cb100";
            this.cb100.Size = new System.Drawing.Size(15, 14);
            this.cb100.TabIndex = 11;
            this.cb100.ThreeState = true;
            this.cb100.UseVisualStyleBackColor = true;
            // 
            // cb1
            // 
            this.cb1.AutoSize = true;
            this.cb1.Checked = true;
            this.cb1.CheckState = System.Windows.Forms.CheckState.Indeterminate;
            this.cb1.Location = new System.Drawing.Point(196, 108);
            this.cb1.Name = "cb1";
            this.cb1.Size = new System.Drawing.Size(15, 14);
            this.cb1.TabIndex = 12;
            this.cb1.ThreeState = true;
            this.cb1.UseVisualStyleBackColor = true;
            // 
            // lblMain
            // 
            this.lblMain.AutoSize = true;
            this.lblMain.Font = new System.Drawing.Font("Microsoft Sans Serif", 30F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel);
            this.lblMain.ForeColor = System.Drawing.Color.CornflowerBlue;
            this.lblMain.Location = new System.Drawing.Point(12, 3);
            this.lblMain.Name = "lblMain";
            this.lblMain.Size = new System.Drawing.Size(200, 36);
            this.lblMain.TabIndex = 36;
            this.lblMain.Text = "Rhino Finder";
            // 
            // rbExact
            // 
            this.rbExact.AutoSize = true;
            this.rbExact.Checked = true;
            this.rbExact.Location = new System.Drawing.Point(18, 68);
            this.rbExact.Name = "rbExact";
            this.rbExact.Size = new System.Drawing.Size(52, 17);
            this.rbExact.TabIndex = 37;
            this.rbExact.TabStop = true;
            this.rbExact.Text = "Exact";
            this.rbExact.UseVisualStyleBackColor = true;
            // 
            // rbMatching
            // 
            this.rbMatching.AutoSize = true;
            this.rbMatching.Location = new System.Drawing.Point(18, 91);
            this.rbMatching.Name = "rbMatching";
            this.rbMatching.Size = new System.Drawing.Size(69, 17);
            this.rbMatching.TabIndex = 38;
            this.rbMatching.Text = "Matching";
            this.rbMatching.UseVisualStyleBackColor = true;
            // 
            // rbCustom
            // 
            this.rbCustom.AutoSize = true;
            this.rbCustom.Location = new System.Drawing.Point(18, 112);
            this.rbCustom.Name = "rbCustom";
            this.rbCustom.Size = new System.Drawing.Size(60, 17);
            this.rbCustom.TabIndex = 39;
            this.rbCustom.Text = "Custom";
            this.rbCustom.UseVisualStyleBackColor = true;
            this.rbCustom.CheckedChanged += new System.EventHandler(this.rbCustom_CheckedChanged);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(123, 114);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(76, 13);
            this.label1.TabIndex = 41;
            this.label1.Text = "Notch Number";
            // 
            // txtNotchNumber
            // 
            this.txtNotchNumber.Location = new System.Drawing.Point(205, 109);
            this.txtNotchNumber.Name = "txtNotchNumber";
            this.txtNotchNumber.Size = new System.Drawing.Size(62, 20);
            this.txtNotchNumber.TabIndex = 1;
            // 
            // cbInPop
            // 
            this.cbInPop.AutoSize = true;
            this.cbInPop.Location = new System.Drawing.Point(18, 45);
            this.cbInPop.Name = "cbInPop";
            this.cbInPop.Size = new System.Drawing.Size(216, 17);
            this.cbInPop.TabIndex = 43;
            this.cbInPop.Text = "Include rhinos not currently in population";
            this.cbInPop.UseVisualStyleBackColor = true;
            // 
            // btnClose
            // 
            this.btnClose.Location = new System.Drawing.Point(705, 546);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(75, 23);
            this.btnClose.TabIndex = 44;
            this.btnClose.Text = "Close";
            this.btnClose.UseVisualStyleBackColor = true;
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // pEars
            // 
            this.pEars.Controls.Add(this.rbBoth);
            this.pEars.Controls.Add(this.rbFemale);
            this.pEars.Controls.Add(this.rbMale);
            this.pEars.Controls.Add(this.pictureBox1);
            this.pEars.Controls.Add(this.cb20);
            this.pEars.Controls.Add(this.cb200);
            this.pEars.Controls.Add(this.cb10);
            this.pEars.Controls.Add(this.cb40);
            this.pEars.Controls.Add(this.pictureBox2);
            this.pEars.Controls.Add(this.cb2);
            this.pEars.Controls.Add(this.cb4);
            this.pEars.Controls.Add(this.cb100);
            this.pEars.Controls.Add(this.cb1);
            this.pEars.Location = new System.Drawing.Point(327, 5);
            this.pEars.Name = "pEars";
            this.pEars.Size = new System.Drawing.Size(372, 127);
            this.pEars.TabIndex = 45;
            this.pEars.Visible = false;
            // 
            // rbBoth
            // 
            this.rbBoth.AutoSize = true;
            this.rbBoth.Location = new System.Drawing.Point(284, 28);
            this.rbBoth.Name = "rbBoth";
            this.rbBoth.Size = new System.Drawing.Size(66, 17);
            this.rbBoth.TabIndex = 15;
            this.rbBoth.TabStop = true;
            this.rbBoth.Text = "All sexes";
            this.rbBoth.UseVisualStyleBackColor = true;
            // 
            // rbFemale
            // 
            this.rbFemale.AutoSize = true;
            this.rbFemale.Location = new System.Drawing.Point(284, 74);
            this.rbFemale.Name = "rbFemale";
            this.rbFemale.Size = new System.Drawing.Size(59, 17);
            this.rbFemale.TabIndex = 14;
            this.rbFemale.TabStop = true;
            this.rbFemale.Text = "Female";
            this.rbFemale.UseVisualStyleBackColor = true;
            // 
            // rbMale
            // 
            this.rbMale.AutoSize = true;
            this.rbMale.Location = new System.Drawing.Point(284, 51);
            this.rbMale.Name = "rbMale";
            this.rbMale.Size = new System.Drawing.Size(48, 17);
            this.rbMale.TabIndex = 13;
            this.rbMale.TabStop = true;
            this.rbMale.Text = "Male";
            this.rbMale.UseVisualStyleBackColor = true;
            // 
            // frmSearchNotches
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(792, 573);
            this.Controls.Add(this.pEars);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.cbInPop);
            this.Controls.Add(this.txtNotchNumber);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.rbCustom);
            this.Controls.Add(this.rbMatching);
            this.Controls.Add(this.rbExact);
            this.Controls.Add(this.lblMain);
            this.Controls.Add(this.btnSearch);
            this.Controls.Add(this.wbRhino);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "frmSearchNotches";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Rhino Finder";
            this.Load += new System.EventHandler(this.frmSearchNotches_Load);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.pEars.ResumeLayout(false);
            this.pEars.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.WebBrowser wbRhino;
        private System.Windows.Forms.Button btnSearch;
        private System.Windows.Forms.PictureBox pictureBox2;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.CheckBox cb20;
        private System.Windows.Forms.CheckBox cb200;
        private System.Windows.Forms.CheckBox cb10;
        private System.Windows.Forms.CheckBox cb40;
        private System.Windows.Forms.CheckBox cb2;
        private System.Windows.Forms.CheckBox cb4;
        private System.Windows.Forms.CheckBox cb100;
        private System.Windows.Forms.CheckBox cb1;
        private System.Windows.Forms.Label lblMain;
        private System.Windows.Forms.RadioButton rbExact;
        private System.Windows.Forms.RadioButton rbMatching;
        private System.Windows.Forms.RadioButton rbCustom;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox txtNotchNumber;
        private System.Windows.Forms.CheckBox cbInPop;
        private System.Windows.Forms.Button btnClose;
        private System.Windows.Forms.Panel pEars;
        private System.Windows.Forms.RadioButton rbBoth;
        private System.Windows.Forms.RadioButton rbFemale;
        private System.Windows.Forms.RadioButton rbMale;
    }
}
