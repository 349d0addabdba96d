/*
 * Holds sixteen on/off switches, all starting true, that a job or quote copy can read to decide
 * which parts to carry over, including whether to create a new project. Each setter stores its
 * value and then raises PropertyChanged with the public property name, so a bound view refreshes.
 * The event fires on every assignment, even when the value has not changed. No switch reads or
 * changes another.
 */
using System.ComponentModel;

namespace mibetix.shared.ModelsEx;

public class CloneJobQuoteSettings : INotifyPropertyChanged
{
    /// <summary>
    /// Every backing field starts true, so a newly constructed instance reads as a full copy until
    /// a caller clears individual switches.
    /// </summary>
    private bool createNewProject = true;
    private bool cloneJobType = true;
    private bool cloneUserStatus = true;
    private bool cloneOrderNumber = true;
    private bool cloneSkillset = true;
    private bool cloneChargeability = true;
    private bool cloneTimeAssignment = true;
    private bool cloneOtherUsers = true;
    private bool cloneDetails = true;
    private bool cloneAssets = true;
    private bool cloneAssetParts = true;
    /// <summary>
    /// This field's name differs from its property, ClonePartsCharges; only the property name is
    /// sent in the change event, so bindings must use that name.
    /// </summary>
    private bool clonePartsandCharges = true;
    private bool cloneCustomForms = true;
    private bool cloneExpenses = true;
    private bool cloneFWItems = true;
    private bool cloneTimesheetItems = true;

    public bool CreateNewProject
    {
        get => createNewProject;
        set
        {
            createNewProject = value;
            // The string must match the property name exactly; a misspelt name raises an event
            // that no binding listens for, and the view keeps showing the old value.
            OnPropertyChanged("CreateNewProject");
        }
    }

    public bool CloneJobType
    {
        get => cloneJobType;
        set
        {
            cloneJobType = value;
            OnPropertyChanged("CloneJobType");
        }
    }

    public bool CloneUserStatus
    {
        get => cloneUserStatus;
        set
        {
            cloneUserStatus = value;
            OnPropertyChanged("CloneUserStatus");
        }
    }

    public bool CloneOrderNumber
    {
        get => cloneOrderNumber;
        set
        {
            cloneOrderNumber = value;
            OnPropertyChanged("CloneOrderNumber");
        }
    }

    public bool CloneSkillset
    {
        get => cloneSkillset;
        set
        {
            cloneSkillset = value;
            OnPropertyChanged("CloneSkillset");
        }
    }

    public bool CloneChargeability
    {
        get => cloneChargeability;
        set
        {
            cloneChargeability = value;
            OnPropertyChanged("CloneChargeability");
        }
    }

    public bool CloneTimeAssignment
    {
        get => cloneTimeAssignment;
        set
        {
            cloneTimeAssignment = value;
            OnPropertyChanged("CloneTimeAssignment");
        }
    }

    public bool CloneOtherUsers
    {
        get => cloneOtherUsers;
        set
        {
            cloneOtherUsers = value;
            OnPropertyChanged("CloneOtherUsers");
        }
    }

    public bool CloneDetails
    {
        get => cloneDetails;
        set
        {
            cloneDetails = value;
            OnPropertyChanged("CloneDetails");
        }
    }

    public bool CloneAssets
    {
        get => cloneAssets;
        set
        {
            cloneAssets = value;
            OnPropertyChanged("CloneAssets");
        }
    }

    public bool CloneAssetParts
    {
        get => cloneAssetParts;
        set
        {
            cloneAssetParts = value;
            OnPropertyChanged("CloneAssetParts");
        }
    }

    public bool ClonePartsCharges
    {
        get => clonePartsandCharges;
        set
        {
            clonePartsandCharges = value;
            OnPropertyChanged("ClonePartsCharges");
        }
    }

    public bool CloneFWItems
    {
        get => cloneFWItems;
        set
        {
            cloneFWItems = value;
            OnPropertyChanged("CloneFWItems");
        }
    }

    public bool CloneTimesheetItems
    {
        get => cloneTimesheetItems;
        set
        {
            cloneTimesheetItems = value;
            OnPropertyChanged("CloneTimesheetItems");
        }
    }

    public bool CloneCustomForms
    {
        get => cloneCustomForms;
        set
        {
            cloneCustomForms = value;
            OnPropertyChanged("CloneCustomForms");
        }
    }

    public bool CloneExpenses
    {
        get => cloneExpenses;
        set
        {
            cloneExpenses = value;
            OnPropertyChanged("CloneExpenses");
        }
    }

    public event PropertyChangedEventHandler PropertyChanged;

    /// <summary>
    /// Protected and virtual so a subclass can add work around each notification; every setter in
    /// this class routes through here.
    /// </summary>
    protected virtual void OnPropertyChanged(string propertyName)
    {
        // Copying the delegate to a local first means that a handler removed on another thread
        // between the null check and the call cannot cause a NullReferenceException; with no
        // subscribers nothing is raised.
        var propertyChanged = PropertyChanged;
        if (propertyChanged != null)
            propertyChanged(this, new PropertyChangedEventArgs(propertyName));
    }
}
