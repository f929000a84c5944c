/*
 * Holds one detail record as string fields and raises PropertyChanged with the property's name
 * whenever a setter stores a value that differs from the one it holds, so bound views refresh. AMT
 * and the four MOL_ amounts (MOL_BAS, MOL_HAL, MOL_OEA, MOL_DED) pass through WithoutLeadingZeros
 * before they are stored. MOL_ID is trimmed on both set and get, TRN_REF and TRN_STATUS only on
 * get, and TRN_DATE turns a null field into an empty string when read. Message and VALID are
 * stored as given.
 */
using System;
using System.ComponentModel;

namespace FileStructureValidationWPF
{
    class BodyDetails:INotifyPropertyChanged
    {
        private string _AMT;
        public string AMT
        {
            get
            {
                return _AMT;
            }
            set
            {
                // The raw incoming value is compared with the already normalized field, so setting
                // "0012" while "12" is stored still passes this test, stores "12" again and raises
                // a second notification for an unchanged value.
                if (_AMT != value)
                {
                   // _AMT stays null until the first set, and the getter returns it without
                   // trimming, so a read before any set yields null rather than throwing.
                   _AMT = WithoutLeadingZeros(value);
                    RaisePropertyChanged("AMT");
                }
            }
        }

        private string _ACC;
        public string ACC
        {
            get
            {
                return _ACC;
            }
            set
            {
                if (_ACC != value)
                {
                    _ACC = value;
                    RaisePropertyChanged("ACC");
                }
            }
        }

        private string _NAME;
        public string NAME
        {
            get { return _NAME; }
            set
            {
                if (_NAME != value)
                {
                    _NAME = value;
                    RaisePropertyChanged("NAME");
                }
            }
        }

        private string _BANK;
        public string BANK
        {
            get
            {
                return _BANK;
            }
            set
            {
                if (_BANK != value)
                {
                    _BANK = value;
                    RaisePropertyChanged("BANK");
                }
            }
        }

        private string _DET;
        public string DET
        {
            get { return _DET; }
            set
            {
                if (_DET != value)
                {
                    _DET = value;
                    RaisePropertyChanged("DET");
                }
            }
        }

        private string _RET_CODE;
        public string RET_CODE
        {
            get { return _RET_CODE; }
            set
            {
                if (_RET_CODE != value)
                {
                    _RET_CODE = value;
                    RaisePropertyChanged("RET_CODE");
                }
            }
        }

        private string _MOL_BAS;
        public string MOL_BAS
        {
            get { return _MOL_BAS; }
            set
            {
                if (_MOL_BAS != value)
                {
                    // MOL_HAL, MOL_OEA and MOL_DED below follow the same pattern; a comma later in
                    // the value is kept, so "0150,25" is stored as "150,25".
                    _MOL_BAS = WithoutLeadingZeros(value);
                    RaisePropertyChanged("MOL_BAS");
                }
            }
        }

        private string _MOL_HAL;
        public string MOL_HAL
        {
            get { return _MOL_HAL; }
            set
            {
                if (_MOL_HAL != value)
                {
                    _MOL_HAL = WithoutLeadingZeros(value);
                    RaisePropertyChanged("MOL_HAL");
                }
            }
        }

        private string _MOL_OEA;
        public string MOL_OEA
        {
            get { return _MOL_OEA; }
            set
            {
                if (_MOL_OEA != value)
                {
                    _MOL_OEA = WithoutLeadingZeros(value);
                    RaisePropertyChanged("MOL_OEA");
                }
            }
        }

        private string _MOL_DED;
        public string MOL_DED
        {
            get { return _MOL_DED; }
            set
            {
                if (_MOL_DED != value)
                {
                    _MOL_DED = WithoutLeadingZeros(value);
                    RaisePropertyChanged("MOL_DED");
                }
            }
        }

        private string _MOL_ID;
        public string MOL_ID
        {
            // Unlike the amount fields, this getter trims, so MOL_ID must be set before it is
            // read: Trim on the initial null field throws NullReferenceException.
            get { return _MOL_ID.Trim(); }
            set
            {
                if (_MOL_ID != value)
                {
                    // Because the trimmed form is stored, an incoming " A1 " differs from a stored
                    // "A1" in the check above and raises again; a null value throws at Trim.
                    _MOL_ID = value.Trim();
                    RaisePropertyChanged("MOL_ID");
                }
            }
        }

        private string _TRN_REF;
        public string TRN_REF
        {
            // TRN_REF keeps its padding in the field and is trimmed only here, so "R1 " and "R1"
            // count as different in the setter yet read the same; reading it before any set
            // throws.
            get { return _TRN_REF.Trim(); }
            set
            {
                if (_TRN_REF != value)
                {
                    _TRN_REF = value;
                    RaisePropertyChanged("TRN_REF");
                }
            }
        }
        private string _TRN_STATUS;
        public string TRN_STATUS
        {
            // Same read-time trim and set-before-read rule as TRN_REF.
            get { return _TRN_STATUS.Trim(); }
            set
            {
                if (_TRN_STATUS != value)
                {
                    _TRN_STATUS = value;
                    RaisePropertyChanged("TRN_STATUS");
                }
            }
        }
        private string _TRN_DATE;
        public string TRN_DATE
        {
            get
            {
                // Replacing a null field with an empty string lets TRN_DATE be read before it is
                // set, unlike TRN_REF; this write inside the getter raises no notification.
                if (string.IsNullOrEmpty(_TRN_DATE))
                { _TRN_DATE = ""; }
            return _TRN_DATE.Trim(); }
            set
            {
                if (_TRN_DATE != value)
                {
                    _TRN_DATE = value;
                    RaisePropertyChanged("TRN_DATE");
                }
            }
        }


        private string _Message;
        public string Message
        {
            get { return _Message; }
            set
            {
                if (_Message != value)
                {
                    _Message = value;
                    RaisePropertyChanged("Message");
                }
            }
        }


        private bool _VALID;
        public bool VALID
        {
            get { return _VALID; }
            set
            {
                // VALID starts false, so a first assignment of false raises nothing.
                if (_VALID != value)
                {
                    _VALID = value;
                    RaisePropertyChanged("VALID");
                }
            }

        }

        /// <summary>
        /// " 0012" becomes "12"; an amount like "0000,75" becomes ",75" after stripping zeros, and
        /// an all-zero amount becomes empty, so both get their "0" back. A null value throws here.
        /// </summary>
        private static string WithoutLeadingZeros(string value)
        {
            string amount = value.Trim().TrimStart('0');
            // Only a comma at position 0 is checked; a dot separator is not, so "000.5" comes back
            // as ".5".
            if (amount.Length == 0 || amount.IndexOf(',') == 0) amount = "0" + amount;
            return amount;
        }

        public event PropertyChangedEventHandler PropertyChanged;

        private void RaisePropertyChanged(string prop)
        {
            // Handlers receive this instance and the property name; with no subscribers the call
            // does nothing.
            if (PropertyChanged != null) { PropertyChanged(this, new PropertyChangedEventArgs(prop)); }
        }
    }
}
