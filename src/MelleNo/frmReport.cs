using System;
using System.Windows.Forms;

namespace MelleNo
{
    /// <summary>
    /// Collects the year, report type, meetings and comments for the interim and yearly status
    /// reports of one species. cPDFPrinter closes this form once the report is written.
    /// </summary>
    public partial class frmReport : Form
    {
        private string rhinotype;

        public frmReport(string rhinospecies)
        {
            InitializeComponent();
            rhinotype = rhinospecies;
            this.Text = rhinotype + " Rhino Reports";
            nudYear.Maximum = DateTime.Now.Year;
            nudYear.Value = DateTime.Now.Year;
            cbReportType.SelectedIndex = 0;
        }

        private void btnCreate_Click(object sender, EventArgs e)
        {
            new cPDFPrinter(nudYear.Value.ToString(), cbReportType.Text, txtMeetings.Text, txtComments.Text, this, rhinotype);
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            this.Close();
        }
    }
}
