/*
 * A modal Blazor dialog, built in code, that shows cost and markup values for the materials of an
 * order, grouped by trade category, and lets the user edit them or reprice one material from its
 * unit of measure. A caller opens it through openDialog with the order, the material rows and the
 * categories. openDialog loads the order's categories and items from the server while a spinner
 * covers the content. Each row edits its CostEstSimplified object in place through two-way
 * bindings, and changing a row's unit posts its description and unit to the server for a suggested
 * cost. Cancel and Continue both hand the same lists back through the dialogClosed callback and
 * then hide the dialog.
 */
using Blazored.LocalStorage;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;
using Syncfusion.Blazor.Buttons;
using Syncfusion.Blazor.DropDowns;
using Syncfusion.Blazor.Grids;
using Syncfusion.Blazor.InPlaceEditor;
using Syncfusion.Blazor.Inputs;
using Syncfusion.Blazor.Notifications;
using Syncfusion.Blazor.Popups;
using Syncfusion.Blazor.RichTextEditor;
using Syncfusion.Blazor.Spinner;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Linq.Expressions;
using System.Net.Http;
using System.Net.Http.Json;
using System.Runtime.ConstrainedExecution;
using System.Text.Json;
using System.Text.Json.Serialization;
using mibetix.shared.Helpers;
using mibetix.shared.ModelsAuthCore;
using mibetix.shared.ModelsCore;
using mibetix.shared.ModelsEx;
using mibetix.UIComponents.Components.GenericControls.TextBox;
using System.Threading.Tasks;
namespace mibetix.UIComponents.Components.GenericControls.Dialogs
{
    [Microsoft.AspNetCore.Components.Route("/GenericDialogs/AIMaterialsCost")]
    public class AIMaterialsCost : ComponentBase, IDisposable, IAsyncDisposable
    {
        /// <summary>
        /// Created on the first render and disposed in both Dispose and DisposeAsync; until the
        /// first render it is null, which the null-conditional disposal allows for.
        /// </summary>
        DotNetObjectReference<AIMaterialsCost> ObjectReference;

        /// <summary>
        /// Shared by every request in this component. Property names must match in case, and
        /// Preserve makes the serializer write and read $id/$ref reference metadata, so the server
        /// has to accept and produce that shape.
        /// </summary>
        private static readonly JsonSerializerOptions jsonOptions = new JsonSerializerOptions
        {
            PropertyNameCaseInsensitive = false,
            ReferenceHandler = ReferenceHandler.Preserve,
            MaxDepth = 128
        };


        /// <summary>
        /// Used only for the guide popups, which get zindex + 1. With the default 100000 they get
        /// "100001", the same level as the spinner.
        /// </summary>
        [Parameter]
        public double zindex { get; set; } = 100000;

        public SfButton OkBtn = new SfButton() { Content = "Save", IsPrimary = true };
        public SfButton CancelBtn = new SfButton() { Content = "Cancel" };
        public string Xvalue = "center";
        public string Yvalue = "center";
        public bool Checked { get; set; } = true;


        /// <summary>
        /// Passed back to dialogClosed unchanged; nothing in this class assigns buildtype,
        /// sizeParams or requiresTakeoffs.
        /// </summary>
        public string newTradeName = "";

        public string titleHeader = "Alert";
        public string contentText = "";

        public bool addMeasurements = false;

        /// <summary>
        /// Passed back to dialogClosed unchanged; nothing in this class assigns buildtype,
        /// sizeParams or requiresTakeoffs.
        /// </summary>
        public aiTypeDataRet buildtype;

        /// <summary>
        /// Passed back to dialogClosed unchanged; nothing in this class assigns buildtype,
        /// sizeParams or requiresTakeoffs.
        /// </summary>
        public bool requiresTakeoffs = false;

        [Inject] public IJSRuntime JsRuntime { get; set; }
        /// <summary>
        /// Captured from the SfDialog in BuildRenderTree. openDialog, closeDialog and CloseAlert
        /// use it to show and hide the dialog, so they only work after the first render.
        /// </summary>
        private SfDialog DialogObjLoad;




        [Inject] private GuideMethodsMaterialsCost gm { get; set; }


        /// <summary>
        /// Set by the reference captures in AddGuide, one field per guide from "1" to "5". Both
        /// dispose methods release them.
        /// </summary>
        GuideNotificationMaterialsCost guideNot1;
        GuideNotificationMaterialsCost guideNot2;
        GuideNotificationMaterialsCost guideNot3;
        GuideNotificationMaterialsCost guideNot4;
        GuideNotificationMaterialsCost guideNot5;



        /// <summary>
        /// Supplies the choices for every row's unit drop-down, which shows each MiniUOM's Name and
        /// stores its MeasureID.
        /// </summary>
        [Parameter]
        public ObservableCollection<MiniUOM> _Measures { get; set; } = new ObservableCollection<MiniUOM>();




        /// <summary>
        /// Called by both buttons with the order, the pass-through values, the material list and a
        /// category list. Cancel passes null as the last argument and Continue passes tempcats, so
        /// the receiver can tell the two apart.
        /// </summary>
        [Parameter]
        public Action<Orders, aiTypeDataRet, string, bool, List<CostEstSimplified>, List<Orders_Items_Cats>> dialogClosed { get; set; }

        /// <summary>
        /// Called with true once openDialog has finished loading and hidden the spinner.
        /// </summary>
        [Parameter]
        public Action<bool> hasopened { get; set; }




        public bool CanRender { get; set; }

        private int ddParentID { get; set; }

        public string sizeParams { get; set; }
        private Orders order { get; set; }

        /// <summary>
        /// Keyed by quoteitemID and filled by the reference captures in BuildCostEditor and
        /// BuildMarkupEditor. If two rows share an ID, the later row's editor replaces the earlier
        /// one.
        /// </summary>
        private Dictionary<long, SfInPlaceEditor<decimal?>> costin = new Dictionary<long, SfInPlaceEditor<decimal?>>();
        private Dictionary<long, SfInPlaceEditor<decimal?>> markin = new Dictionary<long, SfInPlaceEditor<decimal?>>();




        private SfDropDownList<int?, MiniUOM> invUnits;

        [Inject] private HttpService httpService { get; set; }
        [Inject] HttpClient _httpClient { get; set; }




		public List<Orders_Items_Cats> _ordercats { get; set; } = new List<Orders_Items_Cats>();


        public List<Orders_Items_Cats> tempcats { get; set; }

        public List<CostEstSimplified> costitems { get; set; }
        private SfSpinner aisetupSpinner;
        /// <summary>
        /// Callers cannot await this method because it is async void. It waits 500 ms before
        /// showing the dialog and another 500 ms after loading, then calls hasopened. The list
        /// arguments are kept as references, not copied, so edits made in the dialog appear in the
        /// caller's lists.
        /// </summary>
        public async void openDialog(string _titleHeader, string _contentText, Orders _order, List<CostEstSimplified> _costitems, List<Orders_Items_Cats> cats)
        {
            costitems = _costitems;
            tempcats = cats;
            disbut = false;

            order = _order;

            // loadData and setQuoteItems read order.OrderID, so a null order is replaced with an
            // empty one before they run.
            if (order == null)
            {
                order = new Orders();
            }

            // Only an empty string falls back to "Alert"; a null title is not equal to "" and is
            // stored as null.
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

            // Renders first so the dialog, spinner and alert references exist before ShowAsync is
            // called on them below.
            StateHasChanged();
            await Task.Delay(500);
            await DialogObjLoad.ShowAsync();



			// The spinner lives inside the dialog content, so its reference can still be null if
			// the content has not rendered yet.
			if(aisetupSpinner != null)
			{
                await aisetupSpinner.ShowAsync();
            }

            await loadData();


            await Task.Delay(500);

            if (aisetupSpinner != null)
            {
                await aisetupSpinner.HideAsync();
            }
            hasopened(true);

        }


        /// <summary>
        /// Makes one request for the order's categories and then one request per category for its
        /// items, one after another. Every item starts with use = true, and each category records
        /// whether any item has a QuoteItemID and whether any is a quote request. The result
        /// replaces _ordercats, which the dialog's markup does not read.
        /// </summary>
        public async Task loadData()
        {

            _ordercats.Clear();


            // The server returns at most 500 categories for this order.
            searchordcats args = new searchordcats
            {
               
                ParentID = order.OrderID,
                MaxResults = 500,
                SearchText = "",

            };

            // Called before each request in this component so that _httpClient sends the current
            // token.
            await httpService.setToken();


            List<Orders_Items_Cats> buns = await (await _httpClient
                       .PostAsJsonAsync("/SearchOrderPartsCats", args, jsonOptions))
                       .Content.ReadFromJsonAsync<List<Orders_Items_Cats>>(jsonOptions);

            var bunscats = buns.ToList();
            foreach (var cat in bunscats)
            {
                // Replaces cat.QuoteItemsGridData, which is why the loops below run only after
                // this call.
                await setQuoteItems(cat.OrderCatID, cat);

                foreach(var m in cat.QuoteItemsGridData)
                {
                    m.use = true;
                }


                cat.cathasJobs = cat.QuoteItemsGridData.Any(x => x.QuoteItemID.HasValue);
                cat.cathasQR = cat.QuoteItemsGridData.Any(x => x.IsQuoteRequest == true);
            }

            _ordercats = new List<Orders_Items_Cats>(buns);

			// Marshals the re-render onto the renderer's context, because this runs after several
			// awaited HTTP calls.
			await InvokeAsync(StateHasChanged);



        }


 
        /// <summary>
        /// Runs when a row's unit selection changes and asks for a new suggested cost for that row.
        /// </summary>
        public async void changeunit(CostEstSimplified args)
        {
            await setAIPrice(args);
        }
        private async Task measureexpanderclick()
        {

        }


		public ScreenSizeJSInterop JSscreen { get; set; }
		/// <summary>
		/// Given to guides 2 to 5 as guideOpened, so opening one of them scrolls to its target.
		/// Each call replaces JSscreen with a new interop object, and only the latest one is
		/// disposed.
		/// </summary>
		public async void scrollOpen(string args)
		{
			JSscreen = new ScreenSizeJSInterop(JsRuntime);



			await JSscreen.scrollTop(args);

		}

        /// <summary>
        /// Turns the use flag on or off for every item in one category.
        /// </summary>
        public async void selectAllTog(bool args, Orders_Items_Cats cats)
        {
           

            foreach (var s in cats.QuoteItemsGridData)
            {
                s.use = args;
            }

            StateHasChanged();
        }

        /// <summary>
        /// Renumbers indexPosition from 0 in collection order. For example, after an insert at the
        /// front, the item that was at 0 moves to 1, the item at 1 moves to 2, and so on.
        /// </summary>
        public async Task<bool> progressIndexes(ObservableCollection<QuickEstimateItemSelection> QuoteItemsGridData)
        {
            int i = 0;
            foreach (var s in QuoteItemsGridData)
            {
                s.indexPosition = i;
                i++;
            }
            return true;
        }

        /// <summary>
        /// Adds a "New Item" row at the top, marked as new with istempN and given a random
        /// temporary edit ID from 100000 to 299999. It then renumbers every row so the new row is
        /// at position 0.
        /// </summary>
        public async Task<bool> createQuoteItemD(ObservableCollection<QuickEstimateItemSelection> QuoteItemsGridData, Orders_Items_Cats ordercats)
        {

            if (QuoteItemsGridData == null)
            {
                QuoteItemsGridData = new ObservableCollection<QuickEstimateItemSelection>();
            }

            Random r = new Random();

            QuoteItemsGridData.Insert(0, new QuickEstimateItemSelection()
            {
                isEdit = true,
                editState = "Done",
                TQuoteItemsEditId = Convert.ToInt64(r.Next(100000, 300000)),
                Quantity = 1,
                OrderCatID = ordercats.OrderCatID != 0 ? ordercats.OrderCatID : 0,

                Description = "New Item",
                indexPosition = 0,
                tempCatID = ordercats.tempIDCat,
                use = true,
                istempN = true
            });

            await progressIndexes(QuoteItemsGridData);

           
            return true;
        }


        /// <summary>
        /// Adds a blank item to a category and re-renders.
        /// </summary>
        public async void addNew(Orders_Items_Cats cats)
        {
            await createQuoteItemD(cats.QuoteItemsGridData, cats);

            StateHasChanged();

        }

        /// <summary>
        /// Marks every row in the given list as selected.
        /// </summary>
        public async void selectAll(List<CostEstSimplified> args)
        {


            foreach (var i in args)
            {
                i.isSelected = true;
            }
            StateHasChanged();
        }
        /// <summary>
        /// Flips the selection of one row.
        /// </summary>
        public  void selM(CostEstSimplified args)
        {


           
                args.isSelected = !args.isSelected;
 
            StateHasChanged();
        }
        /// <summary>
        /// Clears the selection of every row in the given list.
        /// </summary>
        public async void deselectAll(List<CostEstSimplified> args)
        {
            foreach (var i in args)
            {
                i.isSelected = false;
            }
            StateHasChanged();
        }
        /// <summary>
        /// The Cancel button's handler. It passes null in place of the category list, then hides
        /// the dialog.
        /// </summary>
        public async void closeDialog()
        {
			dialogClosed(order, buildtype,sizeParams, requiresTakeoffs, costitems, null);

			await DialogObjLoad.HideAsync();
		}

        private void OnChangeHandler(ChangeArgs<bool> arg)
        {




            Xvalue = arg.Value.ToString().Split(' ')[0];
            Yvalue = arg.Value.ToString().Split(' ')[1];
            StateHasChanged();



        }
        /// <summary>
        /// Set by Continue to disable both buttons while the dialog closes; only openDialog sets it
        /// back to false.
        /// </summary>
        public bool disbut = false;
        /// <summary>
        /// The Continue button's handler. It disables both buttons, shows the spinner while
        /// dialogClosed runs, then waits 200 ms and hides the dialog.
        /// </summary>
        public async void CloseAlert(MouseEventArgs args)
        {
            disbut = true;
            StateHasChanged();

            if(aisetupSpinner != null)
            {
                await aisetupSpinner.ShowAsync();
            }

            dialogClosed(order,buildtype, sizeParams, requiresTakeoffs, costitems, tempcats);

			if (aisetupSpinner != null)
			{
				await aisetupSpinner.HideAsync();
			}
			await Task.Delay(200);
			await DialogObjLoad.HideAsync();
		}

        public async void changeR()
        {
            StateHasChanged();
        }


        /// <summary>
        /// Returns false and shows an alert when the row has no unit. Otherwise it posts the row's
        /// description and unit and, if a cost string comes back, parses it into Cost. The cost
        /// string must be a valid decimal in the current culture or decimal.Parse throws. A null
        /// response or a null cost leaves Cost as it was.
        /// </summary>
        public async Task<bool> setAIPrice(CostEstSimplified itemQ)
        {
            if(itemQ.UnitofMeasureID != null)
            {
				if (aisetupSpinner != null)
				{
					await aisetupSpinner.ShowAsync();
				}

				aiMatCost csord = new aiMatCost
				{
					matName = itemQ.Description,
					units = itemQ.UnitofMeasureID
				};

				await httpService.setToken();

				aiMatCostRet airet = await (await _httpClient
						   .PostAsJsonAsync("/GetAISuggestedCostParaMini", csord, jsonOptions))
						   .Content.ReadFromJsonAsync<aiMatCostRet>(jsonOptions);

				if (airet != null && airet.cost != null)
				{
					itemQ.Cost = decimal.Parse(airet.cost);
				}

				itemQ.Cost = itemQ.Cost;

				if (aisetupSpinner != null)
				{
					await aisetupSpinner.HideAsync();
				}

				StateHasChanged();

				return true;
			}
			else
			{
                AlertDialogs.openDialog("Unit Missing", "Please select a unit of measure to use AI pricing.");
                return false;
            }

            
        }

		/// <summary>
		/// Captured from the AlertDialog in BuildDialogContent; setAIPrice uses it to report a
		/// missing unit.
		/// </summary>
		private AlertDialog AlertDialogs;

		/// <summary>
		/// The alert's close callback; it only re-renders.
		/// </summary>
		public async void diagClosedAlert(bool args)
        {
            StateHasChanged();
        }
		


        protected override async Task OnInitializedAsync()
        {

        }


		/// <summary>
		/// Replaces the category's QuoteItemsGridData with a new collection of up to 500 items for
		/// this order and category. It relies on order already being set by openDialog.
		/// </summary>
		public async Task<Boolean> setQuoteItems(long OrderCatID, Orders_Items_Cats cats)
		{


			searchOrderItems args = new searchOrderItems
			{
				ParentID = order.OrderID,
				MaxResults = 500,
				SearchText = "",
				OrderCatID = OrderCatID,
				countCats = null

			};

			await httpService.setToken();

			List<QuickEstimateItemSelection> buns = await (await _httpClient
					   .PostAsJsonAsync("/SearchOrderPartsAndChargesMini", args, jsonOptions))
					   .Content.ReadFromJsonAsync<List<QuickEstimateItemSelection>>(jsonOptions);


			cats.QuoteItemsGridData = new ObservableCollection<QuickEstimateItemSelection>(buns);

          

            return true;

		}

        
		/// <summary>
		/// Runs once, on the first render. It fetches the company details and empties both guide
		/// lists on the injected gm service. It then reloads guidesLocal for the company catalog
		/// under the "GuideLogMaterialsCost" key, and creates the .NET object reference.
		/// </summary>
		protected override async Task OnAfterRenderAsync(bool firstRender)
        {

            if (firstRender)
            {

			 

				await httpService.setToken();

				compDetailsData _data = await _httpClient.GetFromJsonAsync<compDetailsData>("/GetAllCompanyDetails", jsonOptions);



				gm.guidesLocal.Clear();
				gm.guides.Clear();

				gm.guidesLocal = await gm.getAllGuidePopups(_data.CompanyCatalog.ToString(), "GuideLogMaterialsCost");

                ObjectReference = DotNetObjectReference.Create(this);


				CanRender = true;
               

            }
        }

        /// <summary>
        /// Clears the lists this component holds. tempcats and costitems are the caller's own
        /// lists, so the caller sees them emptied. It then disposes the five guides, the scroll
        /// interop and the object reference.
        /// </summary>
        public async ValueTask DisposeAsync()
        {
            if (_ordercats != null)
            {
                _ordercats.Clear();
            }
            if (tempcats != null)
            {
                tempcats.Clear();
            }
            if (costitems != null)
            {
                costitems.Clear();
            }
            if (guideNot1 != null)
            {
                await guideNot1.DisposeAsync();
            }
            if (guideNot2 != null)
            {
                await guideNot2.DisposeAsync();
            }
            if (guideNot3 != null)
            {
                await guideNot3.DisposeAsync();
            }
            if (guideNot4 != null)
            {
                await guideNot4.DisposeAsync();
            }
            if (guideNot5 != null)
            {
                await guideNot5.DisposeAsync();
            }
            if (JSscreen != null)
            {
                await JSscreen.DisposeAsync();
            }
            ObjectReference?.Dispose();
        }

        /// <summary>
        /// Does the same clearing and guide disposal as DisposeAsync but with no awaits, and does
        /// not touch JSscreen.
        /// </summary>
        public void Dispose()
        {
            if (_ordercats != null)
            {
                _ordercats.Clear();
            }
            if (tempcats != null)
            {
                tempcats.Clear();
            }
            if (costitems != null)
            {
                costitems.Clear();
            }
            if (guideNot1 != null)
            {
                guideNot1.Dispose();
            }
            if (guideNot2 != null)
            {
                guideNot2.Dispose();
            }
            if (guideNot3 != null)
            {
                guideNot3.Dispose();
            }
            if (guideNot4 != null)
            {
                guideNot4.Dispose();
            }
            if (guideNot5 != null)
            {
                guideNot5.Dispose();
            }
            ObjectReference?.Dispose();
        }

        /// <summary>
        /// Emitted as raw markup after the dialog. It styles the row backgrounds, the spinner
        /// overlay and the in-place editor buttons.
        /// </summary>
        private const string DialogStyles = "<style>\n    html,\n    body,\n    #container {\n        height: 100%;\n        overflow: hidden;\n        width: 100%;\n    }\n\n    tempInvis {\n        visibility: hidden;\n    }\n\n    .DialogClass {\n        max-width: 450px;\n    }\n\n    #defaultDialog table,\n    #defaultDialog th,\n    #defaultDialog td {\n        border: 1px solid #D8D8D8;\n        border-collapse: collapse;\n    }\n\n    .overlaybg {\n        background-color: #42424255 !important;\n        height: 110%;\n    }\n\n    .editdset{\n        padding: 1px;\n    }\n\n    #container {\n        height: 365px;\n    }\n\n    #defaultDialog .e-dialog .e-footer-content {\n        padding: 0px 10px 10px;\n    }\n\n    #target {\n        min-height: 450px;\n        height: 100%;\n    }\n\n    .e-inplaceeditor .e-editable-action-buttons{\n        top: -32px !important;\n    }\n\n    .rowCSSsXC {\n        background-color: #484848;\n        min-width: 350px;\n    }\n\n    .rowCSSsXNC {\n        background-color: #4b4b4b;\n        min-width: 350px;\n    }\n\n    .e-dialog .e-dlgcontent {\n        padding: 10px 16px 10px;\n    }\n\n    .e-radio + label .e-label {\n        line-height: 18px;\n    }\n\n    td {\n        padding: 4px;\n    }\n</style>";

        /// <summary>
        /// The dialog starts hidden and is shown only through the captured DialogObjLoad. Its
        /// z-index is the literal 100000, not the zindex parameter. On Android or iOS it fills
        /// 99vw; elsewhere it is 800px wide.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<SfDialog>(0);
            builder.AddAttribute(1, "ZIndex", 100000d);
            builder.AddAttribute(2, "Visible", false);
            builder.AddAttribute(3, "Height", "98%");
            builder.AddAttribute(4, "Width", OperatingSystem.IsAndroid() || OperatingSystem.IsIOS() ? "99vw" : "800px");
            builder.AddAttribute(5, "ShowCloseIcon", false);
            builder.AddAttribute(6, "IsModal", true);
            builder.AddAttribute(7, "ChildContent", (RenderFragment)BuildDialogChildContent);
            builder.AddComponentReferenceCapture(8, value => DialogObjLoad = (SfDialog)value);
            builder.CloseComponent();
            builder.AddMarkupContent(9, DialogStyles);
        }

        /// <summary>
        /// The header renders two spaces, so the visible heading comes from the content markup. The
        /// dialog is placed at the horizontal center and the top; the Xvalue and Yvalue fields are
        /// not used here.
        /// </summary>
        private void BuildDialogChildContent(RenderTreeBuilder builder)
        {
            builder.OpenComponent<DialogTemplates>(0);
            builder.AddAttribute(1, "Header", (RenderFragment)(header => header.AddContent(0, "  ")));
            builder.AddAttribute(2, "Content", (RenderFragment)BuildDialogContent);
            builder.CloseComponent();

            builder.OpenComponent<DialogButtons>(3);
            builder.AddAttribute(4, "ChildContent", (RenderFragment)BuildDialogButtons);
            builder.CloseComponent();

            builder.OpenComponent<DialogPositionData>(5);
            builder.AddAttribute(6, "X", "center");
            builder.AddAttribute(7, "Y", "top");
            builder.CloseComponent();
        }

        /// <summary>
        /// The spinner is the first child so its overlay covers the content, and its z-index of
        /// 100001 places it above the dialog's 100000. Its captured reference is what openDialog,
        /// CloseAlert and setAIPrice show and hide.
        /// </summary>
        private void BuildDialogContent(RenderTreeBuilder builder)
        {
            builder.OpenComponent<SfSpinner>(0);
            builder.AddAttribute(1, "ZIndex", "100001");
            builder.AddAttribute(2, "Label", "");
            builder.AddAttribute(3, "CssClass", "e-spin-overlay overlaybg");
            builder.AddAttribute(4, "ChildContent", (RenderFragment)(spinnerContent =>
            {
                spinnerContent.OpenComponent<SpinnerTemplates>(0);
                spinnerContent.AddAttribute(1, "Template", (RenderFragment)(template =>
                {
                    template.OpenComponent<CubeLoader>(0);
                    template.CloseComponent();
                }));
                spinnerContent.CloseComponent();
            }));
            builder.AddComponentReferenceCapture(5, value => aisetupSpinner = (SfSpinner)value);
            builder.CloseComponent();

            builder.OpenComponent<AlertDialog>(6);
            builder.AddAttribute(7, "dialogClosed", new Action<bool>(diagClosedAlert));
            builder.AddComponentReferenceCapture(8, value => AlertDialogs = (AlertDialog)value);
            builder.CloseComponent();

            builder.AddMarkupContent(9, "<div class=\"row ml-2 mt-3 pr-2 mb-3\" style=\"width:100%; font-size: x-large;color:white\">\n                    Suggested Costs\n                </div>");
            builder.AddMarkupContent(10, "<div class=\"row ml-2 mt-2 pr-2 mb-3\" style=\"width:100%; font-size: medium;\">\n                These are the costs and markup the AI suggests for your project in your region.\n            </div>");
            builder.AddMarkupContent(11, "<div class=\"row ml-2 mt-2 pr-2 mb-3\" style=\"width:100%; font-size: medium;\">\n                These average costs are pulled from a number of suppliers and give you a basis for a draft quote.\n            </div>");

            // Guide 1 targets the whole material list and does not scroll. Guides 2 to 4 target
            // ids that every material row repeats, and they scroll when opened.
            AddGuide(builder, 12, "#matlist", "1", false, guide => guideNot1 = guide);
            AddGuide(builder, 13, "#inplaceedprice", "2", true, guide => guideNot2 = guide);
            AddGuide(builder, 14, "#inplaceedmarkup", "3", true, guide => guideNot3 = guide);
            AddGuide(builder, 15, "#inplaceedunit", "4", true, guide => guideNot4 = guide);

            builder.OpenElement(16, "div");
            builder.AddAttribute(17, "id", "matlist");

            // Lists one block per category in tempcats, each showing that category's rows from
            // costitems where catID matches OrderCatID. Nothing renders when tempcats is null or
            // empty.
            if (tempcats != null && tempcats.Count > 0)
            {
                foreach (var tradeS in tempcats)
                {
                    builder.OpenElement(18, "div");
                    builder.AddAttribute(19, "class", "row ml-2 mt-2 pr-2 mb-3");
                    builder.AddAttribute(20, "style", "width:100%;font-size: large;");
                    builder.OpenElement(21, "div");
                    builder.AddAttribute(22, "class", "mt-1");
                    builder.AddAttribute(23, "style", "color:white");
                    builder.AddContent(24, tradeS.Name);
                    builder.CloseElement();
                    builder.CloseElement();

                    // The sequence number stays the same on every pass. BuildMaterialRow wraps its
                    // output in a region, so the numbers inside each row do not clash.
                    foreach (var material in costitems.Where(x => x.catID == tradeS.OrderCatID))
                    {
                        BuildMaterialRow(builder, 25, material);
                    }

                    builder.AddMarkupContent(26, "<hr>");
                }
            }

            builder.CloseElement();

            // Guide 5 targets the Continue button, whose id is set in BuildDialogButtons.
            AddGuide(builder, 27, "#contbut", "5", true, guide => guideNot5 = guide);
        }

        /// <summary>
        /// The region lets each guide reuse sequence numbers 0 to 6 whatever number the caller
        /// passes. A guide gets the scrollOpen callback only when scrollOnOpen is true. capture
        /// stores the rendered component in the matching guideNot field.
        /// </summary>
        private void AddGuide(RenderTreeBuilder builder, int sequence, string targetID, string id, bool scrollOnOpen, Action<GuideNotificationMaterialsCost> capture)
        {
            builder.OpenRegion(sequence);
            builder.OpenComponent<GuideNotificationMaterialsCost>(0);
            if (scrollOnOpen)
            {
                builder.AddAttribute(1, "guideOpened", new Action<string>(scrollOpen));
            }
            builder.AddAttribute(2, "targetID", targetID);
            builder.AddAttribute(3, "id", id);
            builder.AddAttribute(4, "zind", (zindex + 1).ToString());
            builder.AddAttribute(5, "ChildContent", (RenderFragment)(content => content.AddMarkupContent(0, "\n")));
            builder.AddComponentReferenceCapture(6, value => capture((GuideNotificationMaterialsCost)value));
            builder.CloseComponent();
            builder.CloseRegion();
        }

        /// <summary>
        /// New rows with istempN get the rowCSSsXNC background and others get rowCSSsXC. The row
        /// holds the description, the cost editor, the markup editor and the unit selector.
        /// </summary>
        private void BuildMaterialRow(RenderTreeBuilder builder, int sequence, CostEstSimplified material)
        {
            builder.OpenRegion(sequence);

            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "row ml-2 mt-1  mb-1 " + (material.istempN ? "rowCSSsXNC" : "rowCSSsXC"));
            builder.AddAttribute(2, "style", "width:100%");

            builder.OpenElement(3, "div");
            builder.AddAttribute(4, "class", "mt-2 pl-0 pr-0 col-3");
            builder.AddAttribute(5, "style", "color:white");
            builder.AddAttribute(6, "id", "inplaceeddes");
            builder.OpenElement(7, "span");
            builder.AddContent(8, material.Description);
            builder.CloseElement();
            builder.CloseElement();

            builder.OpenElement(9, "div");
            builder.AddAttribute(10, "class", " pl-0 ");
            builder.AddAttribute(11, "style", "color:white; max-width:115px");
            builder.AddAttribute(12, "id", "inplaceedprice");
            BuildCostEditor(builder, 13, material);
            builder.CloseElement();

            builder.OpenElement(14, "div");
            builder.AddAttribute(15, "class", " pl-0 ");
            builder.AddAttribute(16, "style", "color:white; max-width:115px");
            builder.AddAttribute(17, "id", "inplaceedmarkup");
            BuildMarkupEditor(builder, 18, material);
            builder.CloseElement();

            // The two branches use different sequence numbers, 19 and 20, so the diff treats the
            // mobile and desktop selectors as different elements.
            if (OperatingSystem.IsAndroid() || OperatingSystem.IsIOS())
            {
                BuildUnitSelector(builder, 19, material, "mr-1", "66px");
            }
            else
            {
                BuildUnitSelector(builder, 20, material, "mr-1 ml-3", "100px");
            }

            builder.AddMarkupContent(21, "<div class style=\"text-align: right;padding-right:2px;\"></div>");

            builder.CloseElement();

            builder.CloseRegion();
        }

        /// <summary>
        /// Both the in-place editor and its inner numeric box are bound to material.Cost, so a
        /// saved edit writes straight into the caller's CostEstSimplified. The inner box shows the
        /// value as currency with two decimals.
        /// </summary>
        private void BuildCostEditor(RenderTreeBuilder builder, int sequence, CostEstSimplified material)
        {
            builder.OpenRegion(sequence);
            builder.OpenComponent<SfInPlaceEditor<decimal?>>(0);
            builder.AddAttribute(1, "ID", material.quoteitemID.ToString());
            builder.AddAttribute(2, "CssClass", "ml-1");
            builder.AddAttribute(3, "Mode", Syncfusion.Blazor.InPlaceEditor.RenderMode.Inline);
            builder.AddAttribute(4, "EditableOn", Syncfusion.Blazor.InPlaceEditor.EditableType.Click);
            builder.AddAttribute(5, "Type", Syncfusion.Blazor.InPlaceEditor.InputType.Numeric);
            builder.AddAttribute(6, "ShowButtons", true);
            builder.AddAttribute(7, "SubmitOnEnter", true);
            builder.AddAttribute(8, "Value", material.Cost);
            builder.AddAttribute(9, "ValueChanged", EventCallback.Factory.Create<decimal?>(this, value => material.Cost = value));
            builder.AddAttribute(10, "ValueExpression", (Expression<Func<decimal?>>)(() => material.Cost));
            builder.AddAttribute(11, "ChildContent", (RenderFragment)(editor =>
            {
                editor.OpenComponent<EditorComponent>(0);
                editor.AddAttribute(1, "ChildContent", (RenderFragment)(input =>
                {
                    input.OpenComponent<SfNumericTextBox<decimal?>>(0);
                    input.AddMultipleAttributes(1, new Dictionary<string, object> { { "inputmode", "numeric" } });
                    input.AddAttribute(2, "CssClass", "ml-2");
                    input.AddAttribute(3, "ShowSpinButton", false);
                    input.AddAttribute(4, "Format", "c2");
                    input.AddAttribute(5, "Width", "66px");
                    input.AddAttribute(6, "Placeholder", "Edit Cost");
                    input.AddAttribute(7, "Value", material.Cost);
                    input.AddAttribute(8, "ValueChanged", EventCallback.Factory.Create<decimal?>(this, value => material.Cost = value));
                    input.AddAttribute(9, "ValueExpression", (Expression<Func<decimal?>>)(() => material.Cost));
                    input.CloseComponent();
                }));
                editor.CloseComponent();

                editor.OpenComponent<InPlaceEditorPopupSettings>(2);
                editor.AddAttribute(3, "IsSticky", true);
                editor.AddAttribute(4, "Width", "90px");
                editor.AddAttribute(5, "Title", "Cost");
                editor.CloseComponent();

                editor.OpenComponent<InPlaceEditorSaveButton>(6);
                editor.AddAttribute(7, "CssClass", "e-success");
                editor.CloseComponent();

                editor.OpenComponent<InPlaceEditorCancelButton>(8);
                editor.AddAttribute(9, "CssClass", "e-warning");
                editor.CloseComponent();
            }));
            // Stored in costin under the row's quoteitemID; a re-render overwrites the entry for
            // the same ID.
            builder.AddComponentReferenceCapture(12, value => costin[material.quoteitemID] = (SfInPlaceEditor<decimal?>)value);
            builder.CloseComponent();
            builder.CloseRegion();
        }

        /// <summary>
        /// Works like the cost editor but is bound to material.Discount and labelled Markup. The
        /// input allows whole numbers down to -100000000, and the quoted percent sign in the format
        /// is shown after the number as it is.
        /// </summary>
        private void BuildMarkupEditor(RenderTreeBuilder builder, int sequence, CostEstSimplified material)
        {
            builder.OpenRegion(sequence);
            builder.OpenComponent<SfInPlaceEditor<decimal?>>(0);
            builder.AddAttribute(1, "ID", material.quoteitemID.ToString());
            builder.AddAttribute(2, "CssClass", "ml-1 mr-1");
            builder.AddAttribute(3, "Mode", Syncfusion.Blazor.InPlaceEditor.RenderMode.Inline);
            builder.AddAttribute(4, "EditableOn", Syncfusion.Blazor.InPlaceEditor.EditableType.Click);
            builder.AddAttribute(5, "Type", Syncfusion.Blazor.InPlaceEditor.InputType.Numeric);
            builder.AddAttribute(6, "ShowButtons", true);
            builder.AddAttribute(7, "SubmitOnEnter", true);
            builder.AddAttribute(8, "Value", material.Discount);
            builder.AddAttribute(9, "ValueChanged", EventCallback.Factory.Create<decimal?>(this, value => material.Discount = value));
            builder.AddAttribute(10, "ValueExpression", (Expression<Func<decimal?>>)(() => material.Discount));
            builder.AddAttribute(11, "ChildContent", (RenderFragment)(editor =>
            {
                editor.OpenComponent<EditorComponent>(0);
                editor.AddAttribute(1, "ChildContent", (RenderFragment)(input =>
                {
                    input.OpenComponent<SfNumericTextBox<decimal?>>(0);
                    input.AddMultipleAttributes(1, new Dictionary<string, object> { { "inputmode", "numeric" } });
                    input.AddAttribute(2, "CssClass", "ml-2");
                    input.AddAttribute(3, "ShowSpinButton", false);
                    input.AddAttribute(4, "Min", (decimal?)(-100000000));
                    input.AddAttribute(5, "Decimals", (int?)0);
                    input.AddAttribute(6, "Format", "0'%'");
                    input.AddAttribute(7, "Width", "66px");
                    input.AddAttribute(8, "Placeholder", "Edit Markup");
                    input.AddAttribute(9, "Value", material.Discount);
                    input.AddAttribute(10, "ValueChanged", EventCallback.Factory.Create<decimal?>(this, value => material.Discount = value));
                    input.AddAttribute(11, "ValueExpression", (Expression<Func<decimal?>>)(() => material.Discount));
                    input.CloseComponent();
                }));
                editor.CloseComponent();

                editor.OpenComponent<InPlaceEditorPopupSettings>(2);
                editor.AddAttribute(3, "IsSticky", true);
                editor.AddAttribute(4, "Width", "90px");
                editor.AddAttribute(5, "Title", "Markup");
                editor.CloseComponent();

                editor.OpenComponent<InPlaceEditorSaveButton>(6);
                editor.AddAttribute(7, "CssClass", "e-success");
                editor.CloseComponent();

                editor.OpenComponent<InPlaceEditorCancelButton>(8);
                editor.AddAttribute(9, "CssClass", "e-warning");
                editor.CloseComponent();
            }));
            // Stored in markin under the row's quoteitemID.
            builder.AddComponentReferenceCapture(12, value => markin[material.quoteitemID] = (SfInPlaceEditor<decimal?>)value);
            builder.CloseComponent();
            builder.CloseRegion();
        }

        /// <summary>
        /// Click propagation is stopped on the wrapper and on the drop-down so a click here does
        /// not reach the elements around it. The selection is two-way bound to UnitofMeasureID, and
        /// the ValueChange event reprices the row through changeunit.
        /// </summary>
        private void BuildUnitSelector(RenderTreeBuilder builder, int sequence, CostEstSimplified material, string cssClass, string width)
        {
            builder.OpenRegion(sequence);
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", cssClass);
            builder.AddAttribute(2, "style", "text-align: right;padding-right:2px;");
            builder.AddAttribute(3, "id", "inplaceedunit");
            builder.AddEventStopPropagationAttribute(4, "onclick", true);

            builder.OpenComponent<SfDropDownList<int?, MiniUOM>>(5);
            builder.AddEventStopPropagationAttribute(6, "onclick", true);
            builder.AddAttribute(7, "Width", width);
            builder.AddAttribute(8, "DataSource", _Measures);
            builder.AddAttribute(9, "Placeholder", "Units");
            builder.AddAttribute(10, "Value", material.UnitofMeasureID);
            builder.AddAttribute(11, "ValueChanged", EventCallback.Factory.Create<int?>(this, value => material.UnitofMeasureID = value));
            builder.AddAttribute(12, "ValueExpression", (Expression<Func<int?>>)(() => material.UnitofMeasureID));
            builder.AddAttribute(13, "ChildContent", (RenderFragment)(dropDown =>
            {
                dropDown.OpenComponent<DropDownListEvents<int?, MiniUOM>>(0);
                dropDown.AddAttribute(1, "ValueChange", EventCallback.Factory.Create<Syncfusion.Blazor.DropDowns.ChangeEventArgs<int?, MiniUOM>>(this, args => changeunit(material)));
                dropDown.CloseComponent();

                dropDown.OpenComponent<DropDownListFieldSettings>(2);
                dropDown.AddAttribute(3, "Value", "MeasureID");
                dropDown.AddAttribute(4, "Text", "Name");
                dropDown.CloseComponent();
            }));
            // Every row captures into this one field, so it ends up holding the drop-down of the
            // last row rendered.
            builder.AddComponentReferenceCapture(14, value => invUnits = (SfDropDownList<int?, MiniUOM>)value);
            builder.CloseComponent();

            builder.CloseElement();
            builder.CloseRegion();
        }

        /// <summary>
        /// Both buttons follow disbut, so after Continue is clicked neither can be clicked again
        /// until the next openDialog. The Continue button has the id "contbut" that guide 5
        /// targets.
        /// </summary>
        private void BuildDialogButtons(RenderTreeBuilder builder)
        {
            builder.OpenComponent<DialogButton>(0);
            builder.AddAttribute(1, "Content", "Cancel");
            builder.AddAttribute(2, "Disabled", disbut);
            builder.AddAttribute(3, "CssClass", "e-warning e-outline ml-2 mt-2");
            builder.AddAttribute(4, "IsPrimary", false);
            builder.AddAttribute(5, "IsFlat", false);
            builder.AddAttribute(6, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, args => closeDialog()));
            builder.CloseComponent();

            builder.OpenComponent<DialogButton>(7);
            builder.AddAttribute(8, "Content", "Continue");
            builder.AddAttribute(9, "id", "contbut");
            builder.AddAttribute(10, "Disabled", disbut);
            builder.AddAttribute(11, "CssClass", "e-success ml-3 mt-2");
            builder.AddAttribute(12, "IsPrimary", true);
            builder.AddAttribute(13, "IsFlat", false);
            builder.AddAttribute(14, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, new Action<MouseEventArgs>(CloseAlert)));
            builder.CloseComponent();
        }
    }
}
