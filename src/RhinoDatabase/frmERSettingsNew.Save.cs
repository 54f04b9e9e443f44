/*
 * Collects the form's server address, token and up to two report definitions into a dynamic
 * object, serializes it to JSON and writes it to a file in the ersettings folder under the current
 * directory. The save handler first checks the animal counts. It then counts the enabled reports
 * to size the report array, fills the slots in order, and closes the form once the file is
 * written. The file name comes from the filename member of the partial class.
 */
using System;
using System.Windows.Forms;
using System.IO;
using Newtonsoft.Json;

#pragma warning disable IDE1006

namespace RhinoDatabase
{
    public partial class frmERSettingsNew : Form
    {
		private void btnSave_Click(object sender, EventArgs e)
		{
			// The animal count of each enabled field report is checked before anything is built.
			// Convert.ToInt16 throws on empty or non-numeric text and on values outside
			// -32768..32767, so the user sees the message and nothing is saved.
			try
			{
				if (cbReport1Enabled.Checked && cbReportType1.SelectedIndex == 0)
					Convert.ToInt16(txtAnimalNo1.Text);
				if (cbReport2Enabled.Checked && cbReportType2.SelectedIndex == 0)
					Convert.ToInt16(txtAnimalNo2.Text);
			}
			catch (Exception)
			{
				MessageBox.Show("Number of Animals field needs to be an integer", "Error");
				return;
			}

			dynamic er = new System.Dynamic.ExpandoObject();
			// TrimEnd removes every trailing slash, so "host/api//" is stored as "host/api". An
			// empty box gives an empty string.
			er.erURL = txtERURL.Text.TrimEnd('/');
			er.erToken = txtToken.Text;
			int reportCount = 0;
			if (cbReport1Enabled.Checked)
			{
				reportCount += 1;
			}
			if (cbReport2Enabled.Checked)
			{
				reportCount += 1;
			}
			// With neither report enabled, no file is written and the form stays open.
			if (reportCount > 0)
			{
				er.reports = new Object[reportCount];
				// J is the next free slot. If only report 2 is enabled, it lands at index 0, so
				// the array never has an empty slot.
				int J = 0;
				if (cbReport1Enabled.Checked)
				{
					er.reports[J] = new System.Dynamic.ExpandoObject();
					er.reports[J].schemaID = txtSchemaID1.Text;
					er.reports[J].sourceField = txtSourceField1.Text;
					er.reports[J].locationField = txtLocationField1.Text;
					er.reports[J].commentField = txtCommentField1.Text;
					er.reports[J].rhinoNameType = cbRhinoNameType1.SelectedItem.ToString().ToLower();
					er.reports[J].subjectGroup = txtSubjectGroupID1.Text;
					er.reports[J].type = cbReportType1.SelectedItem.ToString().ToLower();
					// The comparison is case-insensitive through ToLower: "Yes" stores 1 and any
					// other choice stores 0.
					if (cbFilter1.SelectedItem.ToString().ToLower() == "yes")
					{
						er.reports[J].filter = 1;
					}
					else
					{
						er.reports[J].filter = 0;
					}
					er.reports[J].filterField = txtFilterField1.Text;
					er.reports[J].filterCondition = txtFilterCondition1.Text;
					// A type of "field" stores the animal count as a 16-bit number. A type of
					// "array" stores the same text box's raw text as the array title. Any other
					// type adds neither settings object.
					if (cbReportType1.SelectedItem.ToString().ToLower() == "field")
					{
						dynamic fieldSettings1 = new System.Dynamic.ExpandoObject();
						fieldSettings1.numberOfAnimals = Convert.ToInt16(txtAnimalNo1.Text);
						fieldSettings1.nameField = txtRhinoFieldName1.Text;
						fieldSettings1.conditionField = txtConditionField1.Text;
						fieldSettings1.sexField = txtSexField1.Text;
						fieldSettings1.ageField = txtAgeField1.Text;
						er.reports[J].fieldSettings = fieldSettings1;
					}
					if (cbReportType1.SelectedItem.ToString().ToLower() == "array")
					{
						dynamic arraySettings1 = new System.Dynamic.ExpandoObject();
						arraySettings1.arrayTitle = txtAnimalNo1.Text;
						arraySettings1.nameField = txtRhinoFieldName1.Text;
						arraySettings1.conditionField = txtConditionField1.Text;
						arraySettings1.sexField = txtSexField1.Text;
						arraySettings1.ageField = txtAgeField1.Text;
						er.reports[J].arraySettings = arraySettings1;
					}
					J += 1;
				}
				if (cbReport2Enabled.Checked)
				{
					er.reports[J] = new System.Dynamic.ExpandoObject();
					er.reports[J].schemaID = txtSchemaID2.Text;
					er.reports[J].sourceField = txtSourceField2.Text;
					er.reports[J].locationField = txtLocationField2.Text;
					er.reports[J].commentField = txtCommentField2.Text;
					er.reports[J].rhinoNameType = cbRhinoNameType2.SelectedItem.ToString().ToLower();
					er.reports[J].subjectGroup = txtSubjectGroupID2.Text;
					er.reports[J].type = cbReportType2.SelectedItem.ToString().ToLower();
					if (cbFilter2.SelectedItem.ToString().ToLower() == "yes")
					{
						er.reports[J].filter = 1;
					}
					else
					{
						er.reports[J].filter = 0;
					}
					er.reports[J].filterField = txtFilterField2.Text;
					er.reports[J].filterCondition = txtFilterCondition2.Text;
					// Report 2 follows the same rules as report 1 but reads its own controls.
					if (cbReportType2.SelectedItem.ToString().ToLower() == "field")
					{
						dynamic fieldSettings2 = new System.Dynamic.ExpandoObject();
						fieldSettings2.numberOfAnimals = Convert.ToInt16(txtAnimalNo2.Text);
						fieldSettings2.nameField = txtRhinoFieldName2.Text;
						fieldSettings2.conditionField = txtConditionField2.Text;
						fieldSettings2.sexField = txtSexField2.Text;
						fieldSettings2.ageField = txtAgeField2.Text;
						er.reports[J].fieldSettings = fieldSettings2;
					}
					if (cbReportType2.SelectedItem.ToString().ToLower() == "array")
					{
						dynamic arraySettings2 = new System.Dynamic.ExpandoObject();
						arraySettings2.arrayTitle = txtAnimalNo2.Text;
						arraySettings2.nameField = txtRhinoFieldName2.Text;
						arraySettings2.conditionField = txtConditionField2.Text;
						arraySettings2.sexField = txtSexField2.Text;
						arraySettings2.ageField = txtAgeField2.Text;
						er.reports[J].arraySettings = arraySettings2;
					}
				}
				// Json.NET writes each ExpandoObject member as a JSON property under the name it
				// was assigned, and WriteAllText replaces any existing file. If the write throws,
				// Close is not reached and the form stays open.
				File.WriteAllText(Directory.GetCurrentDirectory() + @"\ersettings\" + filename, Newtonsoft.Json.JsonConvert.SerializeObject(er));
				Close();
			}
		}
    }
}
