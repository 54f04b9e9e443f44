/*
 * A plain selectable action entry with public auto-properties and no change notification; its
 * ToString returns name for display.
 */
namespace MelleNo
{
    public class cImmobilisationAction
    {
        public cImmobilisationAction()
        {
            // A new action starts unselected; updateAction sets it to true before adding it.
            immobilisationActionSelected = false;
        }
        public double id { get; set; }
        
        public string name { get; set; }

        public double immobilisationID { get; set; }

        public double immobilisationTypeID { get; set; }

        public bool immobilisationActionSelected { get; set; }
        


        public override string ToString()
        {
            return name;
        }
    }
}
