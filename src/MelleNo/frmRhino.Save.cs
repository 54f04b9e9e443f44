/*
 * Validates the rhino held in formrhino, then saves it. If it was renamed, it offers to move its
 * key file image to the new name, and it offers to correct the in-population and clean flags where
 * they contradict the record. It then writes the rhino, its immobilisations and its genetic
 * samples through data, and refreshes whichever caller form or events view was passed in. Dispose
 * releases the designer components.
 */
using Newtonsoft.Json;
using System.IO;
using System.Windows.Forms;
using static System.Windows.Forms.VisualStyles.VisualStyleElement;

namespace MelleNo
{
    public partial class frmRhino : Form
    {
        private void savechanges()
        {

            // Without a date of birth the method returns before any prompt or write, so nothing is
            // saved.
            if (formrhino.dateofbirth == null)
            {
                MessageBox.Show("Every rhino needs a date of birth. This is used for all age calculations", "Date Of Birth");
                return;
            }

            if (!formrhino.inpopulation)
            {
                // Either date alone is enough for a rhino marked out of population.
                if (formrhino.capturedate == null && formrhino.dateofdeath == null)
                {
                    MessageBox.Show("Enter either capture or death date", "Rhino out of population without date of death or capture");
                    return;
                }
            }

            // This runs after the date checks above, so the image moves only with a rename that is
            // stored.
            if (formrhino.oldname != formrhino.name)
            {
                // Image paths are the executable's folder plus rhinoimages and the rhino name with
                // .jpg; if no image exists under the old name the rename needs no prompt.
                if (File.Exists(Directory.GetParent(Application.ExecutablePath).ToString() + "\\rhinoimages\\" + formrhino.oldname + ".jpg"))
                {
                    string message = "Key file image?";
                    MessageBoxButtons buttons = MessageBoxButtons.YesNo;
                    DialogResult result = MessageBox.Show(this, "You have renamed this rhino. Associate its old key file image with its new name", message, buttons,
                    MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);

                    if (result == System.Windows.Forms.DialogResult.Yes)
                    {
                        // File.Move throws when the destination exists, so an image already under
                        // the new name is deleted first; answering Yes therefore overwrites it.
                        if (File.Exists(Directory.GetParent(Application.ExecutablePath).ToString() + "\\rhinoimages\\" + formrhino.name + ".jpg"))
                        {
                            File.Delete(Directory.GetParent(Application.ExecutablePath).ToString() + "\\rhinoimages\\" + formrhino.name + ".jpg");
                        }
                        File.Move(Directory.GetParent(Application.ExecutablePath).ToString() + "\\rhinoimages\\" + formrhino.oldname + ".jpg", Directory.GetParent(Application.ExecutablePath).ToString() + "\\rhinoimages\\" + formrhino.name + ".jpg");

                    }
                }
            }
            // This is the reverse case of the check above; answering No saves the rhino still in
            // population with its dates.
            if((formrhino.dateofdeath != null || formrhino.capturedate != null) && formrhino.inpopulation)
            {
                DialogResult result;
                string message = "Set In Population to False?";
                MessageBoxButtons buttons = MessageBoxButtons.YesNo;
                result = MessageBox.Show(this, "Rhino has a mortality or capture date but is currenty still in the population. Set In Population to False?", message, buttons,
                MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);

                if (result == System.Windows.Forms.DialogResult.Yes)
                {
                    formrhino.inpopulation = false;
                }
            }
            // The lookup uses the new name, so an image just moved on rename also triggers this
            // prompt.
            if (File.Exists(Directory.GetParent(Application.ExecutablePath).ToString() + "\\rhinoimages\\" + formrhino.name + ".jpg") && formrhino.clean)
            {
                DialogResult result;
                string message = "Set Clean to False?";
                MessageBoxButtons buttons = MessageBoxButtons.YesNo;
                result = MessageBox.Show(this, "Rhino has an identification image but is marked as Clean. Set Clean to false?", message, buttons,
                MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);

                if (result == System.Windows.Forms.DialogResult.Yes)
                {
                    formrhino.clean = false;
                }
            }
            // The writes run only after every prompt, so any flag changed by a Yes answer is saved
            // with the rhino.
            data.rhinoDataOperation(formrhino, OP_TYPE.UPDATE, true, rhinotype);
            data.updateImmobilisations(immobilisations, deletedImmobilisations);
            data.updateGenetics(samples, samplestodelete, formrhino.ID);

            // Callers are refreshed only after all three writes, so they reload the saved state.
            if (formpassed)
            {
                passedform.getdata();
            }
            if (eventspassed)
            {
                passedevents.displaydata();

            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
