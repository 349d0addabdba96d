/*
 * Syncfusion popup that shows a title, a message and counts of parts, tasks and tools, and reports
 * back to its parent when closed. A caller runs openDialog, which stores the values, starts a
 * three-second timer and then shows the dialog. When the timer fires it clears waitLoadId and
 * re-renders. CloseAlert calls the dialogClosed callback and then hides the dialog. Dispose and
 * DisposeAsync run the same cleanup: they clear the lists, shut down the timer and release the JS
 * object reference.
 */
#nullable disable

using System.Collections.Generic;
using Microsoft.AspNetCore.Components;
using Microsoft.JSInterop;
using Syncfusion.Blazor.Grids;
using Syncfusion.Blazor.Inputs;
using Syncfusion.Blazor.Calendars;
using Syncfusion.Blazor.DropDowns;
using Syncfusion.Blazor.Lists;
using Syncfusion.Blazor.Buttons;
using System;
using mibetix.shared.ModelsCore;
using System.Timers;
using Syncfusion.Blazor.Popups;
using Blazored.LocalStorage;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using MatBlazor;


namespace mibetix.UIComponents.Components.GenericControls.Dialogs;

[Route("/GenericDialogs/AIComplete")]
public partial class AIComplete : ComponentBase, IDisposable, IAsyncDisposable
{

    public MatBlazor.MatTheme theme = new MatBlazor.MatTheme()
    {
        Primary = "#03a9f4",
        Secondary = "#4caf50",
        OnSecondary = "#4caf50"
    };

    public MatBlazor.MatTheme theme2 = new MatBlazor.MatTheme()
    {
        Primary = "#2bd042",
        Secondary = "#2bd042",
        OnSecondary = "#2bd042"
    };

    public List<string> toolBarForSpare = new List<string>();

    public SfButton OkBtn = new SfButton() { Content = "Save", IsPrimary = true };
    public SfButton CancelBtn = new SfButton() { Content = "Cancel" };

    /// <summary>
    /// Position strings start as "center" and are only rewritten by OnChangeHandler.
    /// </summary>
    public string Xvalue = "center";
    public string Yvalue = "center";

    /// <summary>
    /// CloseAlert calls this with true before hiding the dialog, so the parent must set it or that
    /// call throws a NullReferenceException.
    /// </summary>
    [Parameter]
    public Action<bool> dialogClosed { get; set; }

    public bool Checked { get; set; } = true;

    private DotNetObjectReference<AIComplete> ObjectReference;

    public string titleHeader = "Alert";
    public string contentText = "";
    public string partsNo { get; set; } = "0";
    public string tasksNo { get; set; } = "0";
    public string toolsNo { get; set; } = "0";


    private SfDialog DialogObjLoad;



    public List<SpareDropdownValues> entityData { get; set; } = new List<SpareDropdownValues>();
    public ObservableCollection<SpareDropdownValues> GridData { get; set; } = new ObservableCollection<SpareDropdownValues>();


    private SfGrid<SpareDropdownValues> spareDataGrid;

    private System.Timers.Timer _timer = new System.Timers.Timer();
    /// <summary>
    /// Stays true until the timer's first tick after openDialog.
    /// </summary>
    public bool waitLoadId = true;
    public async void openDialog(string _titleHeader,
        string _contentText,
        string _partsNo,
        string _tasksNo,
        string _toolsNo, bool _multipleTrades)
    {
        // AutoReset is true, but OnTimerElapsed stops the timer, so in effect it ticks once, three
        // seconds after the dialog is opened.
        _timer.Interval = 3000;
        _timer.Elapsed += OnTimerElapsed;
        _timer.AutoReset = true;
        _timer.Start();

        partsNo = _partsNo;
        tasksNo = _tasksNo;
        toolsNo = _toolsNo;
        multipleTrades = _multipleTrades;

        // An empty title falls back to "Alert". A null title is not equal to "", so it is stored
        // as null.
        if (_titleHeader != "")
        {
            titleHeader = _titleHeader;
        }
        else
        {
            titleHeader = "Alert";
        }
        if (_contentText != "")
        {
            contentText = _contentText;
        }
        else
        {
            contentText = "";
        }
        // Renders the new values first, then waits 200 ms before ShowAsync, so the render has time
        // to run before the dialog appears.
        StateHasChanged();
        await Task.Delay(200);
        await DialogObjLoad.ShowAsync();

    }

    public async void closeDialog()
    {
        await DialogObjLoad.HideAsync();
    }

    private int ddParentID { get; set; } = 0;

    /// <summary>
    /// A bool's ToString gives "True" or "False", which has no space. Split therefore yields one
    /// part: Xvalue becomes "True" or "False" and Yvalue keeps its value.
    /// </summary>
    private void OnChangeHandler(ChangeArgs<bool> arg)
    {

        var parts = arg.Value.ToString().Split(' ');
        Xvalue = parts[0];
        Yvalue = parts.Length > 1 ? parts[1] : Yvalue;
        StateHasChanged();
    }
    public bool multipleTrades { get; set; } = false;
    public async void CloseAlert(Microsoft.AspNetCore.Components.Web.MouseEventArgs args)
    {

        dialogClosed(true);
        await DialogObjLoad.HideAsync();
    }

    protected override async Task OnInitializedAsync()
    {
    }

    /// <summary>
    /// Timers.Timer raises Elapsed on a thread-pool thread, so StateHasChanged is sent through
    /// InvokeAsync onto the component's renderer context.
    /// </summary>
    private async void OnTimerElapsed(object sender, ElapsedEventArgs e)
    {
        waitLoadId = false;
        _timer.Stop();

        await InvokeAsync(StateHasChanged);
    }

    protected override async Task OnAfterRenderAsync(bool firstRender)
    {
        // The JS interop reference is created only once, after the first render, and CanRender is
        // set at the same time.
        if (firstRender)
        {
            ObjectReference = DotNetObjectReference.Create(this);
            CanRender = true;
        }
    }

    public bool CanRender { get; set; } = false;
    public async void DisposeOld()
    {
        if (ObjectReference != null)
        {
            ObjectReference?.Dispose();
        }
    }

    /// <summary>
    /// The cleanup here matches Dispose. The timer is closed and then disposed, and the object
    /// reference is released last.
    /// </summary>
    public async ValueTask DisposeAsync()
    {
        if (GridData != null)
        {
            GridData.Clear();
        }

        if (entityData != null)
        {
            entityData.Clear();
        }

        toolBarForSpare.Clear();

        if (_timer != null)
        {
            _timer.Close();
            _timer.Dispose();
        }

        if (ObjectReference != null)
        {
            ObjectReference?.Dispose();
        }
    }

    public async void Dispose()
    {

        if (GridData != null)
        {
            GridData.Clear();
        }

        if (entityData != null)
        {
            entityData.Clear();
        }

        toolBarForSpare.Clear();

        if (_timer != null)
        {
            _timer.Close();
            _timer.Dispose();
        }

        if (ObjectReference != null)
        {
            ObjectReference?.Dispose();
        }
    }


}
