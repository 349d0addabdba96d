/*
 * A Blazor dialog shows a title, a message and an editable text value, and returns that text to
 * its caller. The caller calls openDialog to set the texts and show the dialog. autoCompleteDesc
 * posts the current text to the server and replaces it with a returned suggestion, and resetDesc
 * restores the value first passed in. CloseAlert hands the text to the dialogClosed callback,
 * keeps a spinner up for three seconds, then hides the dialog. The two dispose methods clear the
 * held collections and release the object reference that the first render creates.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;
using Recurly;
using Syncfusion.Blazor.Buttons;
using Syncfusion.Blazor.Calendars;
using Syncfusion.Blazor.Grids;
using Syncfusion.Blazor.Lists;
using Syncfusion.Blazor.Popups;
using Syncfusion.Blazor.Spinner;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Net.Http;
using System.Net.Http.Json;
using System.Text.Json;
using System.Text.Json.Serialization;
using System.Threading.Tasks;
using Syncfusion.Blazor.DropDowns;
using mibetix.shared.ModelsCore;
using mibetix.shared.ModelsEx;

namespace mibetix.UIComponents.Components.GenericControls.Dialogs
{
    [Route("/GenericDialogs/AlertDialogEx")]
    public partial class AlertDialogEx : ComponentBase, IAsyncDisposable, IDisposable
    {
        /// <summary>
        /// Created on the first render in OnAfterRenderAsync and released by the dispose methods,
        /// so it stays null until the component has rendered once.
        /// </summary>
        private DotNetObjectReference<AlertDialogEx> ObjectReference;
        private SfDialog DialogObjLoad;

        /// <summary>
        /// Receives true and the current text when CloseAlert runs. It must be assigned before
        /// that, because CloseAlert invokes it without a null check.
        /// </summary>
        [Parameter]
        public Action<bool, string> dialogClosed { get; set; }

        [Inject] private HttpClient _httpClient { get; set; }
        [Inject] private HttpService httpService { get; set; }
        public List<SpareDropdownValues> entityData { get; set; }

        public ObservableCollection<SpareDropdownValues> GridData { get; set; }
        public List<string> toolBarForSpare = new List<string>();

        private SfGrid<SpareDropdownValues> spareDataGrid;



        public SfButton OkBtn = new SfButton { Content = "Save", IsPrimary = true, };
        public SfButton CancelBtn = new SfButton { Content = "Cancel" };
        public bool Checked { get; set; } = true;
        public string Xvalue = "center";
        public string Yvalue = "center";
        public string titleHeader = "Alert";
        private SfSpinner setupSpinner { get; set; }
        private int ddParentID { get; set; }
        public string contentText = "";

        public bool CanRender { get; set; }
        /// <summary>
        /// _lookupText is the value being edited. _origlookupText keeps the value given to
        /// openDialog so that resetDesc can return to it.
        /// </summary>
        public string? _lookupText { get; set; } = "";
        public string? _origlookupText { get; set; }

        public async void resetDesc(MouseEventArgs args)
        {
            _lookupText = _origlookupText;
            StateHasChanged();
        }

        /// <summary>
        /// Shows the spinner and posts the current text. The text is replaced only when the status
        /// is a success and the returned desc is non-null and non-empty. Any exception is caught
        /// and ignored, so the spinner is still hidden and the text is left as it was.
        /// </summary>
        public async void autoCompleteDesc(MouseEventArgs args)
        {
            if (setupSpinner != null)
                await setupSpinner.ShowAsync();
            StateHasChanged();
            // The text is copied here so the request carries the value as it stood at the click,
            // even if the field changes during the awaits.
            string currentLookup = _lookupText;
            shared.ModelsCore.aiWorkDescData entityToSave = new shared.ModelsCore.aiWorkDescData { workText = currentLookup };

            await httpService.setToken();

            // ReferenceHandler.Preserve is used for both writing and reading, so the request and
            // the reply carry System.Text.Json reference metadata. The server side must handle
            // that format.
            JsonSerializerOptions jsonOptions = new JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = ReferenceHandler.Preserve,
                MaxDepth = 128
            };

            try
            {
                var result = await _httpClient.PostAsJsonAsync("/GetAISuggestedWorkDescriptionPara", entityToSave, jsonOptions);
                if (result.IsSuccessStatusCode)
                {
                    var theResult = await result.Content.ReadFromJsonAsync<aiWorkDesc>(jsonOptions);
                    if (theResult != null && theResult.desc != null && theResult.desc != "")
                    {
                        _lookupText = theResult.desc;
                    }
                }
            }
            catch (Exception)
            {
            }


            if (setupSpinner != null)
                await setupSpinner.HideAsync();
            StateHasChanged();
        }

        /// <summary>
        /// An empty title falls back to "Alert", while an empty content text stays empty. For
        /// example, openDialog("", "", "abc") shows "Alert" with "abc" as both current and original
        /// text. If the dialog is not yet bound, the fields are set but nothing is shown.
        /// </summary>
        public async void openDialog(string _titleHeader, string _contentText, string lookupText)
        {
            if (_titleHeader != "")
                titleHeader = _titleHeader;
            else
                titleHeader = "Alert";

            if (_contentText != "")
                contentText = _contentText;
            else
                contentText = "";
            _lookupText = lookupText;
            _origlookupText = lookupText;
            if (DialogObjLoad != null)
                await DialogObjLoad.ShowAsync();

        }

        public async void closeDialog()
        {
            await DialogObjLoad.HideAsync();

        }


        /// <summary>
        /// Splits the value's text on spaces. The first part becomes Xvalue, and Yvalue changes
        /// only when a second part exists.
        /// </summary>
        private void OnChangeHandler(ChangeArgs<bool> arg)
        {
            string[] parts = arg.Value.ToString().Split(' ');
            Xvalue = parts[0];
            if (parts.Length > 1)
                Yvalue = parts[1];
            StateHasChanged();
        }

        /// <summary>
        /// The callback runs before the three-second wait, so the caller gets the text while the
        /// dialog is still visible behind the spinner.
        /// </summary>
        public async void CloseAlert(MouseEventArgs args)
        {
            if (setupSpinner != null)
                await setupSpinner.ShowAsync();
            dialogClosed.Invoke(true, _lookupText);
            await Task.Delay(3000);
            if (setupSpinner != null)
                await setupSpinner.HideAsync();
            await DialogObjLoad.HideAsync();

        }
        protected override async Task OnInitializedAsync()
        {
        }

        protected override async Task OnAfterRenderAsync(bool firstRender)
        {
            if (firstRender)
            {
                ObjectReference = DotNetObjectReference.Create(this);
                CanRender = true;
            }
        }

        public async void DisposeOld()
        {
            if (ObjectReference != null)
            {
                ObjectReference?.Dispose();
            }
        }

        /// <summary>
        /// Does the same clean-up as Dispose. The entityData and GridData collections are cleared
        /// only when they were assigned.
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
            if (ObjectReference != null)
            {
                ObjectReference?.Dispose();
            }

        }
        /// <summary>
        /// Holds HTML attributes that limit input to 2000 characters and set four visible rows.
        /// </summary>
        private Dictionary<string, object> htmlAttribute { get; set; } = new Dictionary<string, object>()
        {
            { "maxlength", "2000" },
            {"rows","4" }
        };

    }
}
