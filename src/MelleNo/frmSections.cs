/*
 * Loads the current reserve's tblSection rows into an editable grid and passes the edited table to
 * savesectioninfo when Save is clicked.
 */
using System;
using System.Data;
using System.Windows.Forms;

namespace MelleNo
{
    /// <summary>
    /// The current reserve's sections in an editable grid, saved with savesectioninfo.
    /// </summary>
    public partial class frmSections : Form
    {
        private cDatabase data;
        private DataTable sections;

        public frmSections()
        {
            InitializeComponent();
            data = new cDatabase(GlobalVars.Current.databaselocation);
            DataView view = data.returnDataTable("tblSection", "").DefaultView;
            view.RowFilter = "ReserveID = " + GlobalVars.Current.reserve.ToString();
            // ToTable builds a new table holding only the filtered rows, so grid edits land in
            // sections.
            sections = view.ToTable();
            dgvSections.DataSource = sections;
            dgvSections.Columns["SectionID"].ReadOnly = true;
            dgvSections.Columns["ReserveID"].ReadOnly = true;
        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            // Commits the cell still being edited so its value reaches sections before saving.
            dgvSections.EndEdit();
            data.savesectioninfo(sections);
            Close();
        }
    }
}
