/*
 * Holds one rhino's entry within a sighting for data binding. Every property setter except
 * importid's assigns its field and raises PropertyChanged with the property's name.
 */
using System.ComponentModel;

namespace MelleNo
{
    public class cRhinoSighting : INotifyPropertyChanged
    {
        private int _ID;
        private int _rhinoid;
        private string _sex;
        private string _age;
        private int _sightingid;
        private string _conditionscore;
        /// <summary>
        /// An auto-property, so assigning it raises no event.
        /// </summary>
        public string importid { get; set; }
        public event PropertyChangedEventHandler PropertyChanged;

        public cRhinoSighting()
        {
        }
        /// <summary>
        /// Writes the field directly, so construction raises no event.
        /// </summary>
        public cRhinoSighting(int id)
        {
            _ID = id;
        }

        public int id
        {
            get { return _ID; }
            // No equality check here: assigning the same value still raises PropertyChanged. The
            // other setters in this class do the same.
            set { _ID = value; NotifyPropertyChanged("id"); }
        }
        public int rhinoid
        {
            get { return _rhinoid; }
            set { _rhinoid = value; NotifyPropertyChanged("rhinoid"); }
        }
        public string sex
        {
            get { return _sex; }
            set { _sex = value; NotifyPropertyChanged("sex"); }
        }
        public string age
        {
            get { return _age; }
            set { _age = value; NotifyPropertyChanged("age"); }
        }
        public int sightingid
        {
            get { return _sightingid; }
            set { _sightingid = value; NotifyPropertyChanged("sightingid"); }
        }
        public string conditionscore
        {
            get { return _conditionscore; }
            set { _conditionscore = value; NotifyPropertyChanged("conditionscore"); }
        }


        /// <summary>
        /// Only raises the event, which does nothing when no handler is attached. It keeps no
        /// changed flag.
        /// </summary>
        private void NotifyPropertyChanged(string name)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));
        }
    }
}
