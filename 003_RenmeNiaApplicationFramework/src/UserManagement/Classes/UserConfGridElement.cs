/*
 * Holds the state of one bindable grid row: an enabled flag, a check state and a status with
 * localized text. Only Enabled and Checked raise PropertyChanged through OnPropertyChanged; the
 * other properties raise no event when set.
 */
using System.ComponentModel;
using RenmeNia.Nls;

namespace RenmeNia.ApplicationFramework.UserManagement.Classes
{
    public class UserConfGridElement : INotifyPropertyChanged
    {
        public enum StatusType
        {
            UpToDate, 
            NotUpToDate,
            NotContained,
            Inherited
        }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Rows start enabled unless a caller clears this.
        /// </summary>
        private bool _Enabled = true;
        public bool Enabled 
        {
            get { return _Enabled; }
            set 
            { 
                _Enabled = value;
                OnPropertyChanged("Enabled");
            }
        }

        private bool _Checked;
        public bool Checked
        {
            get { return _Checked; }
            set 
            { 
                _Checked = value;
                OnPropertyChanged("Checked");
            }
        }

        /// <summary>
        /// Only callers set this; nothing here ties it to Checked.
        /// </summary>
        public bool LastCheckedState { get; set; }        
       
        public StatusType Status { get; set; }
        public string StatusString 
        {
            get
            {
                // Inherited and NotContained both fall to the default branch and show the
                // not-contained text.
                switch (Status)
                {
                    case StatusType.UpToDate:
                        return NlsDlg.StateUpToDate;                        
                    case StatusType.NotUpToDate:
                        return NlsDlg.StateNotUpToDate;                        
                    default:
                        return NlsDlg.StateNotContained;                        
                }
            }
        }

        public string StatusToolTipString { get; set; }

        protected virtual void OnPropertyChanged(string propertyName)
        {
            // Copying the delegate first keeps the null check and the call on the same handler
            // list, even if a subscriber detaches in between.
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
