/*
 * Holds a set of portal permission flags for data binding: every flag starts true, and each setter
 * stores the new value in its backing field and raises PropertyChanged with the public property
 * name, even when the value is unchanged.
 */
using System.ComponentModel;

namespace mibetix.shared.ModelsEx
{
    public class PortalPermission : INotifyPropertyChanged
    {
        /// <summary>
        /// Reads the event field once for the test and again for the call; the string passed must
        /// equal the property name exactly or bound controls will not refresh.
        /// </summary>
        void OnPropertyChanged(string propName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propName));

            }
        }
        public event PropertyChangedEventHandler? PropertyChanged;

        /// <summary>
        /// Because every backing field defaults to true, a fresh instance allows everything until a
        /// caller turns individual flags off.
        /// </summary>
        private bool ViewAssets1 = true;
        public bool ViewAssets { get { return ViewAssets1; } set { ViewAssets1 = value; OnPropertyChanged("ViewAssets"); } }
        private bool ViewParts1 = true;
        public bool ViewParts { get { return ViewParts1; } set { ViewParts1 = value; OnPropertyChanged("ViewParts"); } }
        private bool ViewJobs1 = true;
        public bool ViewJobs { get { return ViewJobs1; } set { ViewJobs1 = value; OnPropertyChanged("ViewJobs"); } }
        private bool CanRequestJobs1 = true;
        /// <summary>
        /// CanRequestJobs is stored independently of ViewJobs; nothing here clears one when the
        /// other changes.
        /// </summary>
        public bool CanRequestJobs { get { return CanRequestJobs1; } set { CanRequestJobs1 = value; OnPropertyChanged("CanRequestJobs"); } }
        private bool ViewAssetDocs1 = true;
        public bool ViewAssetDocs { get { return ViewAssetDocs1; } set { ViewAssetDocs1 = value; OnPropertyChanged("ViewAssetDocs"); } }
        private bool ViewPartDocs1 = true;
        public bool ViewPartDocs { get { return ViewPartDocs1; } set { ViewPartDocs1 = value; OnPropertyChanged("ViewPartDocs"); } }
        private bool ViewJobDocs1 = true;
        public bool ViewJobDocs { get { return ViewJobDocs1; } set { ViewJobDocs1 = value; OnPropertyChanged("ViewJobDocs"); } }
        private bool ViewSites1 = true;
        public bool ViewSites { get { return ViewSites1; } set { ViewSites1 = value; OnPropertyChanged("ViewSites"); } }
        private bool CanEditAssets1 = true;
        /// <summary>
        /// The edit flags likewise do not depend on their view flags, so CanEditAssets can stay
        /// true while ViewAssets is false.
        /// </summary>
        public bool CanEditAssets { get { return CanEditAssets1; } set { CanEditAssets1 = value; OnPropertyChanged("CanEditAssets"); } }
        private bool CanEditParts1 = true;
        public bool CanEditParts { get { return CanEditParts1; } set { CanEditParts1 = value; OnPropertyChanged("CanEditParts"); } }
        private bool CanEditSites1 = true;
        public bool CanEditSites { get { return CanEditSites1; } set { CanEditSites1 = value; OnPropertyChanged("CanEditSites"); } }
        private bool CanAddAssets1 = true;
        /// <summary>
        /// Add flags are separate from edit flags for the same entity; turning off CanEditAssets
        /// leaves CanAddAssets as it was.
        /// </summary>
        public bool CanAddAssets { get { return CanAddAssets1; } set { CanAddAssets1 = value; OnPropertyChanged("CanAddAssets"); } }
        private bool CanAddParts1 = true;
        public bool CanAddParts { get { return CanAddParts1; } set { CanAddParts1 = value; OnPropertyChanged("CanAddParts"); } }
        private bool CanAddSites1 = true;
        public bool CanAddSites { get { return CanAddSites1; } set { CanAddSites1 = value; OnPropertyChanged("CanAddSites"); } }
        private bool ViewAssetHistory1 = true;
        /// <summary>
        /// History flags follow the same pattern, each notifying under its own name.
        /// </summary>
        public bool ViewAssetHistory { get { return ViewAssetHistory1; } set { ViewAssetHistory1 = value; OnPropertyChanged("ViewAssetHistory"); } }
        private bool ViewPartHistory1 = true;
        public bool ViewPartHistory { get { return ViewPartHistory1; } set { ViewPartHistory1 = value; OnPropertyChanged("ViewPartHistory"); } }
        private bool ViewJobHistory1 = true;
        public bool ViewJobHistory { get { return ViewJobHistory1; } set { ViewJobHistory1 = value; OnPropertyChanged("ViewJobHistory"); } }
    }
}
