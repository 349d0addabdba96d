/*
 * Holds the options used when cloning a job: templates for the cloned job's reference and name,
 * and a flag for whether portal settings are included. Every setter stores its value first and
 * then raises PropertyChanged with the property's name. A bound view therefore sees the new value
 * when it is notified.
 */
using System.ComponentModel;

namespace mibetix.shared.ModelsEx
{
    public class CustCloneSettings : INotifyPropertyChanged
    {
        /// <summary>
        /// Does nothing when no handler is subscribed, so the setters also work on an instance that
        /// nothing is bound to.
        /// </summary>
        private void OnPropertyChanged(string propName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propName));
            }
        }

        public event PropertyChangedEventHandler? PropertyChanged;

        ///<Remarks><value>Determines the job Ref in cloned job. </value></Remarks> 
        public string RefTemplate
        {
            get
            {
                return reftemp;
            }
            set
            {
                reftemp = value;
                // Raised on every assignment, even when the new value equals the old one, because
                // the setter makes no comparison.
                OnPropertyChanged(nameof(RefTemplate));

            }
        }

        ///<Remarks><value>Determines the job name in cloned job. </value></Remarks> 
        public string NameTemplate
        {
            get
            {
                return nametemp;
            }
            set
            {
                nametemp = value;
                OnPropertyChanged(nameof(NameTemplate));
            }
        }

        ///<Remarks><value>Determines if the portal settings are included when cloning the job.</value></Remarks> 
        public bool ClonePortalSettings
        {
            get
            {
                return cloneportal;
            }
            set
            {
                cloneportal = value;
                OnPropertyChanged(nameof(ClonePortalSettings));
            }
        }

        ///<exclude>
        private string reftemp = "{Ref}CLONE";
        /// <summary>
        /// These defaults apply until a setter runs: reference template "{Ref}CLONE", name template
        /// "{Name} - Clone", and portal settings included.
        /// </summary>
        private string nametemp = "{Name} - Clone";
        private bool cloneportal = true;
        ///</exclude>
    }
 }
