/*
 * Holds the header record's fields as strings, using the same change-notifying setters as the
 * detail record: a setter stores the value untouched and raises PropertyChanged only when it
 * differs from the stored one. Every field except CCY and Message is trimmed on read, not on
 * write, so each of those getters throws if it is read before its first assignment, because the
 * backing fields start null. No amount normalization happens here.
 */
using System;
using System.ComponentModel;

namespace FileStructureValidationWPF
{
    public class HeaderDetails:INotifyPropertyChanged
    {
        private string _DEST_ID;
        public string DEST_ID
        {
            get { return _DEST_ID.Trim(); }
            set
            {
                // The stored value is raw while reads are trimmed, so assigning "X " after "X"
                // raises a notification even though the read value stays "X".
                if (_DEST_ID != value)
                {
                    _DEST_ID = value; RaisePropertyChanged("DEST_ID");
                }
            }
        }

        private string _ESTB_ID;
        public string ESTB_ID
        {
            get { return _ESTB_ID.Trim(); }
            set
            {
                if (_ESTB_ID != value)
                {
                    _ESTB_ID = value;
                    RaisePropertyChanged("ESTB_ID");
                }
            }
        }


        private string _BANK_ACC;
        public string BANK_ACC
        {
            get { return _BANK_ACC.Trim(); }
            set
            {
                if (_BANK_ACC != value)
                {
                    _BANK_ACC = value;
                    RaisePropertyChanged("BANK_ACC");
                }
            }
        }

        private string _CCY;
        public string CCY
        {
            // CCY is returned exactly as stored, padding included, and can be read while it is
            // still null.
            get { return _CCY; }
            set
            {
                if (_CCY != value)
                {
                    _CCY = value;
                    RaisePropertyChanged("CCY");
                }
            }
        }

        private string _VAL;
        public string VAL
        {
            get
            { return _VAL.Trim(); }
            set
            {
                if (_VAL != value)
                {
                    _VAL = value;
                    RaisePropertyChanged("VAL");
                }
            }
        }

        private string _AMT;
        public string AMT
        {
            // Unlike the detail AMT, leading zeros are kept: "00150" is stored and read as
            // "00150"; only surrounding spaces are removed.
            get { return _AMT.Trim(); }
            set
            {
                if (_AMT != value)
                {
                    _AMT = value;
                    RaisePropertyChanged("AMT");
                }
            }
        }

        private string _D_DATE;
        public string D_DATE
        { 
            get { return _D_DATE.Trim(); }
            set
            {
                if (_D_DATE != value)
                {
                    _D_DATE = value;
                    RaisePropertyChanged("D_DATE");
                }
            }
        }

        private string _FILE_REF;
        public string FILE_REF
        {
            get { return _FILE_REF.Trim(); }
            set
            {
                if (_FILE_REF != value)
                {
                    _FILE_REF = value;
                    RaisePropertyChanged("FILE_REF");
                }
            }
        }

        private string _FILE_REJCDE;
        public string FILE_REJCDE
        {
            get { return _FILE_REJCDE.Trim(); }
            set
            {
                if (_FILE_REJCDE != value)
                {
                    _FILE_REJCDE = value;
                    RaisePropertyChanged("FILE_REJCDE");
                }
            }
        }

        private string _MOL_ESTBID;
        public string MOL_ESTBID
        {
            get { return _MOL_ESTBID.Trim(); }
            set
            {
                if (_MOL_ESTBID != value)
                {
                    _MOL_ESTBID = value;
                    RaisePropertyChanged("MOL_ESTBID");
                }
            }
        }

        private string _Message;
        public string Message
        {
            // Message, like CCY, is untrimmed and null until set.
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
                // VALID defaults to false, so setting false first raises no event.
                if (_VALID != value)
                {
                    _VALID = value;
                    RaisePropertyChanged("VALID");
                }
            }

        }

        public event PropertyChangedEventHandler PropertyChanged;

        private void RaisePropertyChanged(string prop)
        {
            // Raised with the literal property names passed by the setters; a rename that misses
            // one of those strings leaves bound views stale.
            if (PropertyChanged != null) { PropertyChanged(this, new PropertyChangedEventArgs(prop)); }
        }
      
    }
}
