/*
 * Reacts to choices in the second report's combo boxes by showing, hiding or relabelling the
 * controls that depend on them, closes the form from its close button, and releases the components
 * container on dispose.
 */
using System;
using System.Windows.Forms;

namespace RhinoDatabase
{
    public partial class frmERSettingsNew : Form
    {
        private void cbRhinoNameType2_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (cbRhinoNameType2.SelectedIndex == 0)
            {
                lblSubjectGroupID2.Visible = false;
                txtSubjectGroupID2.Visible = false;
            }
            else
            {
                lblSubjectGroupID2.Visible = true;
                txtSubjectGroupID2.Visible = true;
            }
        }

        private void cbFilter2_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Only index 1 hides the filter panel, so no selection (-1) leaves it visible.
            if (cbFilter2.SelectedIndex == 1)
                pFilter2.Visible = false;
            else
                pFilter2.Visible = true;
        }

        private void cbReportType2_SelectedIndexChanged(object sender, EventArgs e)
        {
            // No selection (-1) also falls through to the array title label.
            if (cbReportType2.SelectedIndex == 0)
                lblReportType2.Text = "No Of Animals:";
            else
                lblReportType2.Text = "Array Title:";
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            this.Close();
        }
        protected override void Dispose(bool disposing)
        {
            // The null check covers a form with no components; base disposal runs either way.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

    }
}
