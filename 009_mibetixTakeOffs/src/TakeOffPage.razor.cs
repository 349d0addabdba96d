/*
 * Holds the state of a routable Blazor page at /TakeOffs/TakeOffPage. This state includes
 * references to dialogs, toasts, floating buttons, spinners, a sidebar and a canvas, boolean flags
 * for which panels and buttons are active, and the figures a take-off measurement works with. The
 * page is also tied to an order, job, invoice or change-order item through nullable identifiers.
 */
using Syncfusion.Blazor.Lists;
using Microsoft.AspNetCore.Components;
using mibetix.UIComponents.Components.GenericControls.Dialogs;
using Syncfusion.Blazor.Inputs;
using Blazored.LocalStorage;
using Syncfusion.Blazor.Navigations;
using mibetix.shared.ModelsCore;
using mibetix.UIComponents.Components.GenericControls.TextBox;
using Microsoft.JSInterop;
using Syncfusion.Blazor.Notifications;
using Syncfusion.Blazor.Popups;
using Syncfusion.Blazor.Spinner;
using Syncfusion.Blazor.Buttons;
using Syncfusion.Blazor.DropDowns;
using MatBlazor;
using Excubo.Blazor.Canvas;

namespace mibetix.TakeOffs
{
    [Microsoft.AspNetCore.Components.Route("/TakeOffs/TakeOffPage")]
    
    public partial class TakeOffPage : ComponentBase, IDisposable, IAsyncDisposable
    {


        /// <summary>
        /// One dialog reference exists for each kind of record whose plans can be shown: orders,
        /// activity items and sales invoices.
        /// </summary>
        PlansPageDialog<mibetix.shared.ModelsCore.Orders> plansLarger;
        PlansPageDialog<mibetix.shared.ModelsCore.Activities_Items> plansLargerJob;
        PlansPageDialog<mibetix.shared.ModelsCore.Sales_Invoices> plansLargerInvoice;

        /// <summary>
        /// The field initializer creates this instance when the component is constructed, so it is
        /// never null, unlike the reference fields around it.
        /// </summary>
        MeasurementsTakeOff measureMents = new MeasurementsTakeOff();

        private SfToast ToastObj1;
        private SfToast ToastObj2;
        private SfToast ToastObj3;

        private bool Opened = false;

        public bool showPanel = false;

        private GuideNotificationBasicTakeOffsMeasure guideNot1;
        private GuideNotificationBasicTakeOffsMeasure guideNot2;
        private GuideNotificationBasicTakeOffsMeasure guideNot3;
        private GuideNotificationBasicTakeOffsMeasure guideNot4;
        private GuideNotificationBasicTakeOffsMeasure guideNot5;
        private GuideNotificationBasicTakeOffsMeasure guideNot6;
        private GuideNotificationBasicTakeOffsMeasure guideNot7;
        private GuideNotificationBasicTakeOffsMeasure guideNot8;


        /// <summary>
        /// Blazor fills injected properties before the component's lifecycle methods run.
        /// </summary>
        [Microsoft.AspNetCore.Components.Inject]
        public NavigationManager uriHelper { get; set; }

        public MatDialog? takeoffDialog;

        public ConfirmDialogTakeOff? confirmDialog;

        public ConfirmDialogMinim confirmDialogMinim;

        SfFab fabButundo;
        SfFab fabButmeasure;
        SfFab fabButdelete;

        public bool fabdis = false;

        SfSpinner SpinnerObj;
        SfSpinner SpinnerObj2;

        SfSidebar sidebarObj;
        public bool SidebarToggle;

        Canvas normal_canvas;

        public SfDialog toolboxDialog;

        public SfDialog propDialog;

        public bool sOpened = false;

        public SfDialog DialogObjP;

        public bool but1 = false;
        public bool but2 = false;
        public bool but3 = false;
        /// <summary>
        /// This is the only one of the button and page flags that starts as true.
        /// </summary>
        public bool but4 = true;
        public bool but5 = false;
        public bool but6 = false;
        public bool pages = false;
        public bool save = false;

        decimal depth;

        int angle;

        decimal height;

        public float totalCount;

        public float disptotalCount;

        public float disptotalCountStandard;

        public bool canvasRender;

        /// <summary>
        /// A DotNetObjectReference keeps this component reachable for JavaScript callbacks until
        /// the reference is disposed.
        /// </summary>
        DotNetObjectReference<TakeOffPage> _currentComponentReference;

        private bool canImportcontacts { get; set; }

        private float scale1f;
        private float scale2f;
        /// <summary>
        /// Because this is nullable, an unset total scale can be told apart from a scale of zero.
        /// </summary>
        private float? totalScale = null;

        /// <summary>
        /// Unlike the identifiers below it, this one is not nullable, so it starts at 0 rather than
        /// null.
        /// </summary>
        long DocID;
        public long? orderItemID = null;
        public long? invoiceItemID = null;
        public long? changeOrderItemID = null;
        public long? jobItemID = null;
        long? order = null;
        long? job = null;
        long? invoice = null;
        private int? unitofMeasureType = null;
        private int? unitofMeasureUnit = null;
        public bool measureOnly = false;

        public bool orderPlanRender = false;
        public bool jobPlanRender = false;
        public bool invoicePlanRender = false;
        public bool measureto = false;
        public int? currentPage;
        public bool scaleOnly = false;

        public bool pageChagned = false;
        public int? pageChagnedNew = null;

        SfButton sqbut;
        bool hasDrawn = false;

        public float othtotal = 0;
        public float oldtotalCount = 0;

        private float measure1f;

        /// <summary>
        /// Both helpers start null and have to be assigned before use.
        /// </summary>
        TakeOffHelp takeOffHelp;
        TakeOffHelpM3 takeOffHelpM3;

        public bool markStarted;

        /// <summary>
        /// In an override such as OnAfterRenderAsync(bool firstRender), the parameter hides this
        /// field, so code there must write this.firstRender to reach the field.
        /// </summary>
        public bool firstRender = false;




    }
}
