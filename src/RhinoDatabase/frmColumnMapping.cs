using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace RhinoDatabase
{
    /// <summary>
    /// Asks, for each required column the imported file lacks, which of the file's columns holds
    /// it. "BLANK" leaves the column empty.
    /// </summary>
    public partial class frmColumnMapping : Form
    {
        private List<Tuple<string, ComboBox>> choices = new List<Tuple<string, ComboBox>>();

        public frmColumnMapping(List<string> required, List<string> missing, List<string> available)
        {
            InitializeComponent();

            // One row per missing column, in the order of the required list.
            foreach (string column in required)
            {
                if (!missing.Contains(column))
                    continue;

                ComboBox cb = new ComboBox();
                cb.DropDownStyle = ComboBoxStyle.DropDownList;
                cb.Name = "cb" + column;
                cb.Dock = DockStyle.Fill;
                cb.Items.Add("BLANK");
                cb.Items.AddRange(available.ToArray());
                cb.SelectedIndex = 0;

                Label lbl = new Label();
                lbl.Text = column;
                lbl.AutoSize = true;
                lbl.Anchor = AnchorStyles.Left;

                tlpMapping.RowStyles.Add(new RowStyle(SizeType.AutoSize));
                tlpMapping.Controls.Add(lbl, 0, choices.Count);
                tlpMapping.Controls.Add(cb, 1, choices.Count);
                choices.Add(new Tuple<string, ComboBox>(column, cb));
            }
            tlpMapping.RowCount = choices.Count;
        }

        /// <summary>
        /// (required column, chosen file column or "BLANK") for each missing column.
        /// </summary>
        public List<Tuple<string, string>> getMapping()
        {
            List<Tuple<string, string>> mapping = new List<Tuple<string, string>>();
            foreach (Tuple<string, ComboBox> choice in choices)
            {
                mapping.Add(new Tuple<string, string>(choice.Item1, choice.Item2.SelectedItem.ToString()));
            }
            return mapping;
        }
    }
}
