/*
 * Holds one immobilisation record as a bindable object. Each property setter compares the new
 * value with the stored one, and only on a difference calls NotifyPropertyChanged, which raises
 * PropertyChanged and then sets the public changed flag. The selectable actions live in a
 * BindingList that updateAction edits by matching immobilisationTypeID: it toggles an existing
 * entry or appends a newly checked one. Nothing in this class sets changed back to false. The
 * three date helpers turn the nullable dates into text: the date in year-month-day form wrapped in
 * # signs, or the bare word NULL when no date is set.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;

namespace MelleNo
{
    public class cImmobilisation : INotifyPropertyChanged
    {
        /// <summary>
        /// Never null after construction, because both constructors assign a new list. addAction
        /// appends here directly and raises no property event.
        /// </summary>
        private BindingList<cImmobilisationAction> _immobilisationActions;

        /// <summary>
        /// The event is raised before the flag is set, so handlers still see the old changed value.
        /// The flag becomes true even when no handler is attached.
        /// </summary>
        private void NotifyPropertyChanged(string name)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));
            changed = true;
        }

        /// <summary>
        /// Every notifying change sets this to true. It stays true until a caller resets it through
        /// the public setter.
        /// </summary>
        public bool changed { get; set; }

        private DateTime? _date;
        private double _dds;
        private double _dde;
        private string _vglSampleNo;
        private string _sampleCode;
        private string _antTransponder;
        private string _postTransponder;
        private string _neckTransponder;
        private string _dhAntLength;
        private string _dhAntMass;
        private string _dhAntBasalCircum;
        private string _dhAntTag;

        private string _dhPostMass;
        private string _dhPostLength;
        private string _dhPostBasalCircum;
        private string _dhPostTag;
        private string _dhDestination;


        private string _rhinoAntLength;
        private string _rhinoAntBasalCircum;

        private string _rhinoPostLength;
        private string _rhinoPostBasalCircum;

        private string _cost;
        private DateTime? _transmitterOn;
        private DateTime? _transmitterOff;
        private string _transmitterType;
        private string _transmitterFrequency;//text so the unit is included
        private string _immobilisationNotes;


        /// <summary>
        /// Creates an empty action list so that addAction and updateAction can run right away.
        /// </summary>
        public cImmobilisation()
        {
            _immobilisationActions = new BindingList<cImmobilisationAction>();
        }
        /// <summary>
        /// Chains to the parameterless constructor and then assigns a second empty list. The
        /// identifiers are written to the auto-properties without notification, so changed is still
        /// false after construction.
        /// </summary>
        public cImmobilisation(int RhinoID, int ImmobilisationID) : this()
        {
            this.rhinoID = RhinoID;
            this.immobilisationID = ImmobilisationID;
            _immobilisationActions = new BindingList<cImmobilisationAction>();
        }

        public event PropertyChangedEventHandler PropertyChanged;


        /// <summary>
        /// A plain auto-property: assigning it neither raises PropertyChanged nor sets changed. The
        /// same holds for immobilisationID.
        /// </summary>
        public int rhinoID { get; set; }

        public int immobilisationID { get; set; }

        public BindingList<cImmobilisationAction> immobilisationActions
        {
            get { return _immobilisationActions; }
            // Unlike the scalar setters there is no equality check, so assigning the same list
            // instance again still notifies and sets changed.
            set
            {
                _immobilisationActions = value;
                NotifyPropertyChanged("immobilisationActions");
            }
        }

        /// <summary>
        /// Adds the action without checking for an existing item with the same immobilisationTypeID
        /// and without notifying, so changed stays as it was.
        /// </summary>
        public void addAction(cImmobilisationAction action)
        {
            _immobilisationActions.Add(action);
        }
        /// <summary>
        /// Example: if the list holds a type-3 item that is selected, a call with type 3 and false
        /// deselects it and notifies. A call with type 5 and false, where no type-5 item exists,
        /// does nothing. A call with type 5 and true marks myItem selected, appends it, and
        /// notifies.
        /// </summary>
        public void updateAction(cImmobilisationAction myItem, bool isChecked)
        {
            // Matching compares the double immobilisationTypeID values with ==. If two items share
            // a type, only the first one is updated.
            cImmobilisationAction found = _immobilisationActions.FirstOrDefault(newitem => newitem.immobilisationTypeID == myItem.immobilisationTypeID);
            if (found != null)
            {
                // This check keeps a repeated click with the same state from raising an event or
                // setting changed. When a match is found, only its selection changes; myItem's
                // other values are ignored.
                if (found.immobilisationActionSelected != isChecked)
                {
                    found.immobilisationActionSelected = isChecked;
                    NotifyPropertyChanged("immobilisationActions");
                }

            }
            else
            {
                // An unchecked item that is not yet in the list is never added, so updateAction
                // only inserts selected items.
                if (isChecked == true)
                {
                    myItem.immobilisationActionSelected = true;
                    addAction(myItem);
                    NotifyPropertyChanged("immobilisationActions");
                }
            }
        }

        public DateTime? date
        {
            get
            {
                return _date;
            }
            set
            {
                // Nullable comparison: null against null counts as equal and does not notify,
                // while null against a date, in either direction, does.
                if (_date != value)
                {
                    _date = value;
                    NotifyPropertyChanged("date");
                }
            }
        }

        public double dds
        {
            get { return _dds; }
            set
            {
                // Double != is true for NaN against NaN, so assigning NaN when the value is
                // already NaN still notifies and sets changed. The same applies to dde.
                if (_dds != value)
                {
                    _dds = value;
                    NotifyPropertyChanged("dds");
                }
            }
        }

        public double dde
        {
            get { return _dde; }
            set
            {
                if (_dde != value)
                {
                    _dde = value;
                    NotifyPropertyChanged("dde");
                }
            }
        }

        public string vglSampleNo
        {
            get { return _vglSampleNo; }
            set
            {
                // String != compares the contents ordinally. Null and an empty string count as
                // different, so switching between them notifies. All the string properties below
                // follow this pattern.
                if (_vglSampleNo != value)
                {
                    _vglSampleNo = value;
                    NotifyPropertyChanged("vglSampleNo");
                }
            }
        }

        public string sampleCode
        {
            get { return _sampleCode; }
            set
            {
                if (_sampleCode != value)
                {
                    _sampleCode = value;
                    NotifyPropertyChanged("sampleCode");
                }
            }
        }

        public string antTransponder
        {
            get { return _antTransponder; }
            set
            {
                if (_antTransponder != value)
                {
                    _antTransponder = value;
                    NotifyPropertyChanged("antTransponder");
                }
            }
        }

        public string postTransponder
        {
            get { return _postTransponder; }
            set
            {
                if (_postTransponder != value)
                {
                    _postTransponder = value;
                    NotifyPropertyChanged("postTransponder");
                }
            }
        }
        public string neckTransponder
        {
            get { return _neckTransponder; }
            set
            {
                if (_neckTransponder != value)
                {
                    _neckTransponder = value;
                    NotifyPropertyChanged("neckTransponder");
                }
            }
        }

        public string dhAntLength
        {
            get { return _dhAntLength; }
            set
            {
                if (_dhAntLength != value)
                {
                    _dhAntLength = value;
                    NotifyPropertyChanged("dhAntLength");
                }
            }
        }

        public string dhAntMass
        {
            get { return _dhAntMass; }
            set
            {
                if (_dhAntMass != value)
                {
                    _dhAntMass = value;
                    NotifyPropertyChanged("dhAntMass");
                }
            }
        }

        public string dhAntBasalCircum
        {
            get { return _dhAntBasalCircum; }
            set
            {
                if (_dhAntBasalCircum != value)
                {
                    _dhAntBasalCircum = value;
                    NotifyPropertyChanged("dhAntBasalCircum");
                }
            }
        }

        public string dhAntTag
        {
            get { return _dhAntTag; }
            set
            {
                if (_dhAntTag != value)
                {
                    _dhAntTag = value;
                    NotifyPropertyChanged("dhAntTag");
                }
            }
        }
        public string dhPostMass
        {
            get { return _dhPostMass; }
            set
            {
                if (_dhPostMass != value)
                {
                    _dhPostMass = value;
                    NotifyPropertyChanged("dhPostMass");
                }
            }
        }

        public string dhPostLength
        {
            get { return _dhPostLength; }
            set
            {
                if (_dhPostLength != value)
                {
                    _dhPostLength = value;
                    NotifyPropertyChanged("dhPostLength");
                }
            }
        }

        public string dhPostBasalCircum
        {
            get { return _dhPostBasalCircum; }
            set
            {
                if (_dhPostBasalCircum != value)
                {
                    _dhPostBasalCircum = value;
                    NotifyPropertyChanged("dhPostBasalCircum");
                }
            }
        }

        public string dhPostTag
        {
            get { return _dhPostTag; }
            set
            {
                if (_dhPostTag != value)
                {
                    _dhPostTag = value;
                    NotifyPropertyChanged("dhPostTag");
                }
            }
        }

        public string dhDestination
        {
            get { return _dhDestination; }
            set
            {
                if (_dhDestination != value)
                {
                    _dhDestination = value;
                    NotifyPropertyChanged("dhDestination");
                }
            }
        }

        public string rhinoAntLength
        {
            get { return _rhinoAntLength; }
            set
            {
                if (_rhinoAntLength != value)
                {
                    _rhinoAntLength = value;
                    NotifyPropertyChanged("rhinoAntLength");
                }
            }
        }

        public string rhinoAntBasalCircum
        {
            get { return _rhinoAntBasalCircum; }
            set
            {
                if (_rhinoAntBasalCircum != value)
                {
                    _rhinoAntBasalCircum = value;
                    NotifyPropertyChanged("rhinoAntBasalCircum");
                }
            }
        }

        public string rhinoPostLength
        {
            get { return _rhinoPostLength; }
            set
            {
                if (_rhinoPostLength != value)
                {
                    _rhinoPostLength = value;
                    NotifyPropertyChanged("rhinoPostLength");
                }
            }
        }

        public string rhinoPostBasalCircum
        {
            get { return _rhinoPostBasalCircum; }
            set
            {
                if (_rhinoPostBasalCircum != value)
                {
                    _rhinoPostBasalCircum = value;
                    NotifyPropertyChanged("rhinoPostBasalCircum");
                }
            }
        }

        public string cost
        {
            get { return _cost; }
            set
            {
                if (_cost != value)
                {
                    _cost = value;
                    NotifyPropertyChanged("cost");
                }
            }
        }

        public DateTime? transmitterOn
        {
            get
            {
                return _transmitterOn;
            }
            set
            {
                if (_transmitterOn != value)
                {
                    _transmitterOn = value;
                    NotifyPropertyChanged("transmitterOn");
                }
            }
        }


        public DateTime? transmitterOff
        {
            get
            {
                return _transmitterOff;
            }
            set
            {
                if (_transmitterOff != value)
                {
                    _transmitterOff = value;
                    NotifyPropertyChanged("transmitterOff");
                }
            }
        }

        public string transmitterType
        {
            get { return _transmitterType; }
            set
            {
                if (_transmitterType != value)
                {
                    _transmitterType = value;
                    NotifyPropertyChanged("transmitterType");
                }
            }
        }

        public string transmitterFrequency
        {
            get { return _transmitterFrequency; }
            set
            {
                if (_transmitterFrequency != value)
                {
                    _transmitterFrequency = value;
                    NotifyPropertyChanged("transmitterFrequency");
                }
            }
        }

        public string immobilisationNotes
        {
            get { return _immobilisationNotes; }
            set
            {
                if (_immobilisationNotes != value)
                {
                    _immobilisationNotes = value;
                    NotifyPropertyChanged("immobilisationNotes");
                }
            }
        }

        /// <summary>
        /// Returns the date in four-digit year, month and day order, joined by hyphens and enclosed
        /// in # signs. When date is unset it returns NULL with no # signs, so the result is never
        /// empty.
        /// </summary>
        public string datetostring()
        {
            if (!date.HasValue)
                return "NULL";
            else
                return "#" + date.Value.ToString("yyyy-MM-dd") + "#";
        }

        /// <summary>
        /// Display text for list controls: the fixed placeholder while date is unset, otherwise the
        /// short date in the current culture's format followed by a label.
        /// </summary>
        public override string ToString()
        {
            if (!date.HasValue)
            {
                return "New Immobilisation";
            }
            else
                return date.Value.ToShortDateString() + " - Immobilisation";
        }

        /// <summary>
        /// Same format as datetostring, but for transmitterOn. The condition is the reverse of
        /// datetostring's, which tests for a missing value first.
        /// </summary>
        public string dateTransOnToString()
        {
            if (transmitterOn.HasValue)
            {
                return "#" + transmitterOn.Value.ToString("yyyy-MM-dd") + "#";
            }
            else
            {
                return "NULL";
            }
        }


        /// <summary>
        /// Same format for transmitterOff; an unset value gives NULL.
        /// </summary>
        public string dateTransOffToString()
        {
            if (transmitterOff.HasValue)
            {
                return "#" + transmitterOff.Value.ToString("yyyy-MM-dd") + "#";
            }
            else
            {
                return "NULL";
            }
        }
    }
}
