/*
 * Holds the teardown logic for a contacts list component, along with its fixed option lists and
 * its paging and button state. DisposeAsync and Dispose both empty the same set of collections in
 * the same order. Fields that may be unset get a null check first, while the ones set where they
 * are declared are cleared directly. Only the asynchronous path also disposes JSscreen. The nested
 * Filter and ListData types give the option lists a simple ID and text shape.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Components;
using Microsoft.JSInterop;
using Syncfusion.Blazor.SplitButtons;
using mibetix.shared;

using mibetix.shared.ModelsAuthCore;
using mibetix.shared.ModelsCore;
using mibetix.shared.ModelsEx;
using mibetix.MelbeVik.Pages.CRM.CustomerPages;

namespace mibetix.MelbeVik.Pages.CRM.Contacts
{
	public partial class ContactsList : ComponentBase, IDisposable, IAsyncDisposable
	{
		/// <summary>
		/// JSscreen is awaited before anything else, so its disposal completes before the
		/// collections are cleared and ObjectReference is disposed.
		/// </summary>
		public async ValueTask DisposeAsync()
		{
			if (JSscreen != null)
			{
				await this.JSscreen.DisposeAsync();
			}

			if (GridData != null)
			{
				GridData.Clear();
			}

			_hierarchyDefs.Clear();

			if (selectedConts != null)
			{
				selectedConts.Clear();
			}

			if (currentCompanyLayoutInfo != null)
			{
				currentCompanyLayoutInfo.Clear();
			}

			if (entityData != null)
			{
				entityData.Clear();
			}

			quickViewData.Clear();

			if (renameFields != null)
			{
				renameFields.Clear();
			}

			rowFilterData.Clear();
			Data.Clear();
			DataColumn.Clear();

			if (regionalVocab != null)
			{
				regionalVocab.Clear();
			}

			batchItems.Clear();
			this.ActionItems.Clear();

			if (ObjectReference != null)
			{
				this.ObjectReference?.Dispose();
			}
		}

		/// <summary>
		/// Mirrors DisposeAsync step for step but leaves JSscreen untouched, so only the
		/// asynchronous path releases that reference.
		/// </summary>
		public async void Dispose()
		{
			if (GridData != null)
			{
				GridData.Clear();
			}

			_hierarchyDefs.Clear();

			if (selectedConts != null)
			{
				selectedConts.Clear();
			}

			if (currentCompanyLayoutInfo != null)
			{
				currentCompanyLayoutInfo.Clear();
			}

			if (entityData != null)
			{
				entityData.Clear();
			}

			quickViewData.Clear();

			if (renameFields != null)
			{
				renameFields.Clear();
			}

			rowFilterData.Clear();
			Data.Clear();
			DataColumn.Clear();

			if (regionalVocab != null)
			{
				regionalVocab.Clear();
			}

			batchItems.Clear();

			this.ActionItems.Clear();

			if (ObjectReference != null)
			{
				this.ObjectReference?.Dispose();
			}
		}

		/// <summary>
		/// nameof yields the type name as a string at compile time, so the value follows any rename
		/// of MiniCustomerContactSearch.
		/// </summary>
		string modName = nameof(MiniCustomerContactSearch);

		public ObservableCollection<HierarchyDefinitions> _hierarchyDefs { get; set; } = new ObservableCollection<HierarchyDefinitions>();

		int maxResults = 10;

		private string searchText = "";
		private string target { get; set; } = "#container";

		public List<DropDownMenuItem> ActionItems = new List<DropDownMenuItem>();

		public List<DropDownMenuItem> batchItems = new List<DropDownMenuItem>();

		/// <summary>
		/// Each entry carries the same row count in both ID and Text, giving the choices 10, 15,
		/// 20, 30 and 40.
		/// </summary>
		private List<Filter> rowFilterData = new List<Filter> {
			new Filter() { ID = "10", Text = "10" },
			new Filter() { ID = "15", Text = "15" },
			new Filter() { ID = "20", Text = "20" },
			new Filter() { ID = "30", Text = "30" },
			new Filter() { ID = "40", Text = "40" }
		};

		public List<Filter> quickViewData = new List<Filter>() { };
		/// <summary>
		/// The success and failure messages for restoring selected items sit side by side, so a
		/// caller can choose ToastContent or ToastContent2 by outcome.
		/// </summary>
		private string ToastContent { get; set; } = "Succesfully restored selected items";
		private string ToastContent2 { get; set; } = "Failed to restore selected items";
		/// <summary>
		/// Data and DataColumn reuse the Ids data1 to data4, so an Id is unique only within its own
		/// list.
		/// </summary>
		public List<ListData> Data = new List<ListData> {
			new ListData() { Class= "data", Text = "Print", Id = "data1" },
			new ListData() { Class= "data", Text = "Save As", Id = "data2" },
			new ListData() { Class= "data", Text = "Update Folder", Id = "data3" },
			new ListData() { Class= "data", Text = "Reply", Id = "data4" }
			};

		public List<ListData> DataColumn = new List<ListData> {
			new ListData() { Class= "data", Text = "Column1", Id = "data1" },
			new ListData() { Class= "data", Text = "Column2", Id = "data2" },
			new ListData() { Class= "data", Text = "Column3", Id = "data3" },
			new ListData() { Class= "data", Text = "Column4", Id = "data4" }
			};

		public bool IsExcelVisible { get; set; } = true;
		public bool IsPrintVisible { get; set; } = true;
		string[] search = new[] { "PostalName" };
		public List<renameFieldsDatasRet> allRenameFields = new List<renameFieldsDatasRet>();
		public List<renameFieldsDataRet> allRenameFieldsVis = new List<renameFieldsDataRet>();

		bool shouldClose = true;
		int currentPage = 1;
		public List<int> pages = new List<int>();

		bool butdis = true;
		public bool InitialRender = true;

		/// <summary>
		/// ID is a string even when it holds a number such as "10", so callers must parse it to get
		/// a count.
		/// </summary>
		public class Filter
		{
			public string ID { get; set; }
			public string Text { get; set; }
		}

		public class ListData
		{
			public string Text { get; set; }
			public string Id { get; set; }
			public string Class { get; set; }
		}
	}

}
