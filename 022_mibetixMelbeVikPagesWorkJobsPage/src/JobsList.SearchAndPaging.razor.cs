/*
 * Loads the lookup lists behind the jobs page's search filters, runs the paged job search and
 * fills the grid, then fetches per-row invoice, gross and profit figures while reporting progress.
 * The set* loaders fill _customerregions, _siteregions, _skillsets, _jobtypes, _jobstatuses and
 * _jobprojects. SearchCurrent later maps selected IDs against those collections, so they need to
 * be loaded before a search that uses those filters. SearchCurrent rebuilds entityData, pages and
 * GridData, and the paging handlers change currentPage and then call quickViewUpdateAsync with the
 * stored quick view. Cancellation goes through two shared fields: ctsL for the profit pass and cts
 * for the duration passes, so starting a new pass cancels the previous one of the same kind.
 */
using Microsoft.AspNetCore.Components;
using Syncfusion.Blazor.DropDowns;
using System.Net.Http.Json;
using System.Text.Json;
using Syncfusion.Blazor.Calendars;
using mibetix.shared.ModelsEx;
using mibetix.shared.ModelsAuthCore;
using mibetix.shared.ModelsCore;
using System.Collections.ObjectModel;

namespace mibetix.MelbeVik.Pages.Work.JobsPages
{

    public partial class JobsList : ComponentBase, IDisposable, IAsyncDisposable
    {

        /// <summary>
        /// Restores the user filter from the ID stored under rowUserFiltersJob. UsersL is cleared
        /// first and then gets one entry on either branch: the profile's ID, name and work phone
        /// when an ID is stored, or a blank MiniUser otherwise. After a normal completion UsersL
        /// therefore holds one item.
        /// </summary>
        public async Task setUsersold()
        {
            int? rowUsersFilter = null;

            rowUsersFilter = await localStorage.GetItemAsync<int?>("rowUserFiltersJob");
            UsersL.Clear();
            if (rowUsersFilter != null)
            {
                await httpService.setToken();
                var cts = new CancellationTokenSource();
                var ct = cts.Token;

                // ReferenceHandler.Preserve makes System.Text.Json write and expect $id/$ref
                // metadata, so the server has to use the same scheme. With
                // PropertyNameCaseInsensitive false, JSON property names must match the model's
                // casing exactly, and MaxDepth 128 caps nesting depth.
                var options = new JsonSerializerOptions
                    {
                        PropertyNameCaseInsensitive = false, // !! default
                        ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                        MaxDepth = 128
                    };

                // The stored ID is posted as a bare JSON number, and only three profile fields are
                // copied into the MiniUser below.
                var httpResponse5 = await _httpClient.PostAsJsonAsync("/GetProfileDataByIdAsync", Convert.ToInt32(rowUsersFilter), options, cts.Token);

                var profileD = await httpResponse5.Content.ReadFromJsonAsync<ProfileData>(options);
                MiniUser _miniUser = new MiniUser();
                   _miniUser.ProfileDataID = profileD.ProfileDataID;
                   _miniUser.Fullname = profileD.Fullname;
                   _miniUser.WorkPhone = profileD.WorkPhone;
                    UsersL.Add(_miniUser);
            }
            else
            {
                UsersL.Add(new MiniUser());
            }           
        }

        /// <summary>
        /// Fills _customerregions from /GetRegions and replaces the collection instance on each
        /// call instead of editing the existing one.
        /// </summary>
        public async Task setCustomerRegions()
        {
            await httpService.setToken();
            var ctsp = new CancellationTokenSource();
            var ctp = ctsp.Token;

            var options = new JsonSerializerOptions
                {
                    PropertyNameCaseInsensitive = false, // !! default
                    ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                    MaxDepth = 128
                };

            var regionsDict2 = await _httpClient.GetFromJsonAsync<List<Regions>>("/GetRegions", options, ctp);
            this._customerregions = new ObservableCollection<Regions>(regionsDict2);

        }

        /// <summary>
        /// Reads the same /GetRegions list as setCustomerRegions but into its own _siteregions
        /// collection, so customer-region and site-region lookups are separate instances.
        /// </summary>
        public async Task setSiteRegions()
        {
            await httpService.setToken();
            var ctsp = new CancellationTokenSource();
            var ctp = ctsp.Token;

            var options = new JsonSerializerOptions
                {
                    PropertyNameCaseInsensitive = false, // !! default
                    ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                    MaxDepth = 128
                };

            var regionsDict2 = await _httpClient.GetFromJsonAsync<List<Regions>>("/GetRegions", options, ctp);
            this._siteregions = new ObservableCollection<Regions>(regionsDict2);

        }

        /// <summary>
        /// Fills _skillsets, which SearchCurrent uses to turn selected skillset IDs into
        /// Users_Skillsets objects matched on SkillsetID.
        /// </summary>
        public async Task setSkillsets()
        {
            await httpService.setToken();
            var ctsp = new CancellationTokenSource();
            var ctp = ctsp.Token;

            var options = new JsonSerializerOptions
                {
                    PropertyNameCaseInsensitive = false, // !! default
                    ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                    MaxDepth = 128
                };

            var skillsetsDict2 = await _httpClient.GetFromJsonAsync<List<Users_Skillsets>>("/GetSkillsets", options, ctp);

            this._skillsets = new ObservableCollection<Users_Skillsets>(skillsetsDict2);

        }
        /// <summary>
        /// Fills _jobtypes, which SearchCurrent matches against selected job type IDs on
        /// ActivityItemTypeID.
        /// </summary>
        public async Task setJobTypes()
        {
            await httpService.setToken();
            var ctsp = new CancellationTokenSource();
            var ctp = ctsp.Token;

            var options = new JsonSerializerOptions
                {
                    PropertyNameCaseInsensitive = false, // !! default
                    ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                    MaxDepth = 128
                };

            var jobtypesDict2 = await _httpClient.GetFromJsonAsync<List<Activities_Items_Types>>("/GetJobTypes", options, ctp);
            this._jobtypes = new ObservableCollection<Activities_Items_Types>(jobtypesDict2);
        }
        /// <summary>
        /// Fills _jobstatuses, which SearchCurrent matches against selected status IDs on
        /// ActivityItemStatusID.
        /// </summary>
        public async Task setStatuses()
        {
            await httpService.setToken();
            var ctsp = new CancellationTokenSource();
            var ctp = ctsp.Token;

            var options = new JsonSerializerOptions
                {
                    PropertyNameCaseInsensitive = false, // !! default
                    ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                    MaxDepth = 128
                };

            var jobstatusesDict2 = await _httpClient.GetFromJsonAsync<List<Activities_Items_Status>>("/GetJobStatuses", options, ctp);
            this._jobstatuses = new ObservableCollection<Activities_Items_Status>(jobstatusesDict2);

        }
        /// <summary>
        /// Fills _jobprojects, which SearchCurrent matches against selected project IDs on
        /// ProjectID.
        /// </summary>
        public async Task setProjects()
        {

            await httpService.setToken();
            var ctsp = new CancellationTokenSource();
            var ctp = ctsp.Token;

            var options = new JsonSerializerOptions
                {
                    PropertyNameCaseInsensitive = false, // !! default
                    ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                    MaxDepth = 128
                };

            var projectsDict2 = await _httpClient.GetFromJsonAsync<List<Projects>>("/GetProjects", options, ctp);
            this._jobprojects = new ObservableCollection<Projects>(projectsDict2);
        }

        /// <summary>
        /// These select, popup and date-picker handlers only clear shouldClose, and
        /// OnDropDownListOpen below does nothing.
        /// </summary>
        private async void rowsSelect(SelectEventArgs<Filter> args)
        {
            this.shouldClose = false;
        }
        private async void rowsSelectH(SelectEventArgs<HierarchyDefinitions> args)
        {
            this.shouldClose = false;
        }

        private async void regionsSelect(PopupEventArgs args)
        {
            this.shouldClose = false;
        }

        private async void DatePickerSel(RangePickerEventArgs<DateTime?> args)
        {
            this.shouldClose = false;
        }
        private async void DatePickerSelCreated(RangePickerEventArgs<DateTime?> args)
        {
            this.shouldClose = false;
        }
        public void OnDropDownListOpen(BeforeOpenEventArgs args)
        {

        }
        /// <summary>
        /// Jumps to the clicked page number, then reloads with the quick view stored under
        /// QuickViewJob. Convert.ToInt32 turns a missing (null) string into 0 and throws
        /// FormatException on non-numeric text.
        /// </summary>
        public async void pageClick(int PageN)
        {
            currentPage = PageN;
            string qv = await localStorage.GetItemAsync<string>("QuickViewJob");

            await quickViewUpdateAsync(Convert.ToInt32(qv));
        }
        /// <summary>
        /// butdis is set true before the reload, and listBoxRender and listBoxCreated set it back
        /// to false.
        /// </summary>
        private async void MoveFirst()
        {
            butdis = true;
            currentPage = 1;
            string qv = await localStorage.GetItemAsync<string>("QuickViewJob");

            await quickViewUpdateAsync(Convert.ToInt32(qv));
        }
        private async void MoveBack()
        {
            butdis = true;
            currentPage--;
            string qv = await localStorage.GetItemAsync<string>("QuickViewJob");

            await quickViewUpdateAsync(Convert.ToInt32(qv));
        }
        private async void MoveNext()
        {
            butdis = true;
            currentPage++;
            string qv = await localStorage.GetItemAsync<string>("QuickViewJob");

            await quickViewUpdateAsync(Convert.ToInt32(qv));
        }

        /// <summary>
        /// Goes to the page count computed by SearchCurrent. noPages is already a whole number
        /// there, so 5 pages gives currentPage 5.
        /// </summary>
        private async void MoveLast()
        {
            butdis = true;
            currentPage = Convert.ToInt32(noPages);
            string qv = await localStorage.GetItemAsync<string>("QuickViewJob");

            await quickViewUpdateAsync(Convert.ToInt32(qv));
        }
        /// <summary>
        /// Builds one search request from the current filter fields and the stored filters, posts
        /// it to /GetJobsAndSDs and turns the reply into entityData, the page list and GridData.
        /// arefiltersOn ends true if any filter is set, but a user value of 0 on its own does not
        /// count. isRecents and quickViewV pass straight into the request, and currentPage selects
        /// the page.
        /// </summary>
        private async Task SearchCurrent(bool isRecents, int quickViewV)
        {
            // pages is rebuilt from scratch so page numbers from an earlier result count do not
            // linger.
            pages
            = new List<int>();

            arefiltersOn = false;

            ProfileData? profileD = null;
            // A user value of 0 still triggers the profile fetch but leaves arefiltersOn false,
            // while any other value sets it. The fetched profile later supplies userID.
            if (rowUserVal != null)
            {
                if (rowUserVal == 0)
                {
                    arefiltersOn = false;
                }
                else
                {
                    arefiltersOn = true;
                }

                await httpService.setToken();
                var ctsUser = new CancellationTokenSource();
                var ctUser = ctsUser.Token;

                var optionsUser = new JsonSerializerOptions
                    {
                        PropertyNameCaseInsensitive = false, // !! default
                        ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                        MaxDepth = 128
                    };

                var httpResponse5 = await _httpClient.PostAsJsonAsync("/GetProfileDataByIdAsync", Convert.ToInt32(rowUserVal), optionsUser, ctsUser.Token);

                profileD = await httpResponse5.Content.ReadFromJsonAsync<ProfileData>(optionsUser);
            }

            var _customerregionsList = new List<Regions>();
            // Each selected region ID is mapped to the matching object in _customerregions. If
            // none matches, FirstOrDefault's default is added in its place, so the list keeps one
            // entry per selected ID: selecting 3 and 7 with only region 3 loaded gives region 3
            // plus a default entry. A non-null selection needs _customerregions loaded first.
            if (rowCustomerRegionVal != null)
            {
                arefiltersOn = true;
                foreach (int? reg in rowCustomerRegionVal)
                {
                    _customerregionsList.Add(this._customerregions.FirstOrDefault(x => x.RegionID == Convert.ToInt32(reg)));
                }
            }
            var _siteregionsList = new List<Regions>();
            // Site regions use the same mapping against _siteregions, and the customer and site
            // selections are independent of each other.
            if (rowSiteRegionVal != null)
            {
                arefiltersOn = true;
                foreach (int? reg in rowSiteRegionVal)
                {
                    _siteregionsList.Add(this._siteregions.FirstOrDefault(x => x.RegionID == Convert.ToInt32(reg)));
                }
            }


            var _skillsetsList = new List<Users_Skillsets>();
            // The skillset, job type, status and project filters below follow the same
            // ID-to-object mapping, each against its own loaded collection and key field.
            if (rowSkillsetVal != null)
            {
                arefiltersOn = true;
                foreach (int? reg in rowSkillsetVal)
                {
                    _skillsetsList.Add(this._skillsets.FirstOrDefault(x => x.SkillsetID == Convert.ToInt32(reg)));
                }
            }


            var _jobtypesList = new List<Activities_Items_Types>();
            if (rowJobTypeVal != null)
            {
                arefiltersOn = true;
                foreach (int? reg in rowJobTypeVal)
                {
                    _jobtypesList.Add(this._jobtypes.FirstOrDefault(x => x.ActivityItemTypeID == Convert.ToInt32(reg)));
                }
            }


            var _jobstatusesList = new List<Activities_Items_Status>();
            if (rowStatusVal != null)
            {
                arefiltersOn = true;
                foreach (int? reg in rowStatusVal)
                {
                    _jobstatusesList.Add(this._jobstatuses.FirstOrDefault(x => x.ActivityItemStatusID == Convert.ToInt32(reg)));
                }
            }

            var _projectsList = new List<Projects>();
            if (rowProjectVal != null)
            {
                arefiltersOn = true;
                foreach (int? reg in rowProjectVal)
                {
                    _projectsList.Add(this._jobprojects.FirstOrDefault(x => x.ProjectID == Convert.ToInt32(reg)));
                }
            }

            // The stored text filter is normalized: a literal "null" string and a missing key both
            // become "", and only a non-empty value counts as a filter. A stored "null" therefore
            // leaves rowWorkToDoVal empty and arefiltersOn unchanged.
            string rowWorkToDoS = await localStorage.GetItemAsync<string>("rowWorkToDoFiltersJob");
            if (rowWorkToDoS == "null")
            {
                rowWorkToDoS = null;
            }
            if (rowWorkToDoS == null)
            {
                rowWorkToDoVal = "";
            }
            else
            {
                rowWorkToDoVal = rowWorkToDoS;
            }
            if (rowWorkToDoVal != "")
            {
                arefiltersOn = true;
            }
            // The work-done filter goes through the same normalization under
            // rowWorkDoneFiltersJob.
            string rowWorkDoneS = await localStorage.GetItemAsync<string>("rowWorkDoneFiltersJob");
            if (rowWorkDoneS == "null")
            {
                rowWorkDoneS = null;
            }
            if (rowWorkDoneS == null)
            {
                rowWorkDoneVal = "";
            }
            else
            {
                rowWorkDoneVal = rowWorkDoneS;
            }
            if (rowWorkDoneVal != "")
            {
                arefiltersOn = true;
            }
            // A missing stored flag reads as false. enableHasContract and hasContractBool come
            // from two separate keys, and either one being true marks filters as on.
            bool? rowHasContractsS = await localStorage.GetItemAsync<bool?>("rowHasContractsFiltersJob");
            if (rowHasContractsS == null)
            {
                enableHasContract = false;
                
            }
            else
            {
                enableHasContract = (bool)rowHasContractsS;
            }
            if (enableHasContract)
            {
                arefiltersOn = true;
            }
            bool? rowHasContractsBool = await localStorage.GetItemAsync<bool?>("rowHasContractsSwitchFiltersJob");
            if (rowHasContractsBool == null)
            {
                hasContractBool = false;
                
            }
            else
            {
                hasContractBool = (bool)rowHasContractsBool;
            }
            if (hasContractBool)
            {
                arefiltersOn = true;
            }
            HierarchyDefinitions? hierarchyDef = null;
            // HierarchyVal is resolved against _hierarchyDefs. An unmatched value leaves
            // hierarchyDef at FirstOrDefault's default but still counts as a filter.
            if (HierarchyVal != null)
            {  hierarchyDef = this._hierarchyDefs.FirstOrDefault(x => x.HierarchyDefinitionID == HierarchyVal);
                arefiltersOn = true;
            }

            Guid? profileDUID = null;
            // Only the profile's UserID is sent, and .Value requires the fetched profile to carry
            // a Profile with a non-null UserID.
            if (profileD is not null)
            {
                profileDUID = profileD.Profile.UserID.Value;
            }


            // Completed-date bounds, letterNumFilter and deletedJobIDS are sent as null.
            // searchMode carries the quick view, and MaxResults is the same maxResults value that
            // the page count below divides by.
            searchJobsAndSDs args = new searchJobsAndSDs
            {
                searchText = searchText,
                isWithoutContractsFilter = hasContractBool,
                enableHasContract = enableHasContract,
                hds = hierarchyDef,
                searchMode = Convert.ToInt32(quickViewV),
                letterNumFilter = null,
                from = StartValue,
                to = EndValue,
                createdDateFrom = StartValueCreated,
                createdDateTo = EndValueCreated,
                fromCompleted = null,
                toCompleted = null,
                MaxResults = maxResults,
                showTotals = showTotals,
                projects = _projectsList,
                deletedJobIDS = null,
                userID = profileDUID,
                actitemtypes = _jobtypesList,
                actitemstatus = _jobstatusesList,
                userSkills = _skillsetsList,
                regions1 = _customerregionsList,
                regions2 = _siteregionsList,
                isRecents = isRecents,
                pageNumber = currentPage,
                workToBeDone = rowWorkToDoVal,
                workCompleted = rowWorkDoneVal
            };

            await httpService.setToken();
            var cts = new CancellationTokenSource();
            var ct = cts.Token;

            // The search uses MaxDepth 250 instead of 128, which allows a more deeply nested
            // request and reply.
            var options = new JsonSerializerOptions
                {
                    PropertyNameCaseInsensitive = false, // !! default
                    ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                    MaxDepth = 250
                };

            var httpResponse = await _httpClient.PostAsJsonAsync("/GetJobsAndSDs", args, options, cts.Token);

            var jobsAndSDRet = await httpResponse.Content.ReadFromJsonAsync<searchJobsAndSDsRet>(options);

            // entityData is emptied and refilled in place, with each JobSimplified wrapped in a
            // JobSDEntity whose second argument is null.
            entityData.Clear();


            foreach (JobSimplified js in jobsAndSDRet.jobsList)
            {
                entityData.Add(new JobSDEntity(js, null));
            }
            // totalCount comes from the reply's pageN field. noPages is that value divided by
            // maxResults and rounded toward positive infinity, so a quotient of 4.2 gives 5 and
            // pages holds 1 to 5. A quotient of 0 leaves pages empty, and a maxResults of 0 throws
            // DivideByZeroException.
            totalCount = jobsAndSDRet.pageN;
            decimal division = totalCount / maxResults;
            noPages = decimal.Round(division, 0, System.MidpointRounding.ToPositiveInfinity);

            for (int i = 1; i <= noPages; i++)
            {
                pages.Add(i);
            }

            // Totals run before GridData is built, so calcProfits writes invoice text, gross and
            // profit onto the same JobSDEntity objects that the grid then shows.
            if (showTotals == true)
            {
                await calcProfits(entityData, Convert.ToInt32(quickViewV), showTotals);
            }
            if (entityData == null)
            {
                entityData
                    = new List<JobSDEntity>();
            }
            // GridData becomes a new collection over the rows, replacing the previous instance.
            GridData = new ObservableCollection<JobSDEntity>(entityData
                );

            // Each filled SpareDropDown ID is resolved to its display name with a separate awaited
            // getDropDownName call. A page of 20 rows with all four fields set therefore makes 80
            // sequential calls.
            foreach(var dat in GridData)
            {
                if (dat.SpareDropDown1 != null)
                {
                    dat.SpareDropDown1v = await getDropDownName((int)dat.SpareDropDown1);
                }
                if (dat.SpareDropDown2 != null)
                {
                    dat.SpareDropDown2v = await getDropDownName((int)dat.SpareDropDown2);
                }
                if (dat.SpareDropDown3 != null)
                {
                    dat.SpareDropDown3v = await getDropDownName((int)dat.SpareDropDown3);
                }
                if (dat.SpareDropDown4 != null)
                {
                    dat.SpareDropDown4v = await getDropDownName((int)dat.SpareDropDown4);
                }
                

            }

        }
        /// <summary>
        /// Cancels any profit pass still running through ctsL before starting a new one, so the
        /// older loop stops at its next per-row check.
        /// </summary>
        private async Task<bool> calcProfits(List<JobSDEntity> recs, int quickView, bool showTotals)
        {
            if (ctsL != null)
                ctsL.Cancel();
            ctsL = new CancellationTokenSource();
            await CalcProfits(ctsL.Token, recs, quickView, showTotals);
            return true;
        }
        /// <summary>
        /// calcVals and calcValsSingleRecord share the cts field, so either one cancels a duration
        /// pass the other started. This one hands every record in the grid's current view to
        /// calcDurations.
        /// </summary>
        private async Task<bool> calcVals()
        {
            if (cts != null)
                cts.Cancel();
            cts = new CancellationTokenSource();
            var rr = await mainDataGrid.GetCurrentViewRecords();
            await calcDurations(cts.Token, rr);
            return true;
        }

        /// <summary>
        /// Narrows the grid's current view records to the row with the given ID and returns
        /// calcDurationsSingle's text for it. A job that is not in the current view leaves an empty
        /// list for that call.
        /// </summary>
        private async Task<string> calcValsSingleRecord(long jobID)
        {
            if (cts != null)
                cts.Cancel();
            cts = new CancellationTokenSource();
            var rr = await mainDataGrid.GetCurrentViewRecords();
            var rrL = rr.Where(x => x.ID == jobID).ToList();
            return await calcDurationsSingle(cts.Token, rrL);
        }
        /// <summary>
        /// Sets the first grid row's CalcDuration to 1 hour, 1 minute and 1 second. First throws
        /// InvalidOperationException when GridData is empty.
        /// </summary>
        public void UpdateRecords()
        {
            TimeSpan ts = new TimeSpan(1, 1, 1);
            this.GridData.First().CalcDuration = ts;
        }
        /// <summary>
        /// Walks entityData row by row, filling InvoiceStatusText and, when showTotals is true,
        /// GrossSum and JobProfitText, with one awaited request per value. Rows where IsJob is not
        /// true get the text "Request". Job rows without a Job object keep "Request" only in the
        /// local variable, and their InvoiceStatusText is left unchanged.
        /// </summary>
        public async Task<bool> CalcProfits(CancellationToken canToken, List<JobSDEntity> recs, int quickViewV, bool showTotals)
        {
            try
            {

                int countprog = 0;
                foreach (JobSDEntity job in entityData)
                {
                    // Cancellation is checked once per row, so a newer calcProfits call stops this
                    // loop before its next request.
                    if (canToken.IsCancellationRequested)
                    {
                        canToken.ThrowIfCancellationRequested();
                    }
                    string invoiceText = "Request";
                    if (job.IsJob == true)
                    {
                        if (showTotals)
                        {
                            if (job.Job != null)
                            {
                                await httpService.setToken();
                                var ctsp = new CancellationTokenSource();
                                var ctp = ctsp.Token;

                                var options = new JsonSerializerOptions
                                {
                                    PropertyNameCaseInsensitive = false, // !! default
                                    ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                                    MaxDepth = 128
                                };

                                // Gross is requested by ActivityItemID, while profit below is
                                // requested by QuoteID.
                                var jobGross = await _httpClient.GetFromJsonAsync<float>("/calculateJobTotalGross?jobid=" + job.Job.ActivityItemID.ToString(), options, ctp);
                                job.Job.GrossSum = jobGross;
                            }
                        }

                        if (job.Job != null)
                        {
                            await httpService.setToken();
                            var ctsp1 = new CancellationTokenSource();
                            var ctp1 = ctsp1.Token;

                            var options = new JsonSerializerOptions
                                {
                                    PropertyNameCaseInsensitive = false, // !! default
                                    ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                                    MaxDepth = 128
                                };

                            getInvoiceStatustext statusText = new getInvoiceStatustext
                            {
                                item = job.Job,
                                qvi = Convert.ToInt32(quickViewV)
                            };

                            // The status request carries the whole Job and the quick view, and the
                            // reply is taken as raw text, not JSON.
                            var result1 = await _httpClient.PostAsJsonAsync("/GetInvoiceStatusText", statusText, options, ctp1);
                            invoiceText = await result1.Content.ReadAsStringAsync();
                            job.InvoiceStatusText = invoiceText;

                        }
                    }
                    else
                    {
                        invoiceText = "Request";
                        job.InvoiceStatusText = invoiceText;
                    }
                    if (showTotals)
                    {
                        await httpService.setToken();
                        var ctsp = new CancellationTokenSource();
                        var ctp = ctsp.Token;

                        var options = new JsonSerializerOptions
                        {
                            PropertyNameCaseInsensitive = false, // !! default
                            ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                            MaxDepth = 128
                        };

                        // This call reads job.Job, so it runs only for rows that have a Job object,
                        // including rows where IsJob is false.
                        if (job.Job != null)
                        {
                            var profit2 = Convert.ToDecimal(await _httpClient.GetFromJsonAsync<float>("/GetJobForProfit?jobid=" + job.Job.QuoteID.ToString(), options, ctp));
                            job.JobProfitText
                                = profit2;
                        }
                    }
                    countprog++;
                    // After each row the loop waits 100 ms, then sets pointerValue to the
                    // percentage done and re-renders. With 12 rows, the third row gives 3 * 100 /
                    // 12 = 25, and pointerValue returns to 0 when the loop completes.
                    await Task.Delay(100);
                    var progress = 1.0f * countprog * 100 / entityData.Count;
                    pointerValue = progress;
                    await InvokeAsync(StateHasChanged);
                }
                pointerValue = 0;
                return true;
            }
            catch (Exception ex)
            {
                // Any exception, including the one thrown on cancellation, ends the pass with
                // pointerValue at 0 and a false result. Rows already processed keep their new
                // values.
                pointerValue = 0;
                return false;
            }

        }

        /// <summary>
        /// Clears butdis, undoing the value the paging handlers set.
        /// </summary>
        public async void listBoxRender()
        {
            butdis = false;

        }

        /// <summary>
        /// Runs when the list box is created: marks InitialRender, clears butdis, renders, then
        /// hides SpinnerObj. Only while loaded is still false does it set loaded and clear
        /// newDisabled, followed by one more render.
        /// </summary>
        public async void listBoxCreated()
        {
            InitialRender = true;
            butdis = false;

            StateHasChanged();
            await SpinnerObj.HideAsync();
            if (loaded == false)
            {
                loaded = true;
                newDisabled = false;
                butdis = false;
                StateHasChanged();
            }
        }
    }
}
