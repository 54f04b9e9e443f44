using System;
using System.Data;
using System.Windows.Forms;

namespace MelleNo
{
    /// <summary>
    /// Lists the introductions, removals, deaths, notchings and births of the reserve's rhinos of
    /// one species. Opening an event shows the rhino on the tab of that event.
    /// </summary>
    public partial class frmEvents : Form
    {
        private cDatabase data;
        private string rhinotype;

        public frmEvents(string rhinospecies)
        {
            InitializeComponent();
            rhinotype = rhinospecies;
            data = new cDatabase(GlobalVars.Current.databaselocation);
            this.Text = rhinotype + " Rhino Events";
            lblMain.Text = rhinotype + " Rhino Events";
            displaydata();
        }

        /// <summary>
        /// Reloads the events, newest first. frmRhino calls this after a save.
        /// </summary>
        public void displaydata()
        {
            DataTable events = data.getevents(rhinotype);
            events.DefaultView.Sort = "[Date] DESC";
            dgEvents.DataSource = events.DefaultView;
        }

        private void dgEvents_DataBindingComplete(object sender, DataGridViewBindingCompleteEventArgs e)
        {
            // The rhino's ID is kept for opening it, not shown.
            dgEvents.Columns["ID"].Visible = false;
        }

        /// <summary>
        /// The tab of frmRhino that holds the fields of each event type.
        /// </summary>
        private short eventtab(string eventtype)
        {
            switch (eventtype)
            {
                case "Notching": return 1;     // tpIdentification
                case "Introduction": return 3; // tpIntroduction
                case "Removal": return 4;      // tpRemoval
                case "Mortality": return 5;    // tpMortality
                default: return 0;             // Birth: tpGeneral
            }
        }

        private void openevent(int rowindex)
        {
            if (rowindex < 0)
                return;
            DataRowView row = (DataRowView)dgEvents.Rows[rowindex].DataBoundItem;
            frmRhino rhino = new frmRhino(row.Row.Field<short>("ID"), eventtab(row.Row.Field<string>("Event Type")), this, rhinotype);
            rhino.Show();
        }

        private void dgEvents_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            openevent(e.RowIndex);
        }

        private void btnOpen_Click(object sender, EventArgs e)
        {
            if (dgEvents.CurrentRow != null)
                openevent(dgEvents.CurrentRow.Index);
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            Close();
        }
    }
}
