/*
 * Runs the first-render setup of an inventory list page. OnAfterRenderAsync reads the window size
 * and then makes a chain of server requests, refreshing the token before each one: edition and AI
 * flags, hierarchy, company details, permissions, layouts, column visibility, rename fields,
 * profile and regional vocabulary. It restores saved filters, row count, dates and search text
 * from local storage, builds the action, batch and export menus, and loads the grid through
 * quickViewUpdateAsync unless the trial check stops it. The rename helpers post field names once
 * and cache the server's lists, which the per-field lookups then read synchronously. The order
 * matters: aistatus must be set before the menus are built, company before the vocabulary request
 * and the trial check, and renameFields before either rename request.
 */
using Blazored.LocalStorage;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;
using Syncfusion.Blazor.Calendars;
using Syncfusion.Blazor.DropDowns;
using Syncfusion.Blazor.Grids;
using Syncfusion.Blazor.Inputs;
using Syncfusion.Blazor.Lists;
using Syncfusion.Blazor.Notifications;
using Syncfusion.Blazor.SplitButtons;
using System;
using System.Linq;
using System.Text.Json;
using System.Text.Json.Serialization;
using System.Threading;
using System.Threading.Tasks;
using Syncfusion.Blazor.Data;
using Syncfusion.Blazor.Spinner;
using System.Collections.Generic;
using Syncfusion.Blazor.Buttons;
using System.Reflection;
using System.Net.Http;
using System.Net.Http.Json;
using Syncfusion.Blazor.Popups;
using Syncfusion.Blazor.Navigations;
using mibetix.shared.ModelsCore;
using mibetix.shared.ModelsAuthCore;
using mibetix.shared.ModelsEx;
using mibetix.UIComponents.Components.GenericControls.Dialogs;
using System.Collections.ObjectModel;
using Task = System.Threading.Tasks.Task;

namespace mibetix.MelbeVik.Pages.Inventory.InventoryPages
{
	public partial class InventoryList : ComponentBase, IDisposable, IAsyncDisposable
	{
		/// <summary>
		/// All setup is guarded by firstRender, so later renders do nothing in this override.
		/// </summary>
		protected override async Task OnAfterRenderAsync(bool firstRender)
		{
			if (firstRender)
			{
				// Creates the .NET reference JavaScript needs to call the JSInvokable methods
				// below; it is kept in a field and is not passed to JavaScript in this method.
				ObjectReference = DotNetObjectReference.Create(this);
				JSscreen = new ScreenSizeJSInterop(JS);
				// windowWidth decides further down whether the saved row count and the desktop
				// filters apply; widths of 767 or less get the mobile path.
				var ret = await JSscreen.getWindowSize();
				windowHeight = ret.Height;
				windowWidth = ret.Width;
				await localStorage.SetItemAsStringAsync("LastUserModule", "/Objects/InventoryPages/InventoryList");

				await httpService.setToken();

				// A newly constructed CancellationToken is equivalent to CancellationToken.None
				// and can never be cancelled; every request in this method works the same way.
				CancellationToken ctres = new CancellationToken();

				// ReferenceHandler.Preserve reads $id/$ref metadata and property names are matched
				// case-sensitively; each request below uses an identical set of options.
				JsonSerializerOptions osres = new()
				{
					PropertyNameCaseInsensitive = false,
					ReferenceHandler = ReferenceHandler.Preserve,
					MaxDepth = 128
				};

				// _isEnterprise gates both the hierarchy request just below and the later
				// setHierarchy call and hierarchy filter.
				_isEnterprise = await _httpClient.GetFromJsonAsync<bool>("/GetIsEnterprise", osres, ctres);

				await httpService.setToken();

				CancellationToken cterh = new CancellationToken();

				JsonSerializerOptions osrh = new()
				{
					PropertyNameCaseInsensitive = false,
					ReferenceHandler = ReferenceHandler.Preserve,
					MaxDepth = 128
				};

				// aistatus must be known before loadBatchList and loadExportList run, since both
				// add their "by Location" entry only when it is true.
				aistatus = await _httpClient.GetFromJsonAsync<bool>("/GetAIStatus", osrh, cterh);

				if (_isEnterprise == true)
				{

					await httpService.setToken();

					CancellationToken ctrh = new CancellationToken();

					JsonSerializerOptions osrh3 = new()
					{
						PropertyNameCaseInsensitive = false,
						ReferenceHandler = ReferenceHandler.Preserve,
						MaxDepth = 128
					};

					_isHierarchy = await _httpClient.GetFromJsonAsync<bool>("/GetIsHierarchy", osrh3, ctrh);

				}

				// The cached permissions may be absent on a first visit; the branch below handles
				// that as a stale cache.
				var perms = await localStorage.GetItemAsync<PermissionsMini>("perms");

				await httpService.setToken();

				CancellationToken ct = new CancellationToken();

				JsonSerializerOptions os1 = new()
				{
					PropertyNameCaseInsensitive = false,
					ReferenceHandler = ReferenceHandler.Preserve,
					MaxDepth = 128
				};

				company = await _httpClient.GetFromJsonAsync<compDetailsData>("/GetAllCompanyDetails", os1, ct);

				await httpService.setToken();

				CancellationToken ct2 = new CancellationToken();

				JsonSerializerOptions os2 = new()
				{
					PropertyNameCaseInsensitive = false,
					ReferenceHandler = ReferenceHandler.Preserve,
					MaxDepth = 128
				};

				DateTime? lastupdated = await _httpClient.GetFromJsonAsync<DateTime?>("/GetLastUpdate", os2, ct2);

				// Permissions are fetched afresh and cached when nothing is stored or the server's
				// last-update time differs from the cached one; otherwise the cached copy is
				// posted back to the server. If both timestamps are null and a cache exists, the
				// post branch runs.
				if (perms == null || lastupdated != perms.LastUpdated)
				{
					await httpService.setToken();

					CancellationToken ctperm = new CancellationToken();

					JsonSerializerOptions osperm = new()
					{
						PropertyNameCaseInsensitive = false,
						ReferenceHandler = ReferenceHandler.Preserve,
						MaxDepth = 128
					};

					var permsV = await _httpClient.GetFromJsonAsync<PermissionsMini>("/getInitialPermissions", osperm, ctperm);
					await localStorage.SetItemAsync("perms", permsV);

				}
				else
				{
					await httpService.setToken();

					CancellationToken ctperm = new CancellationToken();

					JsonSerializerOptions osperm = new()
					{
						PropertyNameCaseInsensitive = false,
						ReferenceHandler = ReferenceHandler.Preserve,
						MaxDepth = 128
					};

					bool isok = await (await _httpClient.PostAsJsonAsync("/setInitialPermissions", perms, osperm, ctperm)).Content.ReadFromJsonAsync<bool>(osperm);
				}

				await httpService.setToken();

				CancellationToken ct3 = new CancellationToken();

				JsonSerializerOptions os3 = new()
				{
					PropertyNameCaseInsensitive = false,
					ReferenceHandler = ReferenceHandler.Preserve,
					MaxDepth = 128
				};

				currentCompanyLayoutInfo = await _httpClient.GetFromJsonAsync<List<Companies_LayoutInfo>>("/GetLayouts?panelID=8", os3, ct3);

				// This block runs only while CanRender is false; this method sets CanRender to
				// true only after the grid load at the end of the non-expired branch.
				if (CanRender == false)
				{
					// Profile column visibility is fetched only off Android and iOS, matching the
					// later getColumnVisInit call, which is skipped on the same platforms.
					if (!OperatingSystem.IsAndroid() && !OperatingSystem.IsIOS())
					{
						await httpService.setToken();

						CancellationToken ct5 = new CancellationToken();

						JsonSerializerOptions os5 = new()
						{
							PropertyNameCaseInsensitive = false,
							ReferenceHandler = ReferenceHandler.Preserve,
							MaxDepth = 128
						};

						columnsVisSettings = await _httpClient.GetFromJsonAsync<ColumnsVisibility_StockList>("/GetProfileColumnsVisibilityStock", os5, ct5);
					}

					await httpService.setToken();

					CancellationToken ct4 = new CancellationToken();

					JsonSerializerOptions os4 = new()
					{
						PropertyNameCaseInsensitive = false,
						ReferenceHandler = ReferenceHandler.Preserve,
						MaxDepth = 128
					};

					renameFields = await _httpClient.GetFromJsonAsync<List<RenameField>>("/GetRenameFieldsForModule?ID=" + modName, os4, ct4);

					// Every public property name of Stock is collected by reflection; the same
					// list is sent to both rename requests.
					PropertyInfo[] properties = typeof(Stock).GetProperties();

					List<String> propertiesToPass = new List<String>();

					foreach (var prop in properties)
					{
						propertiesToPass.Add(prop.Name);
					}

					// Fills allRenameFieldsVis, which GetRenamedFieldVis reads; the returned bool
					// is discarded.
					_ = await GetRenamedFieldsVis(false, typeof(Stock), renameFields, propertiesToPass);


					if (!OperatingSystem.IsAndroid() && !OperatingSystem.IsIOS())
					{
						await getColumnVisInit();
					}

					await httpService.setToken();

					CancellationToken profileToken = new CancellationToken();

					JsonSerializerOptions profileOptions = new()
					{
						PropertyNameCaseInsensitive = false,
						ReferenceHandler = ReferenceHandler.Preserve,
						MaxDepth = 128
					};

					profileData = await _httpClient.GetFromJsonAsync<ProfileData>("/getProfileData", profileOptions, profileToken);

					// The vocabulary is requested only when the company has a country; the country
					// ID itself is the posted body.
					if (company.countryID != null)
					{
						await httpService.setToken();

						CancellationToken vocabToken = new CancellationToken();

						JsonSerializerOptions vocabOptions = new()
						{
							PropertyNameCaseInsensitive = false,
							ReferenceHandler = ReferenceHandler.Preserve,
							MaxDepth = 128
						};

						regionalVocab = await (await _httpClient.PostAsJsonAsync("/GetRegionalVocabsByID", company.countryID.Value, vocabOptions, vocabToken)).Content.ReadFromJsonAsync<List<RegionalVocab>>(vocabOptions);

					}		
					
					await setStockManufacturers();
					// A saved manufacturer restores ManufacturerVal and sets arefiltersOn,
					// although that flag is reset further down.
					int? manuFilter = await localStorage.GetItemAsync<int?>("rowStockManufacturersFiltersInv");
					if (!manuFilter.HasValue)
					{
						manuFilter = null;
					}
					if (manuFilter != null)
					{
						ManufacturerVal = manuFilter;
						arefiltersOn = true;
					}

                    // A saved price list restores PriceListVal but, unlike the other filters,
                    // never sets arefiltersOn.
                    await setPriceList();
					int? pricelistFilter = await localStorage.GetItemAsync<int?>("rowStockPriceListFiltersInv");
					if (!pricelistFilter.HasValue)
					{
						pricelistFilter = null;
					}
					if (pricelistFilter != null)
					{
						PriceListVal = pricelistFilter;
					}

                    // The menus are built only here, after aistatus and the permissions are
                    // available; each loader appends to its list.
                    await loadActionList();
					await loadBatchList();
                    await loadExportList();

					// An empty value plus the full Stock property list fills allRenameFields,
					// which GetRenamedField depends on.
					await GetRenamedFields("", typeof(Stock), regionalVocab, renameFields, propertiesToPass);
				}

				if (_isEnterprise == true)
				{
					await setHierarchy();
					// The hierarchy filter is restored for enterprise accounts only, after
					// setHierarchy has loaded the options.
					int? HierarchyFilter = await localStorage.GetItemAsync<int?>("rowUserHierarchyFiltersInv");
					if (HierarchyFilter != null)
					{
						HierarchyVal = Convert.ToInt32(HierarchyFilter);
						arefiltersOn = true;
					}
				}

				// QuickViewVal defaults to "0" and is converted with Convert.ToInt32 before the
				// grid load.
				var QuickView = await localStorage.GetItemAsync<string>("QuickViewInv");
				if (QuickView != null)
				{
					QuickViewVal = QuickView;
				}
				else
				{
					QuickViewVal = "0";
				}

				var rowFilter = await localStorage.GetItemAsync<string>("rowFilterInv");
				// On a desktop wider than 767 pixels the saved row count is used, or "10" is
				// stored and used when none is saved; every other case gets 8. For example, width
				// 1024 with nothing saved gives maxResults 10, and width 700 gives 8.
				if (!OperatingSystem.IsAndroid() && !OperatingSystem.IsIOS() && windowWidth > 767)
				{
					if (rowFilter != null)
					{
						rowVal = rowFilter;
						maxResults = Convert.ToInt32(rowVal);
					}
					else
					{
						rowVal = "10";
						await localStorage.SetItemAsync("rowFilterInv", rowVal);
						maxResults = Convert.ToInt32(rowVal);
					}
				}
				else
				 {
					maxResults = 8;
				}


				// Resetting here discards the flag set by the manufacturer and hierarchy filters
				// above, so only the desktop filters below can set it true again.
				arefiltersOn = false;



				// Filters stored as the literal text "null" are treated as unset, so only a real
				// saved value turns arefiltersOn on.
				if (!OperatingSystem.IsAndroid() && !OperatingSystem.IsIOS() && windowWidth > 767)
				{
					await setStockTypes();
					int? InventoryTypesFilter = await localStorage.GetItemAsync<int?>("rowStockTypeFiltersInv");
					if (InventoryTypesFilter != null)
					{
						InventoryTypeVal = InventoryTypesFilter;
						arefiltersOn = true;
					}

					await setStockCategories();
					string? InventoryCategoryFilter = await localStorage.GetItemAsync<string?>("rowStockCategoryFiltersInv");
					if (InventoryCategoryFilter == "null")
					{
						InventoryCategoryFilter = null;
					}
					if (InventoryCategoryFilter != null)
					{
						InventoryCategoryVal = InventoryCategoryFilter;
						arefiltersOn = true;
					}

					await setStockListCategories();
					string? InventoryListCategoryFilter = await localStorage.GetItemAsync<string?>("rowStockListCategoryFiltersInv");
					if (InventoryListCategoryFilter == "null")
					{
						InventoryListCategoryFilter = null;
					}
					if (InventoryListCategoryFilter != null)
					{
						InventoryListCategoryVal = InventoryListCategoryFilter;
						arefiltersOn = true;
					}

					await setStockListSubCategories();
					string? InventoryListSubCategoryFilter = await localStorage.GetItemAsync<string?>("rowStockListSubCategoryFiltersInv");
					if (InventoryListSubCategoryFilter == "null")
					{
						InventoryListSubCategoryFilter = null;
					}
					if (InventoryListSubCategoryFilter != null)
					{
						InventoryListSubCategoryVal = InventoryListSubCategoryFilter;
						arefiltersOn = true;
					}

						await setStockPriceLists();
					string? InventoryPriceListsFilter = await localStorage.GetItemAsync<string?>("rowStockListPriceListsFiltersInv");
					if (InventoryPriceListsFilter == "null")
					{
						InventoryPriceListsFilter = null;
					}
					if (InventoryPriceListsFilter != null)
					{
						InventoryPriceListsVal = InventoryPriceListsFilter;
						arefiltersOn = true;
					}

						// After the reset above, the saved manufacturer filter is applied again
						// here, this time setting arefiltersOn on desktop.
						await setStockManufacturers();
					int? ManufacturersFilter = await localStorage.GetItemAsync<int?>("rowStockManufacturersFiltersInv");
					if (ManufacturersFilter != null)
					{
						ManufacturerVal = ManufacturersFilter;
						arefiltersOn = true;
					}

					await setStockWarehouses();
					string? WarehouseFilter = await localStorage.GetItemAsync<string?>("rowStockWarehousesFiltersInv");
					if (WarehouseFilter == "null")
					{
						WarehouseFilter = null;
					}
					if (WarehouseFilter != null)
					{
						WarehouseVal = WarehouseFilter;
						arefiltersOn = true;
					}

					
				}

				// A saved start date earlier than 1754-01-01 or later than 9998-12-30, or no saved
				// date, becomes four years before now; for example, a stored 0001-01-01 is
				// replaced.
				var ssaved = await localStorage.GetItemAsync<DateTime?>("searchInvListStartValue");
				if (ssaved != null)
				{
					StartValue = ssaved;

					if (StartValue < new DateTime(1754, 1, 1))
					{
						StartValue = DateTime.Now.AddYears(-4);
					}

					if (StartValue > new DateTime(9998, 12, 30))
					{
						StartValue = DateTime.Now.AddYears(-4);
					}
				}
				else
				{
					StartValue = DateTime.Now.AddYears(-4);
				}
				// The end date follows the same bounds, defaulting to four years after now.
				var esaved = await localStorage.GetItemAsync<DateTime?>("searchInvListEndValue");
				if (esaved != null)
				{
					EndValue = esaved;

					if (EndValue < new DateTime(1754, 1, 1))
					{
						EndValue = DateTime.Now.AddYears(4);
					}

					if (EndValue > new DateTime(9998, 12, 30))
					{
						EndValue = DateTime.Now.AddYears(4);
					}
				}
				else
				{
					EndValue = DateTime.Now.AddYears(4);
				}


				// Both null and the stored text "null" become an empty string, which is also
				// copied to searchName.
				var GetssearchTextSaved = await localStorage.GetItemAsync<string>("searchTextInv");

				searchText = GetssearchTextSaved;
				if (searchText == "null")
				{
					searchText = null;
				}

				if (searchText == null)
				{
					searchText = "";
				}

				searchName = searchText;

				// TimeSpan.Days truncates toward zero, so a trial that ends 23 hours from now
				// gives 0 days and counts as expired.
				var TrialExpired = (company.TrialEndDate - DateTime.Now).Days < 1;

				// An expired trial with SubscriptionStatus 0 and isSub not true clears the grid
				// and hides the spinner. If isSub is true, nothing loads. In both cases CanRender
				// stays false.
				if (TrialExpired == true && company.SubscriptionStatus == 0)
				{
					if (company.isSub != true)
					{
						GridData = new ObservableCollection<Stock>();
						if (SpinnerObj != null)
						{
							await SpinnerObj.HideAsync();
						}
					}
				}
				else
				{

					// Loads the grid for the restored quick view with an empty master filter and
					// no forced refresh, then marks setup as done.
					int qvval = Convert.ToInt32(QuickViewVal);
					string masterFilter = "";
					bool? forcerefresh = null;
					await quickViewUpdateAsync(qvval, masterFilter, forcerefresh);

					CanRender = true;

				}

				// Explicit re-render, because the state changed after the first render had already
				// completed.
				StateHasChanged();

			}
		}

		/// <summary>
		/// Called from JavaScript. Without EditStock only an alert opens. Otherwise CanRenderClone
		/// renders the dialog, and off mobile a 2-second delay runs before openDialog. As async
		/// void, the JavaScript caller cannot await completion.
		/// </summary>
		[JSInvokable]
		public async void callClone(bool args, long? orderID)
		{
			if (permissionsMethods.Permission.EditStock)
			{
				CanRenderClone = true;
				await InvokeAsync(StateHasChanged);
				if (!OperatingSystem.IsAndroid() && !OperatingSystem.IsIOS())
				{
					await Task.Delay(2000);
				}
				CloneDialog.openDialog(orderID);
			}
			else
			{
				AlertDialogs.openDialog("No Permission", "You do not have permission to edit an item.");
			}

		}

		/// <summary>
		/// Works like callClone, but checks DeleteStock and waits 1 second off mobile before
		/// opening the delete dialog.
		/// </summary>
		[JSInvokable]
		public async void callDelete(bool args, long? orderID)
		{
			if (permissionsMethods.Permission.DeleteStock)
			{

				CanRenderDelete = true;
				await InvokeAsync(StateHasChanged);
				if (!OperatingSystem.IsAndroid() && !OperatingSystem.IsIOS())
				{
					await Task.Delay(1000);
				}
				DeleteDialog.openDialog(orderID);



			}
			else
			{
				AlertDialogs.openDialog("No Permission", "You do not have permission to delete an item.");
			}

		}


		protected override async void OnAfterRender(bool firstRender)
		{
			base.OnAfterRender(firstRender);
		}


		

		/// <summary>
		/// Looks up allRenameFieldsVis, which GetRenamedFieldsVis must have filled, by matching
		/// typeName to fieldName. A match marked isUpdated returns the server's value; otherwise
		/// the caller's value is returned as given.
		/// </summary>
		public bool GetRenamedFieldVis(bool value, Type _type, List<RenameField>? renameFields, string fieldName)
		{
			var matchedValue = allRenameFieldsVis.FirstOrDefault(x => x.typeName == fieldName);

			if (matchedValue != null && matchedValue.isUpdated)
			{
			    return matchedValue.value;
			}
			else if (value)
			{
				return true;
			}
			else
			{
				return false;
			}
		}

		/// <summary>
		/// A matched entry with newValue wins. Otherwise each vocabulary MergeName is replaced by
		/// its MergeValue, and braces are stripped only when both kinds are present; for example,
		/// "{Item}" with Item mapped to Product becomes "{Product}", then "Product".
		/// </summary>
		public string GetRenamedField(string valueF, Type _type, List<RegionalVocab>? regionalVocab, List<RenameField>? renameFields, string fieldName)
		{
			var matchedValue = allRenameFields.FirstOrDefault(x => x.typeName == fieldName);

			if (matchedValue != null && matchedValue.newValue)
			{
				return matchedValue.value;
			}
			else
			{
				foreach (var v in regionalVocab)
				{
					valueF = valueF.Replace(v.MergeName, v.MergeValue);
				}
				if (valueF.Contains('{') && valueF.Contains('}'))
				{
					valueF = valueF.Replace("{", "").Replace("}", "");
				}
				return valueF;
			}
		}

		/// <summary>
		/// Clears the cache, then replaces it with the server's list for the Stock type name; it
		/// returns true once the response has been read.
		/// </summary>
		public async Task<bool> GetRenamedFields(string value, Type _type, List<RegionalVocab>? regionalVocab, List<RenameField>? renameFields, List<string>? fieldNames)
		{
			this.allRenameFields.Clear();
			await httpService.setToken();

			CancellationToken cti = new CancellationToken();

			renameFieldsDatas rf = new renameFieldsDatas()
			{
				value = value,
				renameFields = renameFields,
				regionalVocab = regionalVocab,
				fieldName = fieldNames,
				typeName = _type.Name
			};

			JsonSerializerOptions osi = new()
			{
				PropertyNameCaseInsensitive = false,
				ReferenceHandler = ReferenceHandler.Preserve,
				MaxDepth = 128
			};

			List<renameFieldsDatasRet>? rss = await (await _httpClient.PostAsJsonAsync("/GetRenamedFieldsNA", rf, osi, cti)).Content.ReadFromJsonAsync<List<renameFieldsDatasRet>>(osi);

			this.allRenameFields = rss;

			return true;

		}

		/// <summary>
		/// Like GetRenamedFields but without vocabulary; it replaces allRenameFieldsVis with the
		/// server's list.
		/// </summary>
		public async Task<bool> GetRenamedFieldsVis(bool value, Type _type, List<RenameField>? renameFields, List<string>? fieldNames)
		{
			this.allRenameFieldsVis.Clear();

			await httpService.setToken();

			CancellationToken cti = new CancellationToken();

			renameFieldsData rf = new renameFieldsData()
			{
				value = value,
				renameFields = renameFields,
				fieldName = fieldNames,
				typeName = _type.Name
			};

			JsonSerializerOptions osi = new()
			{
				PropertyNameCaseInsensitive = false,
				ReferenceHandler = ReferenceHandler.Preserve,
				MaxDepth = 128
			};

			List<renameFieldsDataRet>? rss = await (await _httpClient.PostAsJsonAsync("/GetRenamedFieldsVisAPINA", rf, osi, cti)).Content.ReadFromJsonAsync<List<renameFieldsDataRet>>(osi);

			this.allRenameFieldsVis = rss;

			return true;

		}

		/// <summary>
		/// Appends without clearing, so each call adds these two entries again.
		/// </summary>
		private async Task loadActionList()
		{
			ActionItems.Add(new DropDownMenuItem { Text = "Save Column Visibility" });
			ActionItems.Add(new DropDownMenuItem { Text = "Save Column Order" });

		}


		/// <summary>
		/// "Inventory Count by Location" is added only when aistatus is true, and "UnDelete" only
		/// for admins; earlier entries are not cleared.
		/// </summary>
		private async Task loadBatchList()
		{
			batchItems.Add(new DropDownMenuItem { Text = "Clone" });
			batchItems.Add(new DropDownMenuItem { Text = "Delete" });
			batchItems.Add(new DropDownMenuItem { Text = "Inventory Count" });
			if (aistatus == true)
			{
				batchItems.Add(new DropDownMenuItem { Text = "Inventory Count by Location" });
			}

			if (permissionsMethods.isAdmin() == true)
			{
				batchItems.Add(new DropDownMenuItem { Text = "UnDelete" });
			}
		}

		/// <summary>
		/// Export entries follow the same rule: the location export appears only with aistatus.
		/// </summary>
		private async Task loadExportList()
		{
			exportItems.Add(new DropDownMenuItem { Text = "Inventory Movements" });
			exportItems.Add(new DropDownMenuItem { Text = "Inventory Count" });
			if (aistatus == true)
			{
				exportItems.Add(new DropDownMenuItem { Text = "Inventory Count by Location" });
			}
		}

		/// <summary>
		/// Three counts are requested: forSelling=2 labels "All Products" (ID "0"), 1 labels "For
		/// Sale" (ID "2"), and 0 labels "For Purchase" (ID "3"), whose count is also kept in CCg.
		/// With counts 50, 30 and 20 the labels read "All Products - 50", "For Sale - 30" and "For
		/// Purchase - 20".
		/// </summary>
		private async Task loadQuickItemList()
		{
			quickViewData.Clear();

			List<Filter> data = new List<Filter>();
			await httpService.setToken();

			JsonSerializerOptions options = new()
			{
				PropertyNameCaseInsensitive = false,
				ReferenceHandler = ReferenceHandler.Preserve,
				MaxDepth = 128
			};

			CancellationToken CT = new CancellationToken();

			int AS = await _httpClient.GetFromJsonAsync<int>("/GetStockCount?forSelling=2", options, CT);

			int IFS = await _httpClient.GetFromJsonAsync<int>("/GetStockCount?forSelling=1", options, CT);

			int c = await _httpClient.GetFromJsonAsync<int>("/GetStockCount?forSelling=0", options, CT);

			CCg = c;

			data.Add(new Filter() { ID = "0", Text = "All Products - " + AS });
			data.Add(new Filter() { ID = "2", Text = "For Sale - " + IFS });
			data.Add(new Filter() { ID = "3", Text = "For Purchase - " + c });

			// Only admins get the deleted-items entry, with ID "100" and its own count request.
			if(permissionsMethods.isAdmin() == true)
            {
				int d = await _httpClient.GetFromJsonAsync<int>("/GetInactiveStockCount", options, CT);
				data.Add(new Filter() { ID = "100", Text = "Deleted - " + d });
			}


			quickViewData = data;

			StateHasChanged();

		}

		/// <summary>
		/// Marks the dropdowns for rendering and leaves Cancel false so the menu opens, clearing
		/// shouldClose.
		/// </summary>
		public async Task OnDropDownButtonOpen(BeforeOpenCloseMenuEventArgs args)
		{
			canRenderDropdowns = true;
			args.Cancel = false; shouldClose = false;
		}

	}
}
