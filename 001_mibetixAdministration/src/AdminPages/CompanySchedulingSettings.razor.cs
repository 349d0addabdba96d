/*
 * Declares the state of a company scheduling settings page: fixed toast messages, references to
 * toast, dialog, dropdown, form, checkbox, picker and spinner components, a few flags and the
 * company record being edited.
 */
using mibetix.shared.ModelsCore;
using mibetix.shared.ModelsAuthCore;

namespace mibetix.Administration.AdminPages
{
    public partial class CompanySchedulingSettings {

        /// <summary>
        /// Fixed texts for the success and error toasts; the E suffix marks the error variant,
        /// matching ToastObjE.
        /// </summary>
        private string ToastContent { get; set; } = "Succesfully Saved";
        private string ToastContentE { get; set; } = "Error Saving";

        private Syncfusion.Blazor.Notifications.SfToast ToastObj;
        private Syncfusion.Blazor.Notifications.SfToast ToastObjE;
        /// <summary>
        /// One generic edit-list dialog type serves job titles, regions and departments, each typed
        /// by its entity.
        /// </summary>
        private mibetix.UIComponents.Components.GenericControls.Dialogs.GenericEditListDialog<Job_Titles> jobTitlesDialog;
        private mibetix.UIComponents.Components.GenericControls.Dialogs.GenericEditListDialog<Regions> regionTitlesDialog;
        private mibetix.UIComponents.Components.GenericControls.Dialogs.GenericEditListDialog<Departments> departmentTitlesDialog;
        private mibetix.UIComponents.Components.GenericControls.Dialogs.CompanyChangeLogo _CompanyChangeLogo;
        private mibetix.UIComponents.Components.GenericControls.Dialogs.AlertDialog AlertDialogs;
        /// <summary>
        /// Dropdown fields use the same three entity types as the dialogs above.
        /// </summary>
        private mibetix.UIComponents.Components.GenericControls.TextBox.DropDownListField<Job_Titles> jobTitleDD;
        private mibetix.UIComponents.Components.GenericControls.TextBox.DropDownListField<Regions> regionDD;
        private mibetix.UIComponents.Components.GenericControls.TextBox.DropDownListField<Departments> departmentDD;
        private Syncfusion.Blazor.Popups.SfDialog DialogObj;
        private Microsoft.AspNetCore.Components.Forms.EditForm mainForm;
        private Syncfusion.Blazor.Buttons.SfCheckBox<bool> expanderCheckbox;
        /// <summary>
        /// The country picker's selected value is a long, and its items are CountryListItem.
        /// </summary>
        private Syncfusion.Blazor.DropDowns.SfDropDownList<long, CountryListItem> countryPicker;
        public Companies pageDataEntity;
        public Microsoft.AspNetCore.Components.Forms.ValidationMessage<Companies> valMessage;
        private Syncfusion.Blazor.Spinner.SfSpinner SpinnerObj;
        public bool isLookingUp;
        public bool CanRenderDetails;
        private bool selDD;
        private int?[] selectVals;

        /// <summary>
        /// Starts as a new Companies, so it is never null before data is assigned.
        /// </summary>
        public Companies PageData { get; set; } = new Companies();


    }
}
