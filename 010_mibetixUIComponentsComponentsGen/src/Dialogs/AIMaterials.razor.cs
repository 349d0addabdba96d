/*
 * Shows a modal dialog listing AI-suggested materials for an order, grouped by category, and
 * writes the user's choices back through HTTP endpoints. A caller first invokes openDialog. It
 * loads the order's categories and each category's items into _ordercats, marks every item
 * selected and shows the dialog. BuildRenderTree then draws one block per category, with rows that
 * can be toggled and edited in place. Toggles, renames and new unsaved rows are kept in memory on
 * the loaded objects until Continue runs CloseAlert, which adds, deletes, renames and reindexes
 * items category by category and then reports back through dialogClosed. Cancel only hides the
 * dialog.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.JSInterop;
using Syncfusion.Blazor.Buttons;
using Syncfusion.Blazor.Navigations;
using Syncfusion.Blazor.Popups;
using Syncfusion.Blazor.Spinner;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Json;
using System.Text.Json;
using System.Text.Json.Serialization;
using System.Threading.Tasks;
using mibetix.shared;
using mibetix.shared.Helpers;
using mibetix.shared.ModelsAuthCore;
using mibetix.shared.ModelsCore;
using mibetix.shared.ModelsEx;
using mibetix.UIComponents.Components.GenericControls.TextBox;

namespace mibetix.UIComponents.Components.GenericControls.Dialogs
{
        /// <summary>
        /// The component can also be reached at this route, but the dialog it renders starts hidden
        /// and is only shown by openDialog.
        /// </summary>
        [Route("/GenericDialogs/AIMaterials")]
        public class AIMaterials : ComponentBase, IAsyncDisposable, IDisposable
        {

        /// <summary>
        /// Created on the first render and released by both Dispose and DisposeAsync.
        /// </summary>
        DotNetObjectReference<AIMaterials> ObjectReference;

            /// <summary>
            /// Invoked by CloseAlert only after every category has been saved, with the current
            /// order, the stored buildtype, sizeParams and requiresTakeoffs.
            /// </summary>
            [Parameter]
            public Action<Orders, aiTypeDataRet, string, bool> dialogClosed { get; set; }
            /// <summary>
            /// Called with true once openDialog has shown the dialog; it is invoked without a null
            /// check, so openDialog needs a handler to be set.
            /// </summary>
            [Parameter]
            public Action<bool> hasopened { get; set; }
            /// <summary>
            /// Supplies the guide popups that OnAfterRenderAsync loads on the first render.
            /// </summary>
            [Inject] private GuideMethodsMaterials gm { get; set; } = default!;
            [Inject] public IJSRuntime JsRuntime { get; set; } = default!;

            public List<SpareDropdownValues> entityData { get; set; } = default;
            public ObservableCollection<SpareDropdownValues> GridData { get; set; }

            [Inject]
            private IServiceProvider ServiceProvider { get; set; } = null!;

        /// <summary>
        /// Stored by openDialog and handed back unchanged through dialogClosed.
        /// </summary>
        public aiTypeDataRet buildtype;

        public bool CanRender { get; set; }

        int ddParentID { get; set; }
        public  string newTradeName = "";

        public List<string> toolBarForSpare = new List<string>();

        /// <summary>
        /// Feeds only the two guide notifications, which get zindex + 1 as their z-index; the
        /// SfDialog itself uses a fixed ZIndex of 100000.
        /// </summary>
        [Parameter]
        public double zindex { get; set; } = 100000;

        public SfButton OkBtn = new SfButton { Content = "Save", IsPrimary = true };

        public SfButton CancelBtn = new SfButton { Content = "Cancel" };

        private SfAccordion assetslinkedExpander;

        private SfDialog DialogObjLoad;

        private Syncfusion.Blazor.Grids.SfGrid<SpareDropdownValues> spareDataGrid;

        private GuideNotificationMaterials guideNot1;

        private GuideNotificationMaterials guideNot2;

        /// <summary>
        /// Set by a reference capture in BuildRenderTree, so it stays null until the first render;
        /// that is why every use checks for null.
        /// </summary>
        private SfSpinner aisetupSpinner;

        public bool disbut;

        /// <summary>
        /// Captured from the AlertDialog rendered inside the dialog content and used by CloseAlert
        /// to report a failed save.
        /// </summary>
        private AlertDialog AlertDialogs;

        public string Xvalue = "center";

        public string Yvalue = "center";

        public bool Checked { get; set; } = true;

        /// <summary>
        /// Passed unchanged to dialogClosed after a successful save.
        /// </summary>
        public string sizeParams { get; set; }

        public bool addMeasurements = false;

        /// <summary>
        /// Prepares and shows the dialog. The order must be stored before setQuoteItems runs,
        /// because that method reads order.OrderID. Being async void, its awaited HTTP calls run
        /// after the caller has already returned, and hasopened fires only once all loading has
        /// finished and the dialog is visible.
        /// </summary>
        public async void openDialog(string _titleHeader, string _contentText, Orders _order, aiTypeDataRet _buildtype)
        {
            disbut = false;
            buildtype = _buildtype;
            order = _order;
            // A null order is replaced by a new Orders, so the searches below still have an
            // OrderID to send.
            if (order == null)
            {
                order = new Orders();
            }

            // An empty title falls back to "Alert"; an empty content text stays empty.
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

            // ReferenceHandler.Preserve makes System.Text.Json read and write $id/$ref metadata,
            // so server payloads must use the same format. MaxDepth allows nesting up to 128
            // levels.
            var options = new JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = ReferenceHandler.Preserve,
                MaxDepth = 128,
            };
            
           await httpService.setToken();
            
               var results2 = await _httpClient.GetFromJsonAsync<Companies>("/GetAllCompany", options);
               
            
            // Clears any categories left from an earlier opening before new ones are fetched.
            _ordercats.Clear();

            // Asks for at most 500 categories of this order, with no text filter.
            searchordcats args = new searchordcats { ParentID = order.OrderID, MaxResults = 500, SearchText = "" };
               
           
           await httpService.setToken();
               
                     var buns2 = await _httpClient.PostAsJsonAsync("/SearchOrderPartsCats", args, options);
               
                     List<Orders_Items_Cats> buns = await buns2.Content.ReadFromJsonAsync<List<Orders_Items_Cats>>(options);

                     // Categories are loaded one after another: each await of setQuoteItems
                     // finishes before the next category's request starts.
                     foreach (var cat in buns.ToList())
                     {
                         await setQuoteItems(cat.OrderCatID,cat);

                         // Every suggested item starts selected, so Continue would keep all of
                         // them unless the user deselects some.
                         foreach (var z in cat.QuoteItemsGridData)
                         {
                             z.use = true;
                         }

                        // True when at least one item in the category has a QuoteItemID.
                        cat.cathasJobs =
                             cat.QuoteItemsGridData.Any(x => x.QuoteItemID != null);
                        // True when at least one item is a quote request; a null IsQuoteRequest
                        // counts as false.
                        cat.cathasQR = cat.QuoteItemsGridData.Any(x => (x.IsQuoteRequest ?? false) == true);
                     }

                     // Assigning a new list rather than filling the cleared one means the next
                     // render sees the fully loaded categories at once.
                     _ordercats = new List<Orders_Items_Cats>(buns);

                 

            // Waits 200 ms, then shows the dialog.
            await Task.Delay(200);
            
            
            await this.DialogObjLoad.ShowAsync();
            
            hasopened(true);


        }
        
        async Task measureexpanderclick()
        {
        }

        /// <summary>
        /// Sets use on every item of the category to the given value and re-renders so the check
        /// icons follow.
        /// </summary>
        public async void selectAllTog(bool args, Orders_Items_Cats cats)
        {
            foreach (var i in cats.QuoteItemsGridData)
            {
                i.use = args;
            }

            StateHasChanged();
        }


        /// <summary>
        /// Renumbers items from 0 in their current collection order. For example, after a new item
        /// is inserted at the front of A(0), B(1), the result is New(0), A(1), B(2). CloseAlert
        /// sends these positions to the server.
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

        public ScreenSizeJSInterop JSscreen { get; set; }

        /// <summary>
        /// Creates a ScreenSizeJSInterop over JsRuntime, keeps it in JSscreen so DisposeAsync can
        /// release it, and passes the argument from the guide notification to scrollTop.
        /// </summary>
        public async void scrollOpen(string args)
        {
            JSscreen = new ScreenSizeJSInterop(JsRuntime);
            await JSscreen.scrollTop(args);
        }

        /// <summary>
        /// Adds an unsaved item to the front of the given collection, which is changed in place;
        /// nothing reaches the server until CloseAlert.
        /// </summary>
        public async Task<bool> createQuoteItemD(ObservableCollection<QuickEstimateItemSelection> QuoteItemsGridData, Orders_Items_Cats ordercats)
        {
            if (QuoteItemsGridData == null)
            {
                QuoteItemsGridData = new ObservableCollection<QuickEstimateItemSelection>();
            }

            // Random.Next excludes its upper bound, so the edit id falls in 100000 to 299999.
            Random r = new();

            // istempN marks the row as not yet saved, so CloseAlert posts it as a new order item.
            // use starts true, so it is kept unless the user deselects it.
            QuoteItemsGridData.Insert(0, new QuickEstimateItemSelection()
            {
                isEdit = true,
                editState = "Done",
                TQuoteItemsEditId = r.Next(100000, 300000),
                Quantity = 1,
                OrderCatID = ordercats.OrderCatID != 0 ? ordercats.OrderCatID : 0,
                Description = "New Item",
                indexPosition = 0,
                tempCatID = ordercats.tempIDCat,
                use = true,
                istempN = true
            });
            // The new row takes position 0 and every existing row moves down by one.
            await progressIndexes(QuoteItemsGridData);
            return true;
        }

        /// <summary>
        /// Handler for a category's New button; re-renders so the new row appears at the top of
        /// that category.
        /// </summary>
        public async void addNew(Orders_Items_Cats cats)
        {
            await createQuoteItemD(cats.QuoteItemsGridData, cats);
            StateHasChanged();
        }

        /// <summary>
        /// Selects every item of the category, the same as selectAllTog with true.
        /// </summary>
        public async void selectAll(Orders_Items_Cats cats)
        {
            foreach (var i in cats.QuoteItemsGridData)
            {
                i.use = true;
            }

            StateHasChanged();

        }

        /// <summary>
        /// Flips a single item's selection; wired to a click on the whole row.
        /// </summary>
        public void selM(QuickEstimateItemSelection args)
        {
            args.use = !args.use;
            StateHasChanged();
        }

        /// <summary>
        /// Deselects every item of the category. If nothing is selected in a category at Continue,
        /// CloseAlert deletes the whole category.
        /// </summary>
        public async void deselectAll(Orders_Items_Cats cats)
        {
            foreach (var i in cats.QuoteItemsGridData)
            {
                i.use = false;
            }

            StateHasChanged();

        }

        /// <summary>
        /// Hides the dialog without saving and without invoking dialogClosed; changes made in
        /// memory stay on the loaded objects until openDialog reloads them.
        /// </summary>
        public async void closeDialog()
        {
            await this.DialogObjLoad.HideAsync();

        }


        private void OnChangeHandler(Syncfusion.Blazor.Buttons.ChangeArgs<bool> arg)
        {
            Xvalue = arg.Value.ToString().Split(' ')[0];
            Yvalue = arg.Value.ToString().Split(' ')[1];

            StateHasChanged();
        }

        /// <summary>
        /// Called by the in-place editor's EndEdit event for one item.
        /// </summary>
        public async void editEnded(Syncfusion.Blazor.InPlaceEditor.EndEditEventArgs args,
            QuickEstimateItemSelection item)
        {
            // A cancelled edit leaves isEdited as it was.
            if (args.Cancel == true)
            {
                return;
            }
            
            // Marks the item so that CloseAlert sends its Description to updateOrderItemDesc,
            // provided the item is still selected.
            item.isEdited = true;
        }


        /// <summary>
        /// Handler for Continue. disbut disables both footer buttons from here on, so a second
        /// click cannot start another save. It is set back to false in openDialog, or when the
        /// save fails.
        /// </summary>
        public async void CloseAlert(MouseEventArgs args)
        {
            // The spinner overlay covers the dialog while the save runs.
            if (aisetupSpinner != null)
            {
                await aisetupSpinner.ShowAsync();
            }

            disbut = true;
            // Re-renders right away so the footer buttons appear disabled before the first HTTP
            // await.
            StateHasChanged();

            try
            {
                // On iOS and Android, the user name is fetched and passed to IFireBaseService
                // before anything is saved. On other platforms this block does nothing.
                if (OperatingSystem.IsIOS() || OperatingSystem.IsAndroid())
                {
                     await httpService.setToken();
                       
                            var responseMessage213 = await _httpClient.GetStringAsync("/GetUserNameAsync");
                        
                    // The service is resolved from a new DI scope, which is disposed when the
                    // using block ends.
                    using (IServiceScope scopef = ServiceProvider.CreateScope())
                    {
                        var _fireBaseService = scopef.ServiceProvider.GetService<IFireBaseService>();
                        
                        _fireBaseService.callFinishMaterialSelect(responseMessage213);
                    }
                    
                }
            }
            catch (Exception h)
            {
                // A failure in the mobile step hides the spinner but does not stop the save below,
                // which then runs with the spinner hidden.
                if (aisetupSpinner != null)
                {
                    await aisetupSpinner.HideAsync();
                }
            }

            // Uses the same $id/$ref-preserving settings as openDialog, so request and response
            // bodies share one format.
            var options = new JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = ReferenceHandler.Preserve,
                MaxDepth = 128,
            };

            try
            {

                // Each category is settled on its own. If at least one item is still selected, its
                // items are added, deleted or renamed one by one. If none is selected, the whole
                // category is deleted. Any exception here ends the loop, so later categories are
                // left untouched, and the dialog stays open with its buttons enabled again.
                foreach (var cat in _ordercats)
                {
                    // Collects one position entry per item of this category, sent in one PUT at
                    // the end of the category.
                    List<descUpdateOrderItemIndex> descl = new List<descUpdateOrderItemIndex>();

                    // A category is kept if at least one of its items is selected.
                    if (cat.QuoteItemsGridData.Any(x => x.use))
                    {
                        // Iterates over a snapshot copy of the collection. For one item the steps
                        // run in order: add, then delete, then rename.
                        foreach (var mat in cat.QuoteItemsGridData.ToList())
                        {
                            // A new selected row is posted first and receives its OrderItemID, so
                            // the rename step below can use that ID in the same pass.
                            if (mat.use == true && mat.istempN)
                            {
                                //add the order item
                                addorderitemToentPreCalc ordi = new addorderitemToentPreCalc();

                                ordi.qes = mat;

                                ordi.ordid = order.OrderID;
                                
                                    await httpService.setToken();
                                      
                                      var ct2 = await _httpClient.PostAsJsonAsync("/AddOrderItemToEntityPreCalc",ordi, options);
                                     
                                      Orders_Items ct = await ct2.Content.ReadFromJsonAsync<Orders_Items>(options);

                                      // Once it has its ID and istempN is false, the row is
                                      // treated as saved; a later Continue will not post it again.
                                      mat.OrderItemID = ct.OrderItemID;
                                      mat.istempN = false;
                            }


                            // A saved item that was deselected is deleted. A just-added item
                            // cannot reach this step in the same pass, because it is added only
                            // when use is true.
                            if (mat.use == false && mat.istempN == false)
                            {
                                delOrderItem dli = new delOrderItem();
                                dli.order = order;
                                dli.orderitid = mat.OrderItemID;

                                    await httpService.setToken();
                                      
                                     var ct2 = await _httpClient.PostAsJsonAsync("/DeleteOrderItems",dli, options);
                                     
                                     bool ct = await ct2.Content.ReadFromJsonAsync<bool>(options);
                            }

                            // Renames any selected, edited item. A new row that was also renamed
                            // is first added and then updated with the ID it just received.
                            if (mat.use == true && mat.isEdited == true)
                            {
                                descUpdateOrderItem desc = new descUpdateOrderItem();
                                desc.desc = mat.Description;

                                desc.orderItemID = mat.OrderItemID;

                                    await httpService.setToken();
                                      
                                     var ct2 = await _httpClient.PutAsJsonAsync("/updateOrderItemDesc",desc, options);
                                     
                                     bool ct = await ct2.Content.ReadFromJsonAsync<bool>(options);
                            }

                            //need to update all the indexes
                            await httpService.setToken();

                            // Every item of the category adds an entry, selected or not, carrying
                            // its OrderItemID and its indexPosition from progressIndexes.
                            var desci = new descUpdateOrderItemIndex();
                            desci.OrderItemID = mat.OrderItemID;
                            desci.indexPosition = mat.indexPosition;
                            descl.Add(desci);
                        }
                    }
                    else
                    {
                        // Deletes the whole category by OrderCatID. Errors here are caught inside
                        // this block, so they neither stop the loop nor reach the error path
                        // below.
                        try
                        {
                            await httpService.setToken();
                              
                             var ct2 = await _httpClient.PostAsJsonAsync("/DeleteOrderCatByIdAll",cat.OrderCatID, options);
                             
                             bool ct = await ct2.Content.ReadFromJsonAsync<bool>(options);
                        }
                        catch (Exception e)
                        {
                        }
                    }

                             // Sent once per category. For a category deleted in the else branch,
                             // descl is still empty and an empty list is sent.
                             var ct2u = await _httpClient.PutAsJsonAsync("/updateOrderItemIndexesSimple",descl, options);
                             
                             bool ctu = await ct2u.Content.ReadFromJsonAsync<bool>(options);
                }
            }
            catch (Exception e)
            {
                // A failure at any step ends the save. It hides the spinner, re-enables the
                // buttons and shows an alert, and returns without invoking dialogClosed.
                if (aisetupSpinner != null)
                {
                    await aisetupSpinner.HideAsync();
                }

                disbut = false;
                StateHasChanged();
                AlertDialogs?.openDialog("Error", "Something went wrong, please try again.");
                return;
            }

            // The parent is notified before the one-second wait and the hide, so its handler runs
            // while the spinner is still showing. It does not fire after a failed save.
            dialogClosed(order,buildtype, sizeParams,requiresTakeoffs);

            // Keeps the spinner visible for one more second before the spinner and then the dialog
            // are hidden.
            await Task.Delay(1000);

            if (aisetupSpinner != null)
            {
                await aisetupSpinner.HideAsync();
            }
            // Hides the dialog only after a successful save; the failure path leaves it open.
            await this.DialogObjLoad.HideAsync();
        }




        /// <summary>
        /// Only triggers a re-render.
        /// </summary>
        public async void changeR()
        {
            StateHasChanged();
        }


        /// <summary>
        /// Wired to the AlertDialog's dialogClosed; only re-renders the dialog.
        /// </summary>
        public async void diagClosedAlert(bool args)
        {
            StateHasChanged();
        }

        protected override async Task OnInitializedAsync()
        {
        }
        /// <summary>
        /// Loads one category's items and replaces cats.QuoteItemsGridData with them. It reads
        /// order.OrderID, so order must already be set, as openDialog does before calling it.
        /// </summary>
        public async Task<bool> setQuoteItems(long OrderCatID,Orders_Items_Cats cats)
        {
            // Asks for at most 500 items of the category, with no text filter.
            searchOrderItems args = new searchOrderItems
            {
                ParentID = order.OrderID,
                MaxResults = 500,
                SearchText = "",
                OrderCatID = OrderCatID,
                countCats = null
            };

            var options = new JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = ReferenceHandler.Preserve,
                MaxDepth = 128,
            };
    
               await httpService.setToken();
               
                     var buns2 = await _httpClient.PostAsJsonAsync("/SearchOrderPartsAndChargesMini", args, options);
                     
                     List<QuickEstimateItemSelection> buns = await buns2.Content.ReadFromJsonAsync<List<QuickEstimateItemSelection>>(options);

            // A new ObservableCollection replaces the old one, so earlier in-memory edits to this
            // category are discarded.
            cats.QuoteItemsGridData = new ObservableCollection<QuickEstimateItemSelection>(buns);
      
            return true;
        }

        public bool requiresTakeoffs = false;

        /// <summary>
        /// Filled by openDialog, read by BuildRenderTree and CloseAlert, and cleared in both
        /// dispose paths.
        /// </summary>
        public List<Orders_Items_Cats> _ordercats { get; set; } = new List<Orders_Items_Cats>();

        public string titleHeader = "Alert";

        public string contentText = "";
        
        /// <summary>
        /// Set by openDialog and used as the parent id in searches, as the target of added items,
        /// and in delete requests.
        /// </summary>
        private Orders order { get; set; } = new Orders();

        [Inject] private HttpService httpService { get; set; } = default!;
        [Inject] private HttpClient _httpClient { get; set; } = default!;
        
        /// <summary>
        /// Runs its work once, after the first render, when the component references captured by
        /// BuildRenderTree exist.
        /// </summary>
        protected override async Task OnAfterRenderAsync(bool firstRender)
        {

            if (firstRender)
            {
                var options = new JsonSerializerOptions
                {
                    PropertyNameCaseInsensitive = false,
                    ReferenceHandler = ReferenceHandler.Preserve,
                    MaxDepth = 128,
                };
                
                 await httpService.setToken();
                
                      var results =
                         await _httpClient.GetFromJsonAsync<mibetix.shared.ModelsAuthCore.compDetailsData>("/GetAllCompanyDetails", options);
                 
                    // Both guide lists are emptied before the company's guides are loaded again.
                    gm.guidesLocal.Clear();
                   gm.guides.Clear();
                   
                     // Loads the guide popups for the company catalog under the key
                     // "GuideLogMaterials".
                     gm.guidesLocal = await gm.getAllGuidePopups(results.CompanyCatalog.ToString(), "GuideLogMaterials");
                
                
                // Created once per component instance; both dispose paths release it.
                ObjectReference = DotNetObjectReference.Create(this);
                CanRender = true;
            }
        }

        /// <summary>
        /// Builds the markup in code. Sequence numbers are literal constants, and the numbers
        /// inside the loops repeat on every pass, as Blazor's diffing expects fixed numbers in
        /// source rather than computed ones.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<SfDialog>(0);
            builder.AddAttribute(1, "ZIndex", 100000d);
            // Starts hidden; openDialog shows it and closeDialog or CloseAlert hide it through
            // DialogObjLoad.
            builder.AddAttribute(2, "Visible", false);
            builder.AddAttribute(3, "Height", "98%");
            // Takes almost the full viewport width on Android and iOS, and 800px elsewhere.
            builder.AddAttribute(4, "Width", OperatingSystem.IsAndroid() || OperatingSystem.IsIOS() ? "99vw" : "800px");
            builder.AddAttribute(5, "ShowCloseIcon", false);
            builder.AddAttribute(6, "IsModal", true);
            builder.AddAttribute(7, "ChildContent", (RenderFragment)(dialog =>
            {
                dialog.OpenComponent<DialogTemplates>(8);
                dialog.AddAttribute(9, "Header", (RenderFragment)(header =>
                {
                    header.AddContent(10, "  ");
                }));
                dialog.AddAttribute(11, "Content", (RenderFragment)(content =>
                {
                    // The overlay spinner with a CubeLoader template, stacked one above the
                    // dialog's z-index.
                    content.OpenComponent<SfSpinner>(12);
                    content.AddAttribute(13, "ZIndex", "100001");
                    content.AddAttribute(14, "Label", "");
                    content.AddAttribute(15, "CssClass", "e-spin-overlay overlaybg");
                    content.AddAttribute(16, "ChildContent", (RenderFragment)(spinner =>
                    {
                        spinner.OpenComponent<SpinnerTemplates>(17);
                        spinner.AddAttribute(18, "Template", (RenderFragment)(template =>
                        {
                            template.OpenComponent<CubeLoader>(19);
                            template.CloseComponent();
                        }));
                        spinner.CloseComponent();
                    }));
                    // Stores the spinner in aisetupSpinner so CloseAlert can show and hide it.
                    content.AddComponentReferenceCapture(20, value => aisetupSpinner = (SfSpinner)value);
                    content.CloseComponent();

                    // The alert that CloseAlert opens after a failed save.
                    content.OpenComponent<AlertDialog>(21);
                    content.AddAttribute(22, "dialogClosed", new Action<bool>(diagClosedAlert));
                    content.AddComponentReferenceCapture(23, value => AlertDialogs = (AlertDialog)value);
                    content.CloseComponent();

                    content.AddMarkupContent(24, "<div class=\"row ml-2 mt-3 pr-2 mb-3\" style=\"width:100%; font-size: x-large;color:white   ; font-weight: 400;\">\r\n                    Suggested Materials\r\n                </div>");
                    content.AddMarkupContent(25, "<div class=\"row ml-2 mt-2 pr-2 mb-3\" style=\"width:100%; font-size: medium;    font-weight: 300;\">\r\n                These are materials and tasks the AI suggests for your project.\r\n            </div>");
                    content.AddMarkupContent(26, "<div class=\"row ml-2 mt-2 pr-2 mb-3\" style=\"width:100%; font-size: medium;font-weight: 300;\">\r\n                These items will be added to your estimate. This is a great screen to pick which items and tasks you might require.\r\n            </div>");

                    // The first guide popup, anchored to the #matlist container that holds the
                    // material rows.
                    content.OpenComponent<GuideNotificationMaterials>(27);
                    content.AddAttribute(28, "targetID", "#matlist");
                    content.AddAttribute(29, "id", "1");
                    content.AddAttribute(30, "zind", (zindex + 1).ToString());
                    content.AddAttribute(31, "ChildContent", (RenderFragment)(guide => { }));
                    content.AddComponentReferenceCapture(32, value => guideNot1 = (GuideNotificationMaterials)value);
                    content.CloseComponent();

                    content.OpenElement(33, "div");
                    content.AddAttribute(34, "id", "matlist");

                    // With no categories loaded, a single message is shown instead of the list.
                    if (_ordercats != null && _ordercats.Count > 0)
                    {
                        foreach (var tradeS in _ordercats)
                        {
                            content.OpenElement(35, "div");
                            content.AddAttribute(36, "class", "row ml-2 mt-2 pr-2 mb-3");
                            content.AddAttribute(37, "style", "width:100%;font-size: large;");
                            content.OpenElement(38, "div");
                            content.AddAttribute(39, "class", "mt-1");
                            content.AddAttribute(40, "style", "color:white;font-weight: 300;");
                            content.AddContent(41, tradeS.Name);
                            content.CloseElement();
                            content.CloseElement();

                            content.OpenElement(42, "div");
                            content.AddAttribute(43, "class", "row ml-2 mt-2 pr-2 mb-3");
                            content.AddAttribute(44, "style", "width:100%;font-size: large;");
                            content.OpenElement(45, "div");
                            content.AddAttribute(46, "class", "col");
                            content.AddAttribute(47, "style", "text-align: right;");

                            content.OpenComponent<SfButton>(48);
                            content.AddAttribute(49, "Content", "New");
                            content.AddAttribute(50, "id", "newbut");
                            content.AddAttribute(51, "CssClass", "e-success mt-1");
                            // Each lambda captures its own tradeS, so the New, Select All and
                            // Clear buttons act on their own category.
                            content.AddAttribute(52, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, () => addNew(tradeS)));
                            content.CloseComponent();

                            content.OpenComponent<SfButton>(53);
                            content.AddAttribute(54, "Content", "Select All");
                            content.AddAttribute(55, "CssClass", "e-success e-outline ml-1 mt-1");
                            content.AddAttribute(56, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, () => selectAll(tradeS)));
                            content.CloseComponent();

                            content.OpenComponent<SfButton>(57);
                            content.AddAttribute(58, "Content", "Clear");
                            content.AddAttribute(59, "CssClass", "e-success e-outline ml-1 mt-1");
                            content.AddAttribute(60, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, () => deselectAll(tradeS)));
                            content.CloseComponent();

                            content.CloseElement();
                            content.CloseElement();

                            // One row per item, drawn in collection order, so a row added by New
                            // appears at the top.
                            foreach (var material in tradeS.QuoteItemsGridData)
                            {
                                content.OpenElement(61, "div");
                                // Clicking anywhere on the row toggles its selection through selM.
                                content.AddAttribute(62, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => selM(material)));
                                // Rows not yet saved (istempN) get a different background class
                                // from saved ones.
                                content.AddAttribute(63, "class", "row ml-2 mt-1 pr-2 mb-1 " + (material.istempN ? "rowCSSsXN" : "rowCSSsX"));
                                content.AddAttribute(64, "style", "width:100%");

                                content.OpenElement(65, "div");
                                content.AddAttribute(66, "class", "mt-1 pl-0 col");
                                content.AddAttribute(67, "style", "color:white");
                                content.AddAttribute(68, "id", "inplaceed");

                                content.OpenComponent<Syncfusion.Blazor.InPlaceEditor.SfInPlaceEditor<string>>(69);
                                // An item without a QuoteItemID, such as a new row, gets an empty
                                // ID here.
                                content.AddAttribute(70, "ID", material.QuoteItemID.ToString());
                                content.AddAttribute(71, "CssClass", "ml-1");
                                // Stops the click from reaching the row, so starting an edit does
                                // not toggle the selection.
                                content.AddEventStopPropagationAttribute(72, "onclick", true);
                                content.AddAttribute(73, "Mode", Syncfusion.Blazor.InPlaceEditor.RenderMode.Inline);
                                content.AddAttribute(74, "EditableOn", Syncfusion.Blazor.InPlaceEditor.EditableType.Click);
                                content.AddAttribute(75, "Type", Syncfusion.Blazor.InPlaceEditor.InputType.Text);
                                content.AddAttribute(76, "ShowButtons", true);
                                content.AddAttribute(77, "SubmitOnEnter", true);
                                content.AddAttribute(78, "Value", material.Description);
                                // Writes typed text straight into Description. The isEdited flag
                                // that CloseAlert needs is set separately, by EndEdit.
                                content.AddAttribute(79, "ValueChanged", EventCallback.Factory.Create<string>(this, (string value) => material.Description = value));
                                content.AddAttribute(80, "ValueExpression", (System.Linq.Expressions.Expression<Func<string>>)(() => material.Description));
                                content.AddAttribute(81, "ChildContent", (RenderFragment)(editor =>
                                {
                                    editor.OpenComponent<Syncfusion.Blazor.InPlaceEditor.EditorComponent>(82);
                                    editor.AddAttribute(83, "ChildContent", (RenderFragment)(editorContent =>
                                    {
                                        editorContent.OpenComponent<Syncfusion.Blazor.Inputs.SfTextBox>(84);
                                        editorContent.AddAttribute(85, "CssClass", "ml-2");
                                        editorContent.AddEventStopPropagationAttribute(86, "onclick", true);
                                        editorContent.AddAttribute(87, "Placeholder", "Edit Name");
                                        editorContent.AddAttribute(88, "Value", material.Description);
                                        editorContent.AddAttribute(89, "ValueChanged", EventCallback.Factory.Create<string>(this, (string value) => material.Description = value));
                                        editorContent.AddAttribute(90, "ValueExpression", (System.Linq.Expressions.Expression<Func<string>>)(() => material.Description));
                                        editorContent.CloseComponent();
                                    }));
                                    editor.CloseComponent();

                                    editor.OpenComponent<Syncfusion.Blazor.InPlaceEditor.InPlaceEditorEvents<string>>(91);
                                    // EndEdit passes the item to editEnded, which marks it for a
                                    // rename on Continue.
                                    editor.AddAttribute(92, "EndEdit", EventCallback.Factory.Create<Syncfusion.Blazor.InPlaceEditor.EndEditEventArgs>(this, (Syncfusion.Blazor.InPlaceEditor.EndEditEventArgs args) => editEnded(args, material)));
                                    editor.CloseComponent();

                                    editor.OpenComponent<Syncfusion.Blazor.InPlaceEditor.InPlaceEditorPopupSettings>(93);
                                    editor.AddAttribute(94, "Title", "Edit Name");
                                    editor.CloseComponent();

                                    editor.OpenComponent<Syncfusion.Blazor.InPlaceEditor.InPlaceEditorSaveButton>(95);
                                    editor.AddAttribute(96, "CssClass", "e-success");
                                    editor.CloseComponent();

                                    editor.OpenComponent<Syncfusion.Blazor.InPlaceEditor.InPlaceEditorCancelButton>(97);
                                    editor.AddAttribute(98, "CssClass", "e-warning");
                                    editor.CloseComponent();
                                }));
                                content.CloseComponent();

                                content.CloseElement();

                                content.OpenElement(99, "div");
                                content.AddAttribute(100, "class", true);
                                content.AddAttribute(101, "style", "text-align: right;padding-right:2px;");

                                // The check icon reflects use and is redrawn on every toggle
                                // through StateHasChanged.
                                if (material.use)
                                {
                                    content.AddMarkupContent(102, "<i class=\"fa-regular fa-square-check mb-1 mt-1\" id=\"checkbs\" style=\"color: white;font-size: x-large;\"></i>");
                                }
                                else
                                {
                                    content.AddMarkupContent(103, "<i class=\"fa-regular fa-square mb-1 mt-1\" id=\"checkbs\" style=\"color: white;font-size: x-large;\"></i>");
                                }

                                content.CloseElement();

                                content.CloseElement();
                            }

                            content.AddMarkupContent(104, "<hr>");
                        }
                    }
                    else
                    {
                        // Shown when openDialog found no categories.
                        content.AddMarkupContent(105, "<div class=\"row ml-2 mt-4 pr-2 mb-3\" style=\"width:100%; font-size: medium;    font-weight: 400;\">\r\n                        The AI was unable to discvoer materials at this time, please try again.\r\n                    </div>");
                    }

                    content.CloseElement();

                    // The second guide popup, anchored to the Continue button; when it opens,
                    // scrollOpen receives its argument.
                    content.OpenComponent<GuideNotificationMaterials>(106);
                    content.AddAttribute(107, "guideOpened", new Action<string>(scrollOpen));
                    content.AddAttribute(108, "targetID", "#contbut");
                    content.AddAttribute(109, "id", "2");
                    content.AddAttribute(110, "zind", (zindex + 1).ToString());
                    content.AddAttribute(111, "ChildContent", (RenderFragment)(guide => { }));
                    content.AddComponentReferenceCapture(112, value => guideNot2 = (GuideNotificationMaterials)value);
                    content.CloseComponent();
                }));
                dialog.CloseComponent();

                dialog.OpenComponent<DialogButtons>(113);
                dialog.AddAttribute(114, "ChildContent", (RenderFragment)(buttons =>
                {
                    buttons.OpenComponent<DialogButton>(115);
                    buttons.AddAttribute(116, "Content", "Cancel");
                    // Both footer buttons follow disbut, so they stay disabled while CloseAlert is
                    // saving.
                    buttons.AddAttribute(117, "Disabled", disbut);
                    buttons.AddAttribute(118, "CssClass", "e-warning e-outline ml-2 mt-2");
                    buttons.AddAttribute(119, "IsPrimary", false);
                    buttons.AddAttribute(120, "IsFlat", false);
                    // Cancel hides the dialog without saving.
                    buttons.AddAttribute(121, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, () => closeDialog()));
                    buttons.CloseComponent();

                    buttons.OpenComponent<DialogButton>(122);
                    buttons.AddAttribute(123, "Content", "Continue");
                    buttons.AddAttribute(124, "id", "contbut");
                    buttons.AddAttribute(125, "Disabled", disbut);
                    buttons.AddAttribute(126, "CssClass", "e-success ml-3 mt-2");
                    buttons.AddAttribute(127, "IsPrimary", true);
                    buttons.AddAttribute(128, "IsFlat", false);
                    // Continue runs CloseAlert, which saves every category and then notifies the
                    // parent.
                    buttons.AddAttribute(129, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, CloseAlert));
                    buttons.CloseComponent();
                }));
                dialog.CloseComponent();

                // Places the dialog horizontally centered at the top of the viewport.
                dialog.OpenComponent<DialogPositionData>(130);
                dialog.AddAttribute(131, "X", "center");
                dialog.AddAttribute(132, "Y", "top");
                dialog.CloseComponent();
            }));
            builder.AddComponentReferenceCapture(133, value => DialogObjLoad = (SfDialog)value);
            builder.CloseComponent();

            // Page-wide styles emitted after the dialog, including the row backgrounds, the
            // spinner overlay tint and the in-place editor button offset.
            builder.AddMarkupContent(134, @"<style>
    html,
    body,
    #container {
        height: 100%;
        overflow: hidden;
        width: 100%;
    }


    tempInvis {
        visibility: hidden;
    }

    .DialogClass {
        max-width: 450px;
    }

    #defaultDialog table,
    #defaultDialog th,
    #defaultDialog td {
        border: 1px solid #D8D8D8;
        border-collapse: collapse;
    }

    .overlaybg {
        background-color: #42424255 !important;
        height: 110%;
    }

    #container {
        height: 365px;
    }

    
    #defaultDialog .e-dialog .e-footer-content {
        padding: 0px 10px 10px;
    }

    #target {
        min-height: 450px;
        height: 100%;
    }

  

    .e-inplaceeditor .e-editable-action-buttons{
        top: -32px !important;
    }

    .rowCSSsX {
        background-color: #484848;
    }

    .rowCSSsXN {
        background-color: #4b4b4b;
    }

    .e-dialog .e-dlgcontent {
        padding: 10px 16px 10px;
    }

    .e-radio + label .e-label {
        line-height: 18px;
    }

    td {
        padding: 4px;
    }
</style>");
        }


    /// <summary>
    /// Clears the lists, disposes the two guide notifications and the JS helper if they exist, and
    /// releases the .NET object reference.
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
        if (guideNot1 != null)
        {
            await guideNot1.DisposeAsync();
        }

        if (guideNot2 != null)
        {
            await guideNot2.DisposeAsync();
        }

        // Only the async path disposes the JS helper; Dispose leaves it alone.
        if (JSscreen != null)
        {
            await JSscreen.DisposeAsync();
        }

        _ordercats.Clear();
        
        // Set only on the first render, so it is still null if the component never rendered.
        if (ObjectReference != null)
        {
                ObjectReference?.Dispose(); 
        }
    }


    /// <summary>
    /// Does the same clean-up as DisposeAsync, but uses the guides' synchronous Dispose and does
    /// not touch JSscreen.
    /// </summary>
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
        _ordercats.Clear();

        if (guideNot1 != null)
        {
            guideNot1.Dispose();
        }

        if (guideNot2 != null) 
        {
            guideNot2.Dispose();
        }
        
        if (ObjectReference != null) 
        {
            ObjectReference?.Dispose(); 
        } 
    }
}
}
