namespace RhinoDatabase
{
    partial class frmMapSelector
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
            map = new DevExpress.XtraMap.MapControl();
            pCommands = new System.Windows.Forms.Panel();
            lblLocation = new System.Windows.Forms.Label();
            btnOK = new System.Windows.Forms.Button();
            btnCancel = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)map).BeginInit();
            pCommands.SuspendLayout();
            SuspendLayout();
            // 
            // map
            // 
            map.Dock = System.Windows.Forms.DockStyle.Fill;
            map.EnableAnimation = false;
            map.Location = new System.Drawing.Point(0, 0);
            map.MaxZoomLevel = 18D;
            map.MinZoomLevel = 2D;
            map.Name = "map";
            map.Size = new System.Drawing.Size(800, 560);
            map.TabIndex = 0;
            map.ZoomLevel = 12D;
            map.MouseClick += map_MouseClick;
            // 
            // pCommands
            // 
            pCommands.Controls.Add(lblLocation);
            pCommands.Controls.Add(btnOK);
            pCommands.Controls.Add(btnCancel);
            pCommands.Dock = System.Windows.Forms.DockStyle.Bottom;
            pCommands.Location = new System.Drawing.Point(0, 560);
            pCommands.Name = "pCommands";
            pCommands.Size = new System.Drawing.Size(800, 40);
            pCommands.TabIndex = 1;
            // 
            // lblLocation
            // 
            lblLocation.AutoSize = true;
            lblLocation.Location = new System.Drawing.Point(12, 13);
            lblLocation.Name = "lblLocation";
            lblLocation.Size = new System.Drawing.Size(180, 13);
            lblLocation.TabIndex = 0;
            lblLocation.Text = "Click the map to choose the location";
            // 
            // btnOK
            // 
            btnOK.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            btnOK.Enabled = false;
            btnOK.Location = new System.Drawing.Point(632, 8);
            btnOK.Name = "btnOK";
            btnOK.Size = new System.Drawing.Size(75, 23);
            btnOK.TabIndex = 1;
            btnOK.Text = "OK";
            btnOK.UseVisualStyleBackColor = true;
            btnOK.Click += btnOK_Click;
            // 
            // btnCancel
            // 
            btnCancel.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            btnCancel.Location = new System.Drawing.Point(713, 8);
            btnCancel.Name = "btnCancel";
            btnCancel.Size = new System.Drawing.Size(75, 23);
            btnCancel.TabIndex = 2;
            btnCancel.Text = "Cancel";
            btnCancel.UseVisualStyleBackColor = true;
            // 
            // frmMapSelector
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            CancelButton = btnCancel;
            ClientSize = new System.Drawing.Size(800, 600);
            Controls.Add(map);
            Controls.Add(pCommands);
            Name = "frmMapSelector";
            StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            Text = "Choose Location";
            ((System.ComponentModel.ISupportInitialize)map).EndInit();
            pCommands.ResumeLayout(false);
            pCommands.PerformLayout();
            ResumeLayout(false);
        }

        #endregion

        private DevExpress.XtraMap.MapControl map;
        private System.Windows.Forms.Panel pCommands;
        private System.Windows.Forms.Label lblLocation;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnCancel;
    }
}
