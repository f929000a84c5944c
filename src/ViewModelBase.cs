/*
 * Base for view models that supplies PropertyChanged and a nullable CloseWindowFlag, which
 * CloseWindow changes on the WPF dispatcher so a view watching the flag can close itself. The flag
 * goes from null to true on the first call and then alternates, so every call produces a new value
 * and a notification.
 */
using System;
using System.ComponentModel;
using System.Windows.Threading;
using System.Windows;

namespace FileStructureValidationWPF {
    public class ViewModelBase : INotifyPropertyChanged {
        #region INotifyPropertyChanged Members
        
        public event PropertyChangedEventHandler PropertyChanged;
        internal void RaisePropertyChanged(string prop) {
            if (PropertyChanged != null) { PropertyChanged(this, new PropertyChangedEventArgs(prop)); }
        }
        #endregion INotifyPropertyChanged Members

        private bool? _CloseWindowFlag =null;
        public bool? CloseWindowFlag
        {
            get { return _CloseWindowFlag; }
            set {
                // The setter raises the notification on every assignment, with no equality check.
                _CloseWindowFlag = value;
                RaisePropertyChanged("CloseWindowFlag");
            }
        }

        public virtual void CloseWindow(bool? result=true)
        {
            // Needs Application.Current; the change runs at Background priority, after pending
            // input and rendering work.
            Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.Background, new Action(()=>
                CloseWindowFlag = CloseWindowFlag==null? true:!CloseWindowFlag));
        }
    }
}
