/*
 * Adds a new user for the company on the create-user page and, depending on how the company is
 * billed, updates its subscription plan to cover the new user. The method first reads the company
 * record and its current subscription from the server, then takes one of three paths. On every
 * path it posts the user with the page's password to /SetupNewUser. After that it either rebuilds
 * a mixed plan from the add-on quantities, raises the quantity of the plan's first add-on by one,
 * or leaves the plan alone. httpService.setToken is awaited on the shared _httpClient ahead of
 * most requests, and each plan change reports its outcome through changeCompleted. On iOS and
 * Android a notification service is then told the new user name, and the page's user object is
 * returned.
 */
using Accelist.FluentValidation.Blazor;
using Blazored.LocalStorage;
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Syncfusion.Blazor.Buttons;
using Syncfusion.Blazor.Data;
using Syncfusion.Blazor.DropDowns;
using Syncfusion.Blazor.Grids;
using Syncfusion.Blazor.Inputs;
using Syncfusion.Blazor.Popups;
using System.Net.Http.Json;
using System.Text.Json;
using Syncfusion.Blazor.Spinner;
using mibetix.Global;
using mibetix.shared;
using System.Web;
using mibetix.shared.ModelsEx;
using Syncfusion.Blazor.Calendars;
using mibetix.shared.ModelsAuthCore;
using Microsoft.AspNetCore.Components.Authorization;
using Tewr.Blazor.FileReader;
using Recurly.Resources;
namespace mibetix.MelbeVik.Pages.UsersMods.UsersPages
{
    public partial class UsersCreate : IDisposable, IAsyncDisposable
    {
        /// <summary>
        /// Returns the page's PageData after trying to create that user. When PageData is null the
        /// result is null, and no user is posted and no plan is changed. The optional sub is read
        /// only on the mixed, standard-plan path, where it supplies the plan whose add-on
        /// quantities are rewritten. The other paths use the subscription fetched from
        /// /GetSubscriptionForCompany instead. Network and deserialization errors raised outside
        /// the two plan-change try blocks propagate to the caller.
        /// </summary>
        public async Task<ProfileData?> cnuw_Closed(MYSSubscription? sub = null)
        {
            // These options are shared by the GET calls below. Property names must match in exact
            // case, and Preserve makes the reader resolve $id/$ref metadata in the response into
            // shared object references. MaxDepth 128 allows deeply nested company and subscription
            // graphs.
            var readOptions = new JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                MaxDepth = 128
            };
            // setToken is awaited first, so its work on the shared client finishes before the
            // /GetAllCompany request starts.
            await httpService.setToken();
            // Reads a single Companies record. GetFromJsonAsync throws HttpRequestException on a
            // non-success status. A JSON null body leaves Company null, and the first branch test
            // below then throws NullReferenceException.
            var Company = await _httpClient.GetFromJsonAsync<Companies>("/GetAllCompany", readOptions);
            // setToken is awaited again before the second read, in the same way as before the
            // first.
            await httpService.setToken();

            // Fetches the company's current subscription. subs may come back null, and the
            // plan-code test below treats a null subs, Plan or PlanCode as a standard plan.
            var subs = await _httpClient.GetFromJsonAsync<MYSSubscription>("/GetSubscriptionForCompany", readOptions);

            // user is assigned from PageData on each of the three paths and returned at the end.
            // The caller therefore gets back the same object whose isCompanyAdmin flag may have
            // been cleared here.
            ProfileData? user;
            // Both conditions must hold for the mixed path: IsMixedTypeOfSubscriptionPreferred
            // compared with true, and SubscriptionStatus exactly 1. For example, a company that
            // prefers mixed billing but has status 0 goes to the per-seat path in the outer else.
            if (Company.IsMixedTypeOfSubscriptionPreferred == true && Company.SubscriptionStatus == 1)
            {
                // A plan counts as non-standard only if its code exists, is not one of the seven
                // listed codes (compared in lower case), and does not contain "MYS-M" (compared in
                // upper case). For example, "UK-MYS-S" lowers to a listed code and is standard,
                // "mys-m-x" uppercases to contain MYS-M and is standard, and "custom-1" is
                // non-standard.
                if (subs != null && subs.Plan != null && subs.Plan.PlanCode != null &&
                    !(new[] { "uk-mys-st-an", "uk-mys-a-an", "uk-mys-s-an", "uk-mys-st", "uk-mys-a", "uk-mys-s", "uk-mys-e" })
                    .Contains(subs.Plan.PlanCode.ToLower()) &&
                    !subs.Plan.PlanCode.ToUpper().Contains("MYS-M"))
                {
                    // The flag is written onto the fetched Company object only so the test just
                    // below can read it. This method never sends Company back to the server.
                    Company.IsOneOfStandardSubscriptionTypeSelected = false;
                }
                else
                {
                    // This else branch is reached when subs, Plan or PlanCode is null, when the
                    // code is one of the seven listed codes, or when it contains MYS-M.
                    Company.IsOneOfStandardSubscriptionTypeSelected = true;
                }

                // On the standard path the add-on prices are read, the user is created, and the
                // mixed plan is rebuilt.
                if (Company.IsOneOfStandardSubscriptionTypeSelected == true)
                {
                    // PageData is the user being created. The same reference is returned at the
                    // end, so changes made here are visible to the caller.
                    user = PageData;
                    // This path uses the caller-supplied sub, not the fetched subs.
                    // subscrMix.Plan.AddOns is read below without a null check, so when PageData
                    // is set this path needs a non-null sub with a Plan and an AddOns list, or it
                    // throws NullReferenceException.
                    var subscrMix = sub;
                    if (user != null)
                    {
                        // CountryID picks the currency used in every price lookup below. A null
                        // CompanyCountry throws here, before any price is read.
                        var countryID = Company.CompanyCountry.CountryID;
                        // setToken is refreshed before the add-on catalogue request.
                        await httpService.setToken();
                        // Fetches the catalogue as Recurly AddOn resources. Each lookup below runs
                        // FirstOrDefault on Code, so a code missing from this list makes the
                        // chained .Currencies access throw NullReferenceException. A null list
                        // makes FirstOrDefault throw ArgumentNullException.
                        var GenericAddons = await _httpClient.GetFromJsonAsync<List<Recurly.Resources.AddOn>>("/GetGenericAddonsList", readOptions);
                        // Only the values 1 to 4 are handled. Any other CountryID matches no case,
                        // skips every price lookup, and continues to the user set-up without an
                        // error. Each case has the same layout and differs only in the currency
                        // string, apart from the builder codes noted in each case.
                        switch (countryID)
                        {

                            //aud
                            case 1:
                            {
                                // The industry test is an exact match on the lower-cased value:
                                // "Builder" matches, but "builders" or a value with a space does
                                // not. A null Industry throws. ToLower uses the current culture.
                                if (Company.Industry.ToLower() == "builder")
                                {
                                    // The chain finds the AddOn whose Code is exactly "uk-mys-s"
                                    // (case-sensitive), then its currency entry whose Currency is
                                    // "AUD", then that entry's UnitAmount. A missing add-on or a
                                    // missing AUD entry throws rather than giving null.
                                    var _stBasePrice = GenericAddons.FirstOrDefault(x => x.Code == "uk-mys-s").Currencies.FirstOrDefault(x => x.Currency == "AUD").UnitAmount;
                                    // UnitAmount is nullable, so the conversion runs only when the
                                    // AUD entry actually carries an amount.
                                    if (_stBasePrice != null)
                                    {
                                        // Converting to float keeps about seven significant
                                        // digits. For example, an amount of 19.99 becomes the
                                        // nearest float, 19.9899997711181640625.
                                        var _stBasePriceVal = (float)_stBasePrice;
                                    }
                                }
                                // These three industry tests are separate ifs, not else-ifs, so
                                // all of them are evaluated. At most one can match a given
                                // lower-cased Industry.
                                if (Company.Industry.ToLower() == "renovator")
                                {
                                    // The renovator base tier is read from the "uk-mys-a" record
                                    // in AUD.
                                    var _aBasePrice = GenericAddons.FirstOrDefault(x => x.Code == "uk-mys-a").Currencies.FirstOrDefault(x => x.Currency == "AUD").UnitAmount;
                                    if (_aBasePrice != null)
                                    {
                                        var _aBasePriceVal = (float)_aBasePrice;
                                    }
                                }
                                // Trade uses the same lower-cased comparison as the other
                                // industries.
                                if (Company.Industry.ToLower() == "trade")
                                {
                                    // Trade reads the same "uk-mys-a" record as renovator, so both
                                    // industries get the same AUD amount.
                                    var _eBasePrice = GenericAddons.FirstOrDefault(x => x.Code == "uk-mys-a").Currencies.FirstOrDefault(x => x.Currency == "AUD").UnitAmount;
                                    // A null amount on this entry is skipped. A missing entry has
                                    // already thrown on the line above.
                                    if (_eBasePrice != null)
                                    {
                                        // The amount is converted to float with the same precision
                                        // limit as the builder amount.
                                        var _eBasePriceVal = (float)_eBasePrice;
                                    }
                                }


                                // A second set of industry tests reads the "-an" variant of each
                                // base code. It repeats the same lower-cased comparisons.
                                if (Company.Industry.ToLower() == "builder")
                                {
                                    // In AUD, builder reads "uk-mys-s-an", the "-an" variant of
                                    // the code read for builder above.
                                    var _stAnBasePrice = GenericAddons.FirstOrDefault(x => x.Code == "uk-mys-s-an").Currencies.FirstOrDefault(x => x.Currency == "AUD").UnitAmount;
                                    // As with the base code, the conversion runs only when the AUD
                                    // entry has an amount.
                                    if (_stAnBasePrice != null)
                                    {
                                        var _stAnBasePriceVal = (float)_stAnBasePrice;
                                    }
                                }
                                // The renovator test repeats the one above for the "-an" code.
                                if (Company.Industry.ToLower() == "renovator")
                                {
                                    // Renovator reads "uk-mys-a-an" from the catalogue in AUD.
                                    var _aAnBasePrice = GenericAddons.FirstOrDefault(x => x.Code == "uk-mys-a-an").Currencies.FirstOrDefault(x => x.Currency == "AUD").UnitAmount;
                                    if (_aAnBasePrice != null)
                                    {
                                        var _aAnBasePriceVal = (float)_aAnBasePrice;
                                    }
                                }
                                // The trade test repeats the one above for the "-an" code.
                                if (Company.Industry.ToLower() == "trade")
                                {
                                    // Trade again shares the renovator record, here "uk-mys-a-an".
                                    var _eAnBasePrice = GenericAddons.FirstOrDefault(x => x.Code == "uk-mys-a-an").Currencies.FirstOrDefault(x => x.Currency == "AUD").UnitAmount;
                                    if (_eAnBasePrice != null)
                                    {
                                        var _eAnBasePriceVal = (float)_eAnBasePrice;
                                    }
                                }
                                //Rep
                                var _repPrice = GenericAddons.FirstOrDefault(x => x.Code == "uk-mys-rep").Currencies.FirstOrDefault(x => x.Currency == "AUD").UnitAmount;
                                // Unlike the base-tier reads, this read and every later one in the
                                // case run for all industries. Every one of these codes must exist
                                // in GenericAddons with an AUD entry whenever CountryID is 1, or
                                // the method throws.
                                if (_repPrice != null)
                                {
                                    // The float conversion follows the same pattern as the
                                    // base-tier amounts.
                                    var _repPriceVal = (float)_repPrice;
                                }
                                // The "-an" counterpart is a separate catalogue record found by
                                // its own code. Both records must be present.
                                var _repAnPrice = GenericAddons.FirstOrDefault(x => x.Code == "uk-mys-rep-an").Currencies.FirstOrDefault(x => x.Currency == "AUD").UnitAmount;
                                // This null test guards only UnitAmount, not the add-on or the
                                // currency entry.
                                if (_repAnPrice != null)
                                {
                                    var _repAnPriceVal = (float)_repAnPrice;
                                }

                                //Frm
                                var _frmPrice = GenericAddons.FirstOrDefault(x => x.Code == "uk-mys-frm").Currencies.FirstOrDefault(x => x.Currency == "AUD").UnitAmount;
                                // The "uk-mys-frm" amount is checked for null before conversion.
                                if (_frmPrice != null)
                                {
                                    var _frmPriceVal = (float)_frmPrice;
                                }
                                // The "-an" variant of "uk-mys-frm" is looked up independently in
                                // the same AUD list.
                                var _frmAnPrice = GenericAddons.FirstOrDefault(x => x.Code == "uk-mys-frm-an").Currencies.FirstOrDefault(x => x.Currency == "AUD").UnitAmount;
                                if (_frmAnPrice != null)
                                {
                                    var _frmAnPriceVal = (float)_frmAnPrice;
                                }

                                //PSC
                                var _pscPrice = GenericAddons.FirstOrDefault(x => x.Code == "uk-mys-psc").Currencies.FirstOrDefault(x => x.Currency == "AUD").UnitAmount;
                                // The "uk-mys-psc" AUD amount is converted only when present.
                                if (_pscPrice != null)
                                {
                                    var _pscPriceVal = (float)_pscPrice;
                                }
                                // The "-an" variant of "uk-mys-psc" must also be in the catalogue.
                                var _pscAnPrice = GenericAddons.FirstOrDefault(x => x.Code == "uk-mys-psc-an").Currencies.FirstOrDefault(x => x.Currency == "AUD").UnitAmount;
                                if (_pscAnPrice != null)
                                {
                                    var _pscAnPriceVal = (float)_pscAnPrice;
                                }

                                //ass
                                var _assPrice = GenericAddons.FirstOrDefault(x => x.Code == "uk-mys-ass").Currencies.FirstOrDefault(x => x.Currency == "AUD").UnitAmount;
                                // "uk-mys-ass" follows the same code, currency and amount chain.
                                if (_assPrice != null)
                                {
                                    var _assPriceVal = (float)_assPrice;
                                }
                                // The "-an" variant of "uk-mys-ass" is read the same way.
                                var _assAnPrice = GenericAddons.FirstOrDefault(x => x.Code == "uk-mys-ass-an").Currencies.FirstOrDefault(x => x.Currency == "AUD").UnitAmount;
                                if (_assAnPrice != null)
                                {
                                    var _assAnPriceVal = (float)_assAnPrice;
                                }

                                //Adinv
                                var _adinvPrice = GenericAddons.FirstOrDefault(x => x.Code == "uk-mys-adinv").Currencies.FirstOrDefault(x => x.Currency == "AUD").UnitAmount;
                                // "uk-mys-adinv" is read in AUD.
                                if (_adinvPrice != null)
                                {
                                    var _adinvPriceVal = (float)_adinvPrice;
                                }
                                // The "-an" variant of "uk-mys-adinv" is read in AUD.
                                var _adinvAnPrice = GenericAddons.FirstOrDefault(x => x.Code == "uk-mys-adinv-an").Currencies.FirstOrDefault(x => x.Currency == "AUD").UnitAmount;
                                if (_adinvAnPrice != null)
                                {
                                    var _adinvAnPriceVal = (float)_adinvAnPrice;
                                }

                                //Est
                                var _estPrice = GenericAddons.FirstOrDefault(x => x.Code == "uk-mys-est").Currencies.FirstOrDefault(x => x.Currency == "AUD").UnitAmount;
                                // "uk-mys-est" is read in AUD. The Code match is exact, so
                                // "UK-MYS-EST" would not be found.
                                if (_estPrice != null)
                                {
                                    var _estPriceVal = (float)_estPrice;
                                }
                                // The "-an" variant of "uk-mys-est" is read in AUD.
                                var _estAnPrice = GenericAddons.FirstOrDefault(x => x.Code == "uk-mys-est-an").Currencies.FirstOrDefault(x => x.Currency == "AUD").UnitAmount;
                                if (_estAnPrice != null)
                                {
                                    var _estAnPriceVal = (float)_estAnPrice;
                                }
                                //Job
                                var _jobPrice = GenericAddons.FirstOrDefault(x => x.Code == "uk-mys-job").Currencies.FirstOrDefault(x => x.Currency == "AUD").UnitAmount;
                                // "uk-mys-job" is read in AUD.
                                if (_jobPrice != null)
                                {
                                    var _jobPriceVal = (float)_jobPrice;
                                }
                                // The "-an" variant of "uk-mys-job" is read in AUD.
                                var _jobAnPrice = GenericAddons.FirstOrDefault(x => x.Code == "uk-mys-job-an").Currencies.FirstOrDefault(x => x.Currency == "AUD").UnitAmount;
                                if (_jobAnPrice != null)
                                {
                                    var _jobAnPriceVal = (float)_jobAnPrice;
                                }

                                //Inv
                                var _invPrice = GenericAddons.FirstOrDefault(x => x.Code == "uk-mys-inv").Currencies.FirstOrDefault(x => x.Currency == "AUD").UnitAmount;
                                // "uk-mys-inv" is read in AUD.
                                if (_invPrice != null)
                                {
                                    var _invPriceVal = (float)_invPrice;
                                }
                                // The "-an" variant of "uk-mys-inv" is read in AUD.
                                var _invAnPrice = GenericAddons.FirstOrDefault(x => x.Code == "uk-mys-inv-an").Currencies.FirstOrDefault(x => x.Currency == "AUD").UnitAmount;
                                if (_invAnPrice != null)
                                {
                                    var _invAnPriceVal = (float)_invAnPrice;
                                }

                                //Prj
                                var _prjPrice = GenericAddons.FirstOrDefault(x => x.Code == "uk-mys-prj").Currencies.FirstOrDefault(x => x.Currency == "AUD").UnitAmount;
                                // "uk-mys-prj" is read in AUD.
                                if (_prjPrice != null)
                                {
                                    var _prjPriceVal = (float)_prjPrice;
                                }
                                // The "-an" variant of "uk-mys-prj" is read in AUD.
                                var _prjAnPrice = GenericAddons.FirstOrDefault(x => x.Code == "uk-mys-prj-an").Currencies.FirstOrDefault(x => x.Currency == "AUD").UnitAmount;
                                if (_prjAnPrice != null)
                                {
                                    var _prjAnPriceVal = (float)_prjAnPrice;
                                }

                                //CP
                                var _cmPrice = GenericAddons.FirstOrDefault(x => x.Code == "uk-mys-cp").Currencies.FirstOrDefault(x => x.Currency == "AUD").UnitAmount;
                                // This amount comes from the "uk-mys-cp" record, although the
                                // variable is named with cm.
                                if (_cmPrice != null)
                                {
                                    var _cmPriceVal = (float)_cmPrice;
                                }
                                // The "-an" variant is read from "uk-mys-cp-an".
                                var _cmAnPrice = GenericAddons.FirstOrDefault(x => x.Code == "uk-mys-cp-an").Currencies.FirstOrDefault(x => x.Currency == "AUD").UnitAmount;
                                if (_cmAnPrice != null)
                                {
                                    var _cmAnPriceVal = (float)_cmAnPrice;
                                }

                                //OM
                                var _omPrice = GenericAddons.FirstOrDefault(x => x.Code == "uk-mys-om").Currencies.FirstOrDefault(x => x.Currency == "AUD").UnitAmount;
                                // "uk-mys-om" is read in AUD.
                                if (_omPrice != null)
                                {
                                    var _omPriceVal = (float)_omPrice;
                                }
                                // The "-an" variant of "uk-mys-om" is read in AUD.
                                var _omAnPrice = GenericAddons.FirstOrDefault(x => x.Code == "uk-mys-om-an").Currencies.FirstOrDefault(x => x.Currency == "AUD").UnitAmount;
                                if (_omAnPrice != null)
                                {
                                    var _omAnPriceVal = (float)_omAnPrice;
                                }
                                //sso
                                var _ssoPrice = GenericAddons.FirstOrDefault(x => x.Code == "uk-mys-sso").Currencies.FirstOrDefault(x => x.Currency == "AUD").UnitAmount;
                                // "uk-mys-sso" is read in AUD.
                                if (_ssoPrice != null)
                                {
                                    var _ssoPriceVal = (float)_ssoPrice;
                                }
                                // The "-an" variant of "uk-mys-sso" is read in AUD.
                                var _ssoAnPrice = GenericAddons.FirstOrDefault(x => x.Code == "uk-mys-sso-an").Currencies.FirstOrDefault(x => x.Currency == "AUD").UnitAmount;
                                if (_ssoAnPrice != null)
                                {
                                    var _ssoAnPriceVal = (float)_ssoAnPrice;
                                }

                                //TS
                                var _tsPrice = GenericAddons.FirstOrDefault(x => x.Code == "uk-mys-ts").Currencies.FirstOrDefault(x => x.Currency == "AUD").UnitAmount;
                                // "uk-mys-ts" is read in AUD.
                                if (_tsPrice != null)
                                {
                                    var _tsPriceVal = (float)_tsPrice;
                                }
                                // The "-an" variant of "uk-mys-ts" is read in AUD.
                                var _tsAnPrice = GenericAddons.FirstOrDefault(x => x.Code == "uk-mys-ts-an").Currencies.FirstOrDefault(x => x.Currency == "AUD").UnitAmount;
                                if (_tsAnPrice != null)
                                {
                                    var _tsAnPriceVal = (float)_tsAnPrice;
                                }

                                //Cont
                                var _contPrice = GenericAddons.FirstOrDefault(x => x.Code == "uk-mys-cont").Currencies.FirstOrDefault(x => x.Currency == "AUD").UnitAmount;
                                // "uk-mys-cont" is read in AUD.
                                if (_contPrice != null)
                                {
                                    var _contPriceVal = (float)_contPrice;
                                }
                                // The "-an" variant of "uk-mys-cont" is read in AUD.
                                var _contAnPrice = GenericAddons.FirstOrDefault(x => x.Code == "uk-mys-cont-an").Currencies.FirstOrDefault(x => x.Currency == "AUD").UnitAmount;
                                if (_contAnPrice != null)
                                {
                                    var _contAnPriceVal = (float)_contAnPrice;
                                }


                                //stor 
                                var _storPrice = GenericAddons.FirstOrDefault(x => x.Code == "uk-mys-stor").Tiers[0].Currencies.FirstOrDefault(x => x.Currency == "AUD").UnitAmount;
                                // The storage price comes from Tiers[0], the first pricing tier,
                                // not the add-on's own Currencies. A null or empty Tiers list
                                // throws before this check.
                                if (_storPrice != null)
                                {
                                    var _storPriceVal = (float)_storPrice;
                                }
                                // The "-an" storage record must also have at least one tier, and
                                // its first tier is read for AUD.
                                var _storAnPrice = GenericAddons.FirstOrDefault(x => x.Code == "uk-mys-stor-an").Tiers[0].Currencies.FirstOrDefault(x => x.Currency == "AUD").UnitAmount;
                                if (_storAnPrice != null)
                                {
                                    var _storAnPriceVal = (float)_storAnPrice;
                                }


                                //addOns
                                var _qboPrice = GenericAddons.FirstOrDefault(x => x.Code == "uk-mys-qbo").Currencies.FirstOrDefault(x => x.Currency == "AUD").UnitAmount;
                                // The qbo, qbd and xro amounts are read in AUD like the others.
                                if (_qboPrice != null)
                                {
                                    var _qboPriceVal = (float)_qboPrice;
                                }
                                // The "-an" variant of "uk-mys-qbo" is read in AUD.
                                var _qboAnPrice = GenericAddons.FirstOrDefault(x => x.Code == "uk-mys-qbo-an").Currencies.FirstOrDefault(x => x.Currency == "AUD").UnitAmount;
                                if (_qboAnPrice != null)
                                {
                                    var _qboAnPriceVal = (float)_qboAnPrice;
                                }
                                // "uk-mys-qbd" is read in AUD.
                                var _qbdPrice = GenericAddons.FirstOrDefault(x => x.Code == "uk-mys-qbd").Currencies.FirstOrDefault(x => x.Currency == "AUD").UnitAmount;
                                if (_qbdPrice != null)
                                {
                                    var _qbdPriceVal = (float)_qbdPrice;
                                }

                                // The "-an" variant of "uk-mys-qbd" is read in AUD.
                                var _qbdAnPrice = GenericAddons.FirstOrDefault(x => x.Code == "uk-mys-qbd-an").Currencies.FirstOrDefault(x => x.Currency == "AUD").UnitAmount;
                                if (_qbdAnPrice != null)
                                {
                                    var _qbdAnPriceVal = (float)_qbdAnPrice;
                                }

                                // "uk-mys-xro" is read in AUD.
                                var _xroPrice = GenericAddons.FirstOrDefault(x => x.Code == "uk-mys-xro").Currencies.FirstOrDefault(x => x.Currency == "AUD").UnitAmount;
                                if (_xroPrice != null)
                                {
                                    var _xroPriceVal = (float)_xroPrice;
                                }

                                // The "-an" variant of "uk-mys-xro" is the last lookup in this
                                // case.
                                var _xroAnPrice = GenericAddons.FirstOrDefault(x => x.Code == "uk-mys-xro-an").Currencies.FirstOrDefault(x => x.Currency == "AUD").UnitAmount;
                                if (_xroAnPrice != null)
                                {
                                    var _xroAnPriceVal = (float)_xroAnPrice;
                                }


                                // Leaving the switch here moves on to the engineer check and the
                                // add-on selection, which do not depend on the currency.
                                break;
                            }

                            //cad
                            case 2:
                            {
                                // The CAD case tests the industries in the same way as the AUD
                                // case.
                                if (Company.Industry.ToLower() == "builder")
                                {
                                    // In the CAD case, builder reads "uk-mys-a", the same record
                                    // as renovator and trade, whereas the AUD case reads
                                    // "uk-mys-s" for builder.
                                    var _stBasePrice = GenericAddons.FirstOrDefault(x => x.Code == "uk-mys-a").Currencies.FirstOrDefault(x => x.Currency == "CAD").UnitAmount;
                                    // The amount is converted only when the CAD entry has a
                                    // UnitAmount.
                                    if (_stBasePrice != null)
                                    {
                                        var _stBasePriceVal = (float)_stBasePrice;
                                    }
                                }
                                // The renovator test uses the same lower-cased comparison.
                                if (Company.Industry.ToLower() == "renovator")
                                {
                                    // Renovator reads "uk-mys-a" with the "CAD" currency string.
                                    var _aBasePrice = GenericAddons.FirstOrDefault(x => x.Code == "uk-mys-a").Currencies.FirstOrDefault(x => x.Currency == "CAD").UnitAmount;
                                    if (_aBasePrice != null)
                                    {
                                        var _aBasePriceVal = (float)_aBasePrice;
                                    }
                                }
                                // The trade test uses the same lower-cased comparison.
                                if (Company.Industry.ToLower() == "trade")
                                {
                                    // Trade shares the "uk-mys-a" CAD amount.
                                    var _eBasePrice = GenericAddons.FirstOrDefault(x => x.Code == "uk-mys-a").Currencies.FirstOrDefault(x => x.Currency == "CAD").UnitAmount;
                                    if (_eBasePrice != null)
                                    {
                                        var _eBasePriceVal = (float)_eBasePrice;
                                    }
                                }


                                // The second set of tests reads the "-an" variants.
                                if (Company.Industry.ToLower() == "builder")
                                {
                                    // Builder reads "uk-mys-a-an" here, again the record also used
                                    // by renovator and trade.
                                    var _stAnBasePrice = GenericAddons.FirstOrDefault(x => x.Code == "uk-mys-a-an").Currencies.FirstOrDefault(x => x.Currency == "CAD").UnitAmount;
                                    if (_stAnBasePrice != null)
                                    {
                                        var _stAnBasePriceVal = (float)_stAnBasePrice;
                                    }
                                }
                                // The renovator test repeats the one above for the "-an" code.
                                if (Company.Industry.ToLower() == "renovator")
                                {
                                    // Renovator reads "uk-mys-a-an" in CAD.
                                    var _aAnBasePrice = GenericAddons.FirstOrDefault(x => x.Code == "uk-mys-a-an").Currencies.FirstOrDefault(x => x.Currency == "CAD").UnitAmount;
                                    if (_aAnBasePrice != null)
                                    {
                                        var _aAnBasePriceVal = (float)_aAnBasePrice;
                                    }
                                }
                                // The trade test repeats the one above for the "-an" code.
                                if (Company.Industry.ToLower() == "trade")
                                {
                                    // Trade reads "uk-mys-a-an" in CAD.
                                    var _eAnBasePrice = GenericAddons.FirstOrDefault(x => x.Code == "uk-mys-a-an").Currencies.FirstOrDefault(x => x.Currency == "CAD").UnitAmount;
                                    if (_eAnBasePrice != null)
                                    {
                                        var _eAnBasePriceVal = (float)_eAnBasePrice;
                                    }
                                }


                                //Rep
                                var _repPrice = GenericAddons.FirstOrDefault(x => x.Code == "uk-mys-rep").Currencies.FirstOrDefault(x => x.Currency == "CAD").UnitAmount;
                                // From here on, every code must have a CAD entry whenever
                                // CountryID is 2. A catalogue that prices only some currencies
                                // fails for the ones it lacks.
                                if (_repPrice != null)
                                {
                                    var _repPriceVal = (float)_repPrice;
                                }
                                // The "-an" variant of "uk-mys-rep" is read in CAD.
                                var _repAnPrice = GenericAddons.FirstOrDefault(x => x.Code == "uk-mys-rep-an").Currencies.FirstOrDefault(x => x.Currency == "CAD").UnitAmount;
                                if (_repAnPrice != null)
                                {
                                    var _repAnPriceVal = (float)_repAnPrice;
                                }

                                //Frm
                                var _frmPrice = GenericAddons.FirstOrDefault(x => x.Code == "uk-mys-frm").Currencies.FirstOrDefault(x => x.Currency == "CAD").UnitAmount;
                                // "uk-mys-frm" is read in CAD.
                                if (_frmPrice != null)
                                {
                                    var _frmPriceVal = (float)_frmPrice;
                                }
                                // The "-an" variant of "uk-mys-frm" is read in CAD.
                                var _frmAnPrice = GenericAddons.FirstOrDefault(x => x.Code == "uk-mys-frm-an").Currencies.FirstOrDefault(x => x.Currency == "CAD").UnitAmount;
                                if (_frmAnPrice != null)
                                {
                                    var _frmAnPriceVal = (float)_frmAnPrice;
                                }

                                //PSC
                                var _pscPrice = GenericAddons.FirstOrDefault(x => x.Code == "uk-mys-psc").Currencies.FirstOrDefault(x => x.Currency == "CAD").UnitAmount;
                                // "uk-mys-psc" is read in CAD.
                                if (_pscPrice != null)
                                {
                                    var _pscPriceVal = (float)_pscPrice;
                                }
                                // The "-an" variant of "uk-mys-psc" is read in CAD.
                                var _pscAnPrice = GenericAddons.FirstOrDefault(x => x.Code == "uk-mys-psc-an").Currencies.FirstOrDefault(x => x.Currency == "CAD").UnitAmount;
                                if (_pscAnPrice != null)
                                {
                                    var _pscAnPriceVal = (float)_pscAnPrice;
                                }

                                //ass
                                var _assPrice = GenericAddons.FirstOrDefault(x => x.Code == "uk-mys-ass").Currencies.FirstOrDefault(x => x.Currency == "CAD").UnitAmount;
                                // "uk-mys-ass" is read in CAD.
                                if (_assPrice != null)
                                {
                                    var _assPriceVal = (float)_assPrice;
                                }
                                // The "-an" variant of "uk-mys-ass" is read in CAD.
                                var _assAnPrice = GenericAddons.FirstOrDefault(x => x.Code == "uk-mys-ass-an").Currencies.FirstOrDefault(x => x.Currency == "CAD").UnitAmount;
                                if (_assAnPrice != null)
                                {
                                    var _assAnPriceVal = (float)_assAnPrice;
                                }

                                //Adinv
                                var _adinvPrice = GenericAddons.FirstOrDefault(x => x.Code == "uk-mys-adinv").Currencies.FirstOrDefault(x => x.Currency == "CAD").UnitAmount;
                                // "uk-mys-adinv" is read in CAD.
                                if (_adinvPrice != null)
                                {
                                    var _adinvPriceVal = (float)_adinvPrice;
                                }
                                // The "-an" variant of "uk-mys-adinv" is read in CAD.
                                var _adinvAnPrice = GenericAddons.FirstOrDefault(x => x.Code == "uk-mys-adinv-an").Currencies.FirstOrDefault(x => x.Currency == "CAD").UnitAmount;
                                if (_adinvAnPrice != null)
                                {
                                    var _adinvAnPriceVal = (float)_adinvAnPrice;
                                }

                                //Est
                                var _estPrice = GenericAddons.FirstOrDefault(x => x.Code == "uk-mys-est").Currencies.FirstOrDefault(x => x.Currency == "CAD").UnitAmount;
                                // "uk-mys-est" is read in CAD.
                                if (_estPrice != null)
                                {
                                    var _estPriceVal = (float)_estPrice;
                                }
                                // The "-an" variant of "uk-mys-est" is read in CAD.
                                var _estAnPrice = GenericAddons.FirstOrDefault(x => x.Code == "uk-mys-est-an").Currencies.FirstOrDefault(x => x.Currency == "CAD").UnitAmount;
                                if (_estAnPrice != null)
                                {
                                    var _estAnPriceVal = (float)_estAnPrice;
                                }
                                //Job
                                var _jobPrice = GenericAddons.FirstOrDefault(x => x.Code == "uk-mys-job").Currencies.FirstOrDefault(x => x.Currency == "CAD").UnitAmount;
                                // "uk-mys-job" is read in CAD.
                                if (_jobPrice != null)
                                {
                                    var _jobPriceVal = (float)_jobPrice;
                                }
                                // The "-an" variant of "uk-mys-job" is read in CAD.
                                var _jobAnPrice = GenericAddons.FirstOrDefault(x => x.Code == "uk-mys-job-an").Currencies.FirstOrDefault(x => x.Currency == "CAD").UnitAmount;
                                if (_jobAnPrice != null)
                                {
                                    var _jobAnPriceVal = (float)_jobAnPrice;
                                }

                                //Inv
                                var _invPrice = GenericAddons.FirstOrDefault(x => x.Code == "uk-mys-inv").Currencies.FirstOrDefault(x => x.Currency == "CAD").UnitAmount;
                                // "uk-mys-inv" is read in CAD.
                                if (_invPrice != null)
                                {
                                    var _invPriceVal = (float)_invPrice;
                                }
                                // The "-an" variant of "uk-mys-inv" is read in CAD.
                                var _invAnPrice = GenericAddons.FirstOrDefault(x => x.Code == "uk-mys-inv-an").Currencies.FirstOrDefault(x => x.Currency == "CAD").UnitAmount;
                                if (_invAnPrice != null)
                                {
                                    var _invAnPriceVal = (float)_invAnPrice;
                                }

                                //Prj
                                var _prjPrice = GenericAddons.FirstOrDefault(x => x.Code == "uk-mys-prj").Currencies.FirstOrDefault(x => x.Currency == "CAD").UnitAmount;
                                // "uk-mys-prj" is read in CAD.
                                if (_prjPrice != null)
                                {
                                    var _prjPriceVal = (float)_prjPrice;
                                }
                                // The "-an" variant of "uk-mys-prj" is read in CAD.
                                var _prjAnPrice = GenericAddons.FirstOrDefault(x => x.Code == "uk-mys-prj-an").Currencies.FirstOrDefault(x => x.Currency == "CAD").UnitAmount;
                                if (_prjAnPrice != null)
                                {
                                    var _prjAnPriceVal = (float)_prjAnPrice;
                                }

                                //CP
                                var _cmPrice = GenericAddons.FirstOrDefault(x => x.Code == "uk-mys-cp").Currencies.FirstOrDefault(x => x.Currency == "CAD").UnitAmount;
                                // "uk-mys-cp" is read in CAD.
                                if (_cmPrice != null)
                                {
                                    var _cmPriceVal = (float)_cmPrice;
                                }
                                // The "-an" variant of "uk-mys-cp" is read in CAD.
                                var _cmAnPrice = GenericAddons.FirstOrDefault(x => x.Code == "uk-mys-cp-an").Currencies.FirstOrDefault(x => x.Currency == "CAD").UnitAmount;
                                if (_cmAnPrice != null)
                                {
                                    var _cmAnPriceVal = (float)_cmAnPrice;
                                }

                                //OM
                                var _omPrice = GenericAddons.FirstOrDefault(x => x.Code == "uk-mys-om").Currencies.FirstOrDefault(x => x.Currency == "CAD").UnitAmount;
                                // "uk-mys-om" is read in CAD.
                                if (_omPrice != null)
                                {
                                    var _omPriceVal = (float)_omPrice;
                                }
                                // The "-an" variant of "uk-mys-om" is read in CAD.
                                var _omAnPrice = GenericAddons.FirstOrDefault(x => x.Code == "uk-mys-om-an").Currencies.FirstOrDefault(x => x.Currency == "CAD").UnitAmount;
                                if (_omAnPrice != null)
                                {
                                    var _omAnPriceVal = (float)_omAnPrice;
                                }
                                //sso
                                var _ssoPrice = GenericAddons.FirstOrDefault(x => x.Code == "uk-mys-sso").Currencies.FirstOrDefault(x => x.Currency == "CAD").UnitAmount;
                                // "uk-mys-sso" is read in CAD.
                                if (_ssoPrice != null)
                                {
                                    var _ssoPriceVal = (float)_ssoPrice;
                                }
                                // The "-an" variant of "uk-mys-sso" is read in CAD.
                                var _ssoAnPrice = GenericAddons.FirstOrDefault(x => x.Code == "uk-mys-sso-an").Currencies.FirstOrDefault(x => x.Currency == "CAD").UnitAmount;
                                if (_ssoAnPrice != null)
                                {
                                    var _ssoAnPriceVal = (float)_ssoAnPrice;
                                }

                                //TS
                                var _tsPrice = GenericAddons.FirstOrDefault(x => x.Code == "uk-mys-ts").Currencies.FirstOrDefault(x => x.Currency == "CAD").UnitAmount;
                                // "uk-mys-ts" is read in CAD.
                                if (_tsPrice != null)
                                {
                                    var _tsPriceVal = (float)_tsPrice;
                                }
                                // The "-an" variant of "uk-mys-ts" is read in CAD.
                                var _tsAnPrice = GenericAddons.FirstOrDefault(x => x.Code == "uk-mys-ts-an").Currencies.FirstOrDefault(x => x.Currency == "CAD").UnitAmount;
                                if (_tsAnPrice != null)
                                {
                                    var _tsAnPriceVal = (float)_tsAnPrice;
                                }

                                //Cont
                                var _contPrice = GenericAddons.FirstOrDefault(x => x.Code == "uk-mys-cont").Currencies.FirstOrDefault(x => x.Currency == "CAD").UnitAmount;
                                // "uk-mys-cont" is read in CAD.
                                if (_contPrice != null)
                                {
                                    var _contPriceVal = (float)_contPrice;
                                }
                                // The "-an" variant of "uk-mys-cont" is read in CAD.
                                var _contAnPrice = GenericAddons.FirstOrDefault(x => x.Code == "uk-mys-cont-an").Currencies.FirstOrDefault(x => x.Currency == "CAD").UnitAmount;
                                if (_contAnPrice != null)
                                {
                                    var _contAnPriceVal = (float)_contAnPrice;
                                }


                                //stor 
                                var _storPrice = GenericAddons.FirstOrDefault(x => x.Code == "uk-mys-stor").Tiers[0].Currencies.FirstOrDefault(x => x.Currency == "CAD").UnitAmount;
                                // The storage price is read from the first tier, as in the AUD
                                // case.
                                if (_storPrice != null)
                                {
                                    var _storPriceVal = (float)_storPrice;
                                }
                                // The "-an" storage record's first tier must list a CAD entry.
                                var _storAnPrice = GenericAddons.FirstOrDefault(x => x.Code == "uk-mys-stor-an").Tiers[0].Currencies.FirstOrDefault(x => x.Currency == "CAD").UnitAmount;
                                if (_storAnPrice != null)
                                {
                                    var _storAnPriceVal = (float)_storAnPrice;
                                }


                                //addOns
                                var _qboPrice = GenericAddons.FirstOrDefault(x => x.Code == "uk-mys-qbo").Currencies.FirstOrDefault(x => x.Currency == "CAD").UnitAmount;
                                // "uk-mys-qbo" is read in CAD.
                                if (_qboPrice != null)
                                {
                                    var _qboPriceVal = (float)_qboPrice;
                                }
                                // The "-an" variant of "uk-mys-qbo" is read in CAD.
                                var _qboAnPrice = GenericAddons.FirstOrDefault(x => x.Code == "uk-mys-qbo-an").Currencies.FirstOrDefault(x => x.Currency == "CAD").UnitAmount;
                                if (_qboAnPrice != null)
                                {
                                    var _qboAnPriceVal = (float)_qboAnPrice;
                                }
                                // "uk-mys-qbd" is read in CAD.
                                var _qbdPrice = GenericAddons.FirstOrDefault(x => x.Code == "uk-mys-qbd").Currencies.FirstOrDefault(x => x.Currency == "CAD").UnitAmount;
                                if (_qbdPrice != null)
                                {
                                    var _qbdPriceVal = (float)_qbdPrice;
                                }

                                // The "-an" variant of "uk-mys-qbd" is read in CAD.
                                var _qbdAnPrice = GenericAddons.FirstOrDefault(x => x.Code == "uk-mys-qbd-an").Currencies.FirstOrDefault(x => x.Currency == "CAD").UnitAmount;
                                if (_qbdAnPrice != null)
                                {
                                    var _qbdAnPriceVal = (float)_qbdAnPrice;
                                }

                                // "uk-mys-xro" is read in CAD.
                                var _xroPrice = GenericAddons.FirstOrDefault(x => x.Code == "uk-mys-xro").Currencies.FirstOrDefault(x => x.Currency == "CAD").UnitAmount;
                                if (_xroPrice != null)
                                {
                                    var _xroPriceVal = (float)_xroPrice;
                                }

                                // The "-an" variant of "uk-mys-xro" is read in CAD.
                                var _xroAnPrice = GenericAddons.FirstOrDefault(x => x.Code == "uk-mys-xro-an").Currencies.FirstOrDefault(x => x.Currency == "CAD").UnitAmount;
                                if (_xroAnPrice != null)
                                {
                                    var _xroAnPriceVal = (float)_xroAnPrice;
                                }
                                // This ends the CAD case.
                                break;
                            }

                            //usd
                            case 3:
                            {
                                // The USD case has the same layout as the CAD case.
                                if (Company.Industry.ToLower() == "builder")
                                {
                                    // In USD, builder also reads "uk-mys-a".
                                    var _stBasePrice = GenericAddons.FirstOrDefault(x => x.Code == "uk-mys-a").Currencies.FirstOrDefault(x => x.Currency == "USD").UnitAmount;
                                    if (_stBasePrice != null)
                                    {
                                        var _stBasePriceVal = (float)_stBasePrice;
                                    }
                                }
                                // The renovator test uses the same lower-cased comparison.
                                if (Company.Industry.ToLower() == "renovator")
                                {
                                    // Renovator reads "uk-mys-a" in USD.
                                    var _aBasePrice = GenericAddons.FirstOrDefault(x => x.Code == "uk-mys-a").Currencies.FirstOrDefault(x => x.Currency == "USD").UnitAmount;
                                    if (_aBasePrice != null)
                                    {
                                        var _aBasePriceVal = (float)_aBasePrice;
                                    }
                                }
                                // The trade test uses the same lower-cased comparison.
                                if (Company.Industry.ToLower() == "trade")
                                {
                                    // Trade reads "uk-mys-a" in USD.
                                    var _eBasePrice = GenericAddons.FirstOrDefault(x => x.Code == "uk-mys-a").Currencies.FirstOrDefault(x => x.Currency == "USD").UnitAmount;
                                    if (_eBasePrice != null)
                                    {
                                        var _eBasePriceVal = (float)_eBasePrice;
                                    }
                                }
                                // The "-an" tests follow directly, with no blank gap in this case.
                                if (Company.Industry.ToLower() == "builder")
                                {
                                    // Builder reads "uk-mys-a-an" in USD.
                                    var _stAnBasePrice = GenericAddons.FirstOrDefault(x => x.Code == "uk-mys-a-an").Currencies.FirstOrDefault(x => x.Currency == "USD").UnitAmount;
                                    if (_stAnBasePrice != null)
                                    {
                                        var _stAnBasePriceVal = (float)_stAnBasePrice;
                                    }
                                }
                                // The renovator test repeats the one above for the "-an" code.
                                if (Company.Industry.ToLower() == "renovator")
                                {
                                    // Renovator reads "uk-mys-a-an" in USD.
                                    var _aAnBasePrice = GenericAddons.FirstOrDefault(x => x.Code == "uk-mys-a-an").Currencies.FirstOrDefault(x => x.Currency == "USD").UnitAmount;
                                    if (_aAnBasePrice != null)
                                    {
                                        var _aAnBasePriceVal = (float)_aAnBasePrice;
                                    }
                                }
                                // The trade test repeats the one above for the "-an" code.
                                if (Company.Industry.ToLower() == "trade")
                                {
                                    // Trade reads "uk-mys-a-an" in USD.
                                    var _eAnBasePrice = GenericAddons.FirstOrDefault(x => x.Code == "uk-mys-a-an").Currencies.FirstOrDefault(x => x.Currency == "USD").UnitAmount;
                                    if (_eAnBasePrice != null)
                                    {
                                        var _eAnBasePriceVal = (float)_eAnBasePrice;
                                    }
                                }


                                //Rep
                                var _repPrice = GenericAddons.FirstOrDefault(x => x.Code == "uk-mys-rep").Currencies.FirstOrDefault(x => x.Currency == "USD").UnitAmount;
                                // Every code read from here on needs a USD entry when CountryID is
                                // 3.
                                if (_repPrice != null)
                                {
                                    var _repPriceVal = (float)_repPrice;
                                }
                                // The "-an" variant of "uk-mys-rep" is read in USD.
                                var _repAnPrice = GenericAddons.FirstOrDefault(x => x.Code == "uk-mys-rep-an").Currencies.FirstOrDefault(x => x.Currency == "USD").UnitAmount;
                                if (_repAnPrice != null)
                                {
                                    var _repAnPriceVal = (float)_repAnPrice;
                                }

                                //Frm
                                var _frmPrice = GenericAddons.FirstOrDefault(x => x.Code == "uk-mys-frm").Currencies.FirstOrDefault(x => x.Currency == "USD").UnitAmount;
                                // "uk-mys-frm" is read in USD.
                                if (_frmPrice != null)
                                {
                                    var _frmPriceVal = (float)_frmPrice;
                                }
                                // The "-an" variant of "uk-mys-frm" is read in USD.
                                var _frmAnPrice = GenericAddons.FirstOrDefault(x => x.Code == "uk-mys-frm-an").Currencies.FirstOrDefault(x => x.Currency == "USD").UnitAmount;
                                if (_frmAnPrice != null)
                                {
                                    var _frmAnPriceVal = (float)_frmAnPrice;
                                }

                                //PSC
                                var _pscPrice = GenericAddons.FirstOrDefault(x => x.Code == "uk-mys-psc").Currencies.FirstOrDefault(x => x.Currency == "USD").UnitAmount;
                                // "uk-mys-psc" is read in USD.
                                if (_pscPrice != null)
                                {
                                    var _pscPriceVal = (float)_pscPrice;
                                }
                                // The "-an" variant of "uk-mys-psc" is read in USD.
                                var _pscAnPrice = GenericAddons.FirstOrDefault(x => x.Code == "uk-mys-psc-an").Currencies.FirstOrDefault(x => x.Currency == "USD").UnitAmount;
                                if (_pscAnPrice != null)
                                {
                                    var _pscAnPriceVal = (float)_pscAnPrice;
                                }

                                //ass
                                var _assPrice = GenericAddons.FirstOrDefault(x => x.Code == "uk-mys-ass").Currencies.FirstOrDefault(x => x.Currency == "USD").UnitAmount;
                                // "uk-mys-ass" is read in USD.
                                if (_assPrice != null)
                                {
                                    var _assPriceVal = (float)_assPrice;
                                }
                                // The "-an" variant of "uk-mys-ass" is read in USD.
                                var _assAnPrice = GenericAddons.FirstOrDefault(x => x.Code == "uk-mys-ass-an").Currencies.FirstOrDefault(x => x.Currency == "USD").UnitAmount;
                                if (_assAnPrice != null)
                                {
                                    var _assAnPriceVal = (float)_assAnPrice;
                                }

                                //Adinv
                                var _adinvPrice = GenericAddons.FirstOrDefault(x => x.Code == "uk-mys-adinv").Currencies.FirstOrDefault(x => x.Currency == "USD").UnitAmount;
                                // "uk-mys-adinv" is read in USD.
                                if (_adinvPrice != null)
                                {
                                    var _adinvPriceVal = (float)_adinvPrice;
                                }
                                // The "-an" variant of "uk-mys-adinv" is read in USD.
                                var _adinvAnPrice = GenericAddons.FirstOrDefault(x => x.Code == "uk-mys-adinv-an").Currencies.FirstOrDefault(x => x.Currency == "USD").UnitAmount;
                                if (_adinvAnPrice != null)
                                {
                                    var _adinvAnPriceVal = (float)_adinvAnPrice;
                                }

                                //Est
                                var _estPrice = GenericAddons.FirstOrDefault(x => x.Code == "uk-mys-est").Currencies.FirstOrDefault(x => x.Currency == "USD").UnitAmount;
                                // "uk-mys-est" is read in USD.
                                if (_estPrice != null)
                                {
                                    var _estPriceVal = (float)_estPrice;
                                }
                                // The "-an" variant of "uk-mys-est" is read in USD.
                                var _estAnPrice = GenericAddons.FirstOrDefault(x => x.Code == "uk-mys-est-an").Currencies.FirstOrDefault(x => x.Currency == "USD").UnitAmount;
                                if (_estAnPrice != null)
                                {
                                    var _estAnPriceVal = (float)_estAnPrice;
                                }
                                //Job
                                var _jobPrice = GenericAddons.FirstOrDefault(x => x.Code == "uk-mys-job").Currencies.FirstOrDefault(x => x.Currency == "USD").UnitAmount;
                                // "uk-mys-job" is read in USD.
                                if (_jobPrice != null)
                                {
                                    var _jobPriceVal = (float)_jobPrice;
                                }
                                // The "-an" variant of "uk-mys-job" is read in USD.
                                var _jobAnPrice = GenericAddons.FirstOrDefault(x => x.Code == "uk-mys-job-an").Currencies.FirstOrDefault(x => x.Currency == "USD").UnitAmount;
                                if (_jobAnPrice != null)
                                {
                                    var _jobAnPriceVal = (float)_jobAnPrice;
                                }

                                //Inv
                                var _invPrice = GenericAddons.FirstOrDefault(x => x.Code == "uk-mys-inv").Currencies.FirstOrDefault(x => x.Currency == "USD").UnitAmount;
                                // "uk-mys-inv" is read in USD.
                                if (_invPrice != null)
                                {
                                    var _invPriceVal = (float)_invPrice;
                                }
                                // The "-an" variant of "uk-mys-inv" is read in USD.
                                var _invAnPrice = GenericAddons.FirstOrDefault(x => x.Code == "uk-mys-inv-an").Currencies.FirstOrDefault(x => x.Currency == "USD").UnitAmount;
                                if (_invAnPrice != null)
                                {
                                    var _invAnPriceVal = (float)_invAnPrice;
                                }

                                //Prj
                                var _prjPrice = GenericAddons.FirstOrDefault(x => x.Code == "uk-mys-prj").Currencies.FirstOrDefault(x => x.Currency == "USD").UnitAmount;
                                // "uk-mys-prj" is read in USD.
                                if (_prjPrice != null)
                                {
                                    var _prjPriceVal = (float)_prjPrice;
                                }
                                // The "-an" variant of "uk-mys-prj" is read in USD.
                                var _prjAnPrice = GenericAddons.FirstOrDefault(x => x.Code == "uk-mys-prj-an").Currencies.FirstOrDefault(x => x.Currency == "USD").UnitAmount;
                                if (_prjAnPrice != null)
                                {
                                    var _prjAnPriceVal = (float)_prjAnPrice;
                                }

                                //CP
                                var _cmPrice = GenericAddons.FirstOrDefault(x => x.Code == "uk-mys-cp").Currencies.FirstOrDefault(x => x.Currency == "USD").UnitAmount;
                                // "uk-mys-cp" is read in USD.
                                if (_cmPrice != null)
                                {
                                    var _cmPriceVal = (float)_cmPrice;
                                }
                                // The "-an" variant of "uk-mys-cp" is read in USD.
                                var _cmAnPrice = GenericAddons.FirstOrDefault(x => x.Code == "uk-mys-cp-an").Currencies.FirstOrDefault(x => x.Currency == "USD").UnitAmount;
                                if (_cmAnPrice != null)
                                {
                                    var _cmAnPriceVal = (float)_cmAnPrice;
                                }

                                //OM
                                var _omPrice = GenericAddons.FirstOrDefault(x => x.Code == "uk-mys-om").Currencies.FirstOrDefault(x => x.Currency == "USD").UnitAmount;
                                // "uk-mys-om" is read in USD.
                                if (_omPrice != null)
                                {
                                    var _omPriceVal = (float)_omPrice;
                                }
                                // The "-an" variant of "uk-mys-om" is read in USD.
                                var _omAnPrice = GenericAddons.FirstOrDefault(x => x.Code == "uk-mys-om-an").Currencies.FirstOrDefault(x => x.Currency == "USD").UnitAmount;
                                if (_omAnPrice != null)
                                {
                                    var _omAnPriceVal = (float)_omAnPrice;
                                }
                                //sso
                                var _ssoPrice = GenericAddons.FirstOrDefault(x => x.Code == "uk-mys-sso").Currencies.FirstOrDefault(x => x.Currency == "USD").UnitAmount;
                                // "uk-mys-sso" is read in USD.
                                if (_ssoPrice != null)
                                {
                                    var _ssoPriceVal = (float)_ssoPrice;
                                }
                                // The "-an" variant of "uk-mys-sso" is read in USD.
                                var _ssoAnPrice = GenericAddons.FirstOrDefault(x => x.Code == "uk-mys-sso-an").Currencies.FirstOrDefault(x => x.Currency == "USD").UnitAmount;
                                if (_ssoAnPrice != null)
                                {
                                    var _ssoAnPriceVal = (float)_ssoAnPrice;
                                }

                                //TS
                                var _tsPrice = GenericAddons.FirstOrDefault(x => x.Code == "uk-mys-ts").Currencies.FirstOrDefault(x => x.Currency == "USD").UnitAmount;
                                // "uk-mys-ts" is read in USD.
                                if (_tsPrice != null)
                                {
                                    var _tsPriceVal = (float)_tsPrice;
                                }
                                // The "-an" variant of "uk-mys-ts" is read in USD.
                                var _tsAnPrice = GenericAddons.FirstOrDefault(x => x.Code == "uk-mys-ts-an").Currencies.FirstOrDefault(x => x.Currency == "USD").UnitAmount;
                                if (_tsAnPrice != null)
                                {
                                    var _tsAnPriceVal = (float)_tsAnPrice;
                                }

                                //Cont
                                var _contPrice = GenericAddons.FirstOrDefault(x => x.Code == "uk-mys-cont").Currencies.FirstOrDefault(x => x.Currency == "USD").UnitAmount;
                                // "uk-mys-cont" is read in USD.
                                if (_contPrice != null)
                                {
                                    var _contPriceVal = (float)_contPrice;
                                }
                                // The "-an" variant of "uk-mys-cont" is read in USD.
                                var _contAnPrice = GenericAddons.FirstOrDefault(x => x.Code == "uk-mys-cont-an").Currencies.FirstOrDefault(x => x.Currency == "USD").UnitAmount;
                                if (_contAnPrice != null)
                                {
                                    var _contAnPriceVal = (float)_contAnPrice;
                                }


                                //stor 
                                var _storPrice = GenericAddons.FirstOrDefault(x => x.Code == "uk-mys-stor").Tiers[0].Currencies.FirstOrDefault(x => x.Currency == "USD").UnitAmount;
                                // The storage price is read from Tiers[0] with the "USD" currency
                                // string.
                                if (_storPrice != null)
                                {
                                    var _storPriceVal = (float)_storPrice;
                                }
                                // The "-an" storage record is read through its first tier in USD.
                                var _storAnPrice = GenericAddons.FirstOrDefault(x => x.Code == "uk-mys-stor-an").Tiers[0].Currencies.FirstOrDefault(x => x.Currency == "USD").UnitAmount;
                                if (_storAnPrice != null)
                                {
                                    var _storAnPriceVal = (float)_storAnPrice;
                                }


                                //addOns
                                var _qboPrice = GenericAddons.FirstOrDefault(x => x.Code == "uk-mys-qbo").Currencies.FirstOrDefault(x => x.Currency == "USD").UnitAmount;
                                // "uk-mys-qbo" is read in USD.
                                if (_qboPrice != null)
                                {
                                    var _qboPriceVal = (float)_qboPrice;
                                }
                                // The "-an" variant of "uk-mys-qbo" is read in USD.
                                var _qboAnPrice = GenericAddons.FirstOrDefault(x => x.Code == "uk-mys-qbo-an").Currencies.FirstOrDefault(x => x.Currency == "USD").UnitAmount;
                                if (_qboAnPrice != null)
                                {
                                    var _qboAnPriceVal = (float)_qboAnPrice;
                                }
                                // "uk-mys-qbd" is read in USD.
                                var _qbdPrice = GenericAddons.FirstOrDefault(x => x.Code == "uk-mys-qbd").Currencies.FirstOrDefault(x => x.Currency == "USD").UnitAmount;
                                if (_qbdPrice != null)
                                {
                                    var _qbdPriceVal = (float)_qbdPrice;
                                }

                                // The "-an" variant of "uk-mys-qbd" is read in USD.
                                var _qbdAnPrice = GenericAddons.FirstOrDefault(x => x.Code == "uk-mys-qbd-an").Currencies.FirstOrDefault(x => x.Currency == "USD").UnitAmount;
                                if (_qbdAnPrice != null)
                                {
                                    var _qbdAnPriceVal = (float)_qbdAnPrice;
                                }

                                // "uk-mys-xro" is read in USD.
                                var _xroPrice = GenericAddons.FirstOrDefault(x => x.Code == "uk-mys-xro").Currencies.FirstOrDefault(x => x.Currency == "USD").UnitAmount;
                                if (_xroPrice != null)
                                {
                                    var _xroPriceVal = (float)_xroPrice;
                                }

                                // The "-an" variant of "uk-mys-xro" is read in USD.
                                var _xroAnPrice = GenericAddons.FirstOrDefault(x => x.Code == "uk-mys-xro-an").Currencies.FirstOrDefault(x => x.Currency == "USD").UnitAmount;
                                if (_xroAnPrice != null)
                                {
                                    var _xroAnPriceVal = (float)_xroAnPrice;
                                }
                                // This ends the USD case.
                                break;
                            }

                            //gbp
                            case 4:
                            {
                                // The GBP case has the same layout as the CAD and USD cases.
                                if (Company.Industry.ToLower() == "builder")
                                {
                                    // In GBP, builder also reads "uk-mys-a".
                                    var _stBasePrice = GenericAddons.FirstOrDefault(x => x.Code == "uk-mys-a").Currencies.FirstOrDefault(x => x.Currency == "GBP").UnitAmount;
                                    if (_stBasePrice != null)
                                    {
                                        var _stBasePriceVal = (float)_stBasePrice;
                                    }
                                }
                                // The renovator test uses the same lower-cased comparison.
                                if (Company.Industry.ToLower() == "renovator")
                                {
                                    // Renovator reads "uk-mys-a" in GBP.
                                    var _aBasePrice = GenericAddons.FirstOrDefault(x => x.Code == "uk-mys-a").Currencies.FirstOrDefault(x => x.Currency == "GBP").UnitAmount;
                                    if (_aBasePrice != null)
                                    {
                                        var _aBasePriceVal = (float)_aBasePrice;
                                    }
                                }
                                // The trade test uses the same lower-cased comparison.
                                if (Company.Industry.ToLower() == "trade")
                                {
                                    // Trade reads "uk-mys-a" in GBP.
                                    var _eBasePrice = GenericAddons.FirstOrDefault(x => x.Code == "uk-mys-a").Currencies.FirstOrDefault(x => x.Currency == "GBP").UnitAmount;
                                    if (_eBasePrice != null)
                                    {
                                        var _eBasePriceVal = (float)_eBasePrice;
                                    }
                                }


                                // The second set of tests reads the "-an" variants.
                                if (Company.Industry.ToLower() == "builder")
                                {
                                    // Builder reads "uk-mys-a-an" in GBP.
                                    var _stAnBasePrice = GenericAddons.FirstOrDefault(x => x.Code == "uk-mys-a-an").Currencies.FirstOrDefault(x => x.Currency == "GBP").UnitAmount;
                                    if (_stAnBasePrice != null)
                                    {
                                        var _stAnBasePriceVal = (float)_stAnBasePrice;
                                    }
                                }
                                // The renovator test repeats the one above for the "-an" code.
                                if (Company.Industry.ToLower() == "renovator")
                                {
                                    // Renovator reads "uk-mys-a-an" in GBP.
                                    var _aAnBasePrice = GenericAddons.FirstOrDefault(x => x.Code == "uk-mys-a-an").Currencies.FirstOrDefault(x => x.Currency == "GBP").UnitAmount;
                                    if (_aAnBasePrice != null)
                                    {
                                        var _aAnBasePriceVal = (float)_aAnBasePrice;
                                    }
                                }
                                // The trade test repeats the one above for the "-an" code.
                                if (Company.Industry.ToLower() == "trade")
                                {
                                    // Trade reads "uk-mys-a-an" in GBP.
                                    var _eAnBasePrice = GenericAddons.FirstOrDefault(x => x.Code == "uk-mys-a-an").Currencies.FirstOrDefault(x => x.Currency == "GBP").UnitAmount;
                                    if (_eAnBasePrice != null)
                                    {
                                        var _eAnBasePriceVal = (float)_eAnBasePrice;
                                    }
                                }


                                //Rep
                                var _repPrice = GenericAddons.FirstOrDefault(x => x.Code == "uk-mys-rep").Currencies.FirstOrDefault(x => x.Currency == "GBP").UnitAmount;
                                // Every code read from here on needs a GBP entry when CountryID is
                                // 4.
                                if (_repPrice != null)
                                {
                                    var _repPriceVal = (float)_repPrice;
                                }
                                // The "-an" variant of "uk-mys-rep" is read in GBP.
                                var _repAnPrice = GenericAddons.FirstOrDefault(x => x.Code == "uk-mys-rep-an").Currencies.FirstOrDefault(x => x.Currency == "GBP").UnitAmount;
                                if (_repAnPrice != null)
                                {
                                    var _repAnPriceVal = (float)_repAnPrice;
                                }

                                //Frm
                                var _frmPrice = GenericAddons.FirstOrDefault(x => x.Code == "uk-mys-frm").Currencies.FirstOrDefault(x => x.Currency == "GBP").UnitAmount;
                                // "uk-mys-frm" is read in GBP.
                                if (_frmPrice != null)
                                {
                                    var _frmPriceVal = (float)_frmPrice;
                                }
                                // The "-an" variant of "uk-mys-frm" is read in GBP.
                                var _frmAnPrice = GenericAddons.FirstOrDefault(x => x.Code == "uk-mys-frm-an").Currencies.FirstOrDefault(x => x.Currency == "GBP").UnitAmount;
                                if (_frmAnPrice != null)
                                {
                                    var _frmAnPriceVal = (float)_frmAnPrice;
                                }

                                //PSC
                                var _pscPrice = GenericAddons.FirstOrDefault(x => x.Code == "uk-mys-psc").Currencies.FirstOrDefault(x => x.Currency == "GBP").UnitAmount;
                                // "uk-mys-psc" is read in GBP.
                                if (_pscPrice != null)
                                {
                                    var _pscPriceVal = (float)_pscPrice;
                                }
                                // The "-an" variant of "uk-mys-psc" is read in GBP.
                                var _pscAnPrice = GenericAddons.FirstOrDefault(x => x.Code == "uk-mys-psc-an").Currencies.FirstOrDefault(x => x.Currency == "GBP").UnitAmount;
                                if (_pscAnPrice != null)
                                {
                                    var _pscAnPriceVal = (float)_pscAnPrice;
                                }

                                //ass
                                var _assPrice = GenericAddons.FirstOrDefault(x => x.Code == "uk-mys-ass").Currencies.FirstOrDefault(x => x.Currency == "GBP").UnitAmount;
                                // "uk-mys-ass" is read in GBP.
                                if (_assPrice != null)
                                {
                                    var _assPriceVal = (float)_assPrice;
                                }
                                // The "-an" variant of "uk-mys-ass" is read in GBP.
                                var _assAnPrice = GenericAddons.FirstOrDefault(x => x.Code == "uk-mys-ass-an").Currencies.FirstOrDefault(x => x.Currency == "GBP").UnitAmount;
                                if (_assAnPrice != null)
                                {
                                    var _assAnPriceVal = (float)_assAnPrice;
                                }

                                //Adinv
                                var _adinvPrice = GenericAddons.FirstOrDefault(x => x.Code == "uk-mys-adinv").Currencies.FirstOrDefault(x => x.Currency == "GBP").UnitAmount;
                                // "uk-mys-adinv" is read in GBP.
                                if (_adinvPrice != null)
                                {
                                    var _adinvPriceVal = (float)_adinvPrice;
                                }
                                // The "-an" variant of "uk-mys-adinv" is read in GBP.
                                var _adinvAnPrice = GenericAddons.FirstOrDefault(x => x.Code == "uk-mys-adinv-an").Currencies.FirstOrDefault(x => x.Currency == "GBP").UnitAmount;
                                if (_adinvAnPrice != null)
                                {
                                    var _adinvAnPriceVal = (float)_adinvAnPrice;
                                }

                                //Est
                                var _estPrice = GenericAddons.FirstOrDefault(x => x.Code == "uk-mys-est").Currencies.FirstOrDefault(x => x.Currency == "GBP").UnitAmount;
                                // "uk-mys-est" is read in GBP.
                                if (_estPrice != null)
                                {
                                    var _estPriceVal = (float)_estPrice;
                                }
                                // The "-an" variant of "uk-mys-est" is read in GBP.
                                var _estAnPrice = GenericAddons.FirstOrDefault(x => x.Code == "uk-mys-est-an").Currencies.FirstOrDefault(x => x.Currency == "GBP").UnitAmount;
                                if (_estAnPrice != null)
                                {
                                    var _estAnPriceVal = (float)_estAnPrice;
                                }
                                //Job
                                var _jobPrice = GenericAddons.FirstOrDefault(x => x.Code == "uk-mys-job").Currencies.FirstOrDefault(x => x.Currency == "GBP").UnitAmount;
                                // "uk-mys-job" is read in GBP.
                                if (_jobPrice != null)
                                {
                                    var _jobPriceVal = (float)_jobPrice;
                                }
                                // The "-an" variant of "uk-mys-job" is read in GBP.
                                var _jobAnPrice = GenericAddons.FirstOrDefault(x => x.Code == "uk-mys-job-an").Currencies.FirstOrDefault(x => x.Currency == "GBP").UnitAmount;
                                if (_jobAnPrice != null)
                                {
                                    var _jobAnPriceVal = (float)_jobAnPrice;
                                }

                                //Inv
                                var _invPrice = GenericAddons.FirstOrDefault(x => x.Code == "uk-mys-inv").Currencies.FirstOrDefault(x => x.Currency == "GBP").UnitAmount;
                                // "uk-mys-inv" is read in GBP.
                                if (_invPrice != null)
                                {
                                    var _invPriceVal = (float)_invPrice;
                                }
                                // The "-an" variant of "uk-mys-inv" is read in GBP.
                                var _invAnPrice = GenericAddons.FirstOrDefault(x => x.Code == "uk-mys-inv-an").Currencies.FirstOrDefault(x => x.Currency == "GBP").UnitAmount;
                                if (_invAnPrice != null)
                                {
                                    var _invAnPriceVal = (float)_invAnPrice;
                                }

                                //Prj
                                var _prjPrice = GenericAddons.FirstOrDefault(x => x.Code == "uk-mys-prj").Currencies.FirstOrDefault(x => x.Currency == "GBP").UnitAmount;
                                // "uk-mys-prj" is read in GBP.
                                if (_prjPrice != null)
                                {
                                    var _prjPriceVal = (float)_prjPrice;
                                }
                                // The "-an" variant of "uk-mys-prj" is read in GBP.
                                var _prjAnPrice = GenericAddons.FirstOrDefault(x => x.Code == "uk-mys-prj-an").Currencies.FirstOrDefault(x => x.Currency == "GBP").UnitAmount;
                                if (_prjAnPrice != null)
                                {
                                    var _prjAnPriceVal = (float)_prjAnPrice;
                                }

                                //CP
                                var _cmPrice = GenericAddons.FirstOrDefault(x => x.Code == "uk-mys-cp").Currencies.FirstOrDefault(x => x.Currency == "GBP").UnitAmount;
                                // "uk-mys-cp" is read in GBP.
                                if (_cmPrice != null)
                                {
                                    var _cmPriceVal = (float)_cmPrice;
                                }
                                // The "-an" variant of "uk-mys-cp" is read in GBP.
                                var _cmAnPrice = GenericAddons.FirstOrDefault(x => x.Code == "uk-mys-cp-an").Currencies.FirstOrDefault(x => x.Currency == "GBP").UnitAmount;
                                if (_cmAnPrice != null)
                                {
                                    var _cmAnPriceVal = (float)_cmAnPrice;
                                }

                                //OM
                                var _omPrice = GenericAddons.FirstOrDefault(x => x.Code == "uk-mys-om").Currencies.FirstOrDefault(x => x.Currency == "GBP").UnitAmount;
                                // "uk-mys-om" is read in GBP.
                                if (_omPrice != null)
                                {
                                    var _omPriceVal = (float)_omPrice;
                                }
                                // The "-an" variant of "uk-mys-om" is read in GBP.
                                var _omAnPrice = GenericAddons.FirstOrDefault(x => x.Code == "uk-mys-om-an").Currencies.FirstOrDefault(x => x.Currency == "GBP").UnitAmount;
                                if (_omAnPrice != null)
                                {
                                    var _omAnPriceVal = (float)_omAnPrice;
                                }
                                //sso
                                var _ssoPrice = GenericAddons.FirstOrDefault(x => x.Code == "uk-mys-sso").Currencies.FirstOrDefault(x => x.Currency == "GBP").UnitAmount;
                                // "uk-mys-sso" is read in GBP.
                                if (_ssoPrice != null)
                                {
                                    var _ssoPriceVal = (float)_ssoPrice;
                                }
                                // The "-an" variant of "uk-mys-sso" is read in GBP.
                                var _ssoAnPrice = GenericAddons.FirstOrDefault(x => x.Code == "uk-mys-sso-an").Currencies.FirstOrDefault(x => x.Currency == "GBP").UnitAmount;
                                if (_ssoAnPrice != null)
                                {
                                    var _ssoAnPriceVal = (float)_ssoAnPrice;
                                }

                                //TS
                                var _tsPrice = GenericAddons.FirstOrDefault(x => x.Code == "uk-mys-ts").Currencies.FirstOrDefault(x => x.Currency == "GBP").UnitAmount;
                                // "uk-mys-ts" is read in GBP.
                                if (_tsPrice != null)
                                {
                                    var _tsPriceVal = (float)_tsPrice;
                                }
                                // The "-an" variant of "uk-mys-ts" is read in GBP.
                                var _tsAnPrice = GenericAddons.FirstOrDefault(x => x.Code == "uk-mys-ts-an").Currencies.FirstOrDefault(x => x.Currency == "GBP").UnitAmount;
                                if (_tsAnPrice != null)
                                {
                                    var _tsAnPriceVal = (float)_tsAnPrice;
                                }

                                //Cont
                                var _contPrice = GenericAddons.FirstOrDefault(x => x.Code == "uk-mys-cont").Currencies.FirstOrDefault(x => x.Currency == "GBP").UnitAmount;
                                // "uk-mys-cont" is read in GBP.
                                if (_contPrice != null)
                                {
                                    var _contPriceVal = (float)_contPrice;
                                }
                                // The "-an" variant of "uk-mys-cont" is read in GBP.
                                var _contAnPrice = GenericAddons.FirstOrDefault(x => x.Code == "uk-mys-cont-an").Currencies.FirstOrDefault(x => x.Currency == "GBP").UnitAmount;
                                if (_contAnPrice != null)
                                {
                                    var _contAnPriceVal = (float)_contAnPrice;
                                }


                                //stor 
                                var _storPrice = GenericAddons.FirstOrDefault(x => x.Code == "uk-mys-stor").Tiers[0].Currencies.FirstOrDefault(x => x.Currency == "GBP").UnitAmount;
                                // The storage price is read from the first tier in GBP.
                                if (_storPrice != null)
                                {
                                    var _storPriceVal = (float)_storPrice;
                                }
                                // The "-an" storage record is read through its first tier in GBP.
                                var _storAnPrice = GenericAddons.FirstOrDefault(x => x.Code == "uk-mys-stor-an").Tiers[0].Currencies.FirstOrDefault(x => x.Currency == "GBP").UnitAmount;
                                if (_storAnPrice != null)
                                {
                                    var _storAnPriceVal = (float)_storAnPrice;
                                }


                                //addOns
                                var _qboPrice = GenericAddons.FirstOrDefault(x => x.Code == "uk-mys-qbo").Currencies.FirstOrDefault(x => x.Currency == "GBP").UnitAmount;
                                // "uk-mys-qbo" is read in GBP.
                                if (_qboPrice != null)
                                {
                                    var _qboPriceVal = (float)_qboPrice;
                                }
                                // The "-an" variant of "uk-mys-qbo" is read in GBP.
                                var _qboAnPrice = GenericAddons.FirstOrDefault(x => x.Code == "uk-mys-qbo-an").Currencies.FirstOrDefault(x => x.Currency == "GBP").UnitAmount;
                                if (_qboAnPrice != null)
                                {
                                    var _qboAnPriceVal = (float)_qboAnPrice;
                                }
                                // "uk-mys-qbd" is read in GBP.
                                var _qbdPrice = GenericAddons.FirstOrDefault(x => x.Code == "uk-mys-qbd").Currencies.FirstOrDefault(x => x.Currency == "GBP").UnitAmount;
                                if (_qbdPrice != null)
                                {
                                    var _qbdPriceVal = (float)_qbdPrice;
                                }

                                // The "-an" variant of "uk-mys-qbd" is read in GBP.
                                var _qbdAnPrice = GenericAddons.FirstOrDefault(x => x.Code == "uk-mys-qbd-an").Currencies.FirstOrDefault(x => x.Currency == "GBP").UnitAmount;
                                if (_qbdAnPrice != null)
                                {
                                    var _qbdAnPriceVal = (float)_qbdAnPrice;
                                }

                                // "uk-mys-xro" is read in GBP.
                                var _xroPrice = GenericAddons.FirstOrDefault(x => x.Code == "uk-mys-xro").Currencies.FirstOrDefault(x => x.Currency == "GBP").UnitAmount;
                                if (_xroPrice != null)
                                {
                                    var _xroPriceVal = (float)_xroPrice;
                                }

                                // The "-an" variant of "uk-mys-xro" is the last catalogue read on
                                // this path.
                                var _xroAnPrice = GenericAddons.FirstOrDefault(x => x.Code == "uk-mys-xro-an").Currencies.FirstOrDefault(x => x.Currency == "GBP").UnitAmount;
                                if (_xroAnPrice != null)
                                {
                                    var _xroAnPriceVal = (float)_xroAnPrice;
                                }
                                // This ends the GBP case, and control goes on to the user set-up.
                                break;
                            }
                        }
                        
                        // IsEngineer is nullable, so null and false both leave isCompanyAdmin as
                        // it came from the page.
                        if (user.IsEngineer != null)
                        {
                            if (user.IsEngineer == true)
                            {
                                // An engineer is never sent as a company admin. The change is made
                                // on PageData itself before it is posted, so the returned object
                                // carries it too.
                                user.isCompanyAdmin = false;
                            }
                        }
                        // stAddon stays null when Industry matches none of the three values. In
                        // that case the plan-rebuild block below is skipped entirely, even though
                        // the user is still created.
                        mibetix.shared.ModelsEx.MYSPlanAddOn stAddon = null;
                        // The industry tests here match those used for the price lookups: exact
                        // lower-cased values.
                        if (Company.Industry.ToLower() == "builder")
                        {
                            // FirstOrDefault returns the first add-on on the subscription whose
                            // AddonCode is either the plain or the "-an" code. A plan would not
                            // normally hold both, but if it did, the earlier one in the list wins.
                            stAddon = subscrMix.Plan.AddOns.FirstOrDefault(x => x.AddonCode == "uk-mys-s" || x.AddonCode == "uk-mys-s-an");

                        }
                        // Renovator and trade select the same pair of codes.
                        if (Company.Industry.ToLower() == "renovator")
                        {
                            // The renovator add-on is matched on "uk-mys-a" or "uk-mys-a-an".
                            stAddon = subscrMix.Plan.AddOns.FirstOrDefault(x => x.AddonCode == "uk-mys-a" || x.AddonCode == "uk-mys-a-an");
                        }
                        // The trade test uses the same lower-cased comparison.
                        if (Company.Industry.ToLower() == "trade")
                        {
                            // Trade is matched on the same two codes as renovator.
                            stAddon = subscrMix.Plan.AddOns.FirstOrDefault(x => x.AddonCode == "uk-mys-a" || x.AddonCode == "uk-mys-a-an");
                        }


                        // These lookups read subscrMix.Plan.AddOns for every industry, so a null
                        // sub, Plan or AddOns list throws here regardless of Industry. Each
                        // variable refers to an object inside that list, so changing its quantity
                        // below changes the plan that is sent.
                        mibetix.shared.ModelsEx.MYSPlanAddOn qboAddon = subscrMix.Plan.AddOns.FirstOrDefault(x => x.AddonCode == "uk-mys-qbo" || x.AddonCode == "uk-mys-qbo-an");
                        // The qbd add-on is matched on its plain or "-an" code.
                        mibetix.shared.ModelsEx.MYSPlanAddOn qbdAddon = subscrMix.Plan.AddOns.FirstOrDefault(x => x.AddonCode == "uk-mys-qbd" || x.AddonCode == "uk-mys-qbd-an");
                        // The xro add-on is matched on its plain or "-an" code.
                        mibetix.shared.ModelsEx.MYSPlanAddOn xroAddon = subscrMix.Plan.AddOns.FirstOrDefault(x => x.AddonCode == "uk-mys-xro" || x.AddonCode == "uk-mys-xro-an");

                        // The per-user add-ons from rep onward are located the same way, by plain
                        // or "-an" code.
                        mibetix.shared.ModelsEx.MYSPlanAddOn repAddon = subscrMix.Plan.AddOns.FirstOrDefault(x => x.AddonCode == "uk-mys-rep" || x.AddonCode == "uk-mys-rep-an");
                        // The frm add-on is matched on its plain or "-an" code.
                        mibetix.shared.ModelsEx.MYSPlanAddOn frmAddon = subscrMix.Plan.AddOns.FirstOrDefault(x => x.AddonCode == "uk-mys-frm" || x.AddonCode == "uk-mys-frm-an");
                        // The psc add-on is matched on its plain or "-an" code.
                        mibetix.shared.ModelsEx.MYSPlanAddOn pscAddon = subscrMix.Plan.AddOns.FirstOrDefault(x => x.AddonCode == "uk-mys-psc" || x.AddonCode == "uk-mys-psc-an");
                        // The ass add-on is matched on its plain or "-an" code.
                        mibetix.shared.ModelsEx.MYSPlanAddOn assAddon = subscrMix.Plan.AddOns.FirstOrDefault(x => x.AddonCode == "uk-mys-ass" || x.AddonCode == "uk-mys-ass-an");
                        // The adinv add-on is matched on its plain or "-an" code.
                        mibetix.shared.ModelsEx.MYSPlanAddOn adinvAddon = subscrMix.Plan.AddOns.FirstOrDefault(x => x.AddonCode == "uk-mys-adinv" || x.AddonCode == "uk-mys-adinv-an");
                        // The est add-on is matched on its plain or "-an" code.
                        mibetix.shared.ModelsEx.MYSPlanAddOn estAddon = subscrMix.Plan.AddOns.FirstOrDefault(x => x.AddonCode == "uk-mys-est" || x.AddonCode == "uk-mys-est-an");
                        // The job add-on is matched on its plain or "-an" code.
                        mibetix.shared.ModelsEx.MYSPlanAddOn jobAddon = subscrMix.Plan.AddOns.FirstOrDefault(x => x.AddonCode == "uk-mys-job" || x.AddonCode == "uk-mys-job-an");
                        // The inv add-on is matched on its plain or "-an" code.
                        mibetix.shared.ModelsEx.MYSPlanAddOn invAddon = subscrMix.Plan.AddOns.FirstOrDefault(x => x.AddonCode == "uk-mys-inv" || x.AddonCode == "uk-mys-inv-an");
                        // The prj add-on is matched on its plain or "-an" code.
                        mibetix.shared.ModelsEx.MYSPlanAddOn prjAddon = subscrMix.Plan.AddOns.FirstOrDefault(x => x.AddonCode == "uk-mys-prj" || x.AddonCode == "uk-mys-prj-an");

                        // The cp add-on is matched on its plain or "-an" code.
                        mibetix.shared.ModelsEx.MYSPlanAddOn cmAddon = subscrMix.Plan.AddOns.FirstOrDefault(x => x.AddonCode == "uk-mys-cp" || x.AddonCode == "uk-mys-cp-an");
                        // The om add-on is matched on its plain or "-an" code.
                        mibetix.shared.ModelsEx.MYSPlanAddOn omAddon = subscrMix.Plan.AddOns.FirstOrDefault(x => x.AddonCode == "uk-mys-om" || x.AddonCode == "uk-mys-om-an");

                        // The sso add-on is matched on its plain or "-an" code.
                        mibetix.shared.ModelsEx.MYSPlanAddOn ssoAddon = subscrMix.Plan.AddOns.FirstOrDefault(x => x.AddonCode == "uk-mys-sso" || x.AddonCode == "uk-mys-sso-an");
                        // The ts add-on is matched on its plain or "-an" code.
                        mibetix.shared.ModelsEx.MYSPlanAddOn tsAddon = subscrMix.Plan.AddOns.FirstOrDefault(x => x.AddonCode == "uk-mys-ts" || x.AddonCode == "uk-mys-ts-an");

                        // The cont add-on is matched on its plain or "-an" code.
                        mibetix.shared.ModelsEx.MYSPlanAddOn contAddon = subscrMix.Plan.AddOns.FirstOrDefault(x => x.AddonCode == "uk-mys-cont" || x.AddonCode == "uk-mys-cont-an");
                        // The storage add-on gets its quantity from the container size further
                        // down, not from the user count.
                        mibetix.shared.ModelsEx.MYSPlanAddOn storAddon = subscrMix.Plan.AddOns.FirstOrDefault(x => x.AddonCode == "uk-mys-stor" || x.AddonCode == "uk-mys-stor-an");


                        // A default CancellationToken can never be cancelled, so this request runs
                        // until the HttpClient's own timeout.
                        var ct = new CancellationToken();
                        // The request body pairs the page's user with the password taken from iS.
                        var add = new setupnewUserData { pd = user, password = iS.Password };
                        // The options are built the same way as readOptions: case-sensitive names,
                        // Preserve reference metadata, and depth 128.
                        var options = new JsonSerializerOptions
                        {
                            PropertyNameCaseInsensitive = false,
                            ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                            MaxDepth = 128
                        };
                        // The user is created before any plan change, so a later plan failure does
                        // not undo it. PostAsJsonAsync does not check the status code.
                        // ReadFromJsonAsync throws if the body is not a JSON boolean, and nothing
                        // here catches that.
                        var token = await (await _httpClient.PostAsJsonAsync("/SetupNewUser", add, options, ct)).Content.ReadFromJsonAsync<bool>(options);
                        // The plan is rebuilt only when the base-tier add-on for the company's
                        // industry is on the subscription.
                        if (stAddon != null)
                        {
                            // mixPlan is the same object as subscrMix.Plan, so its AmountCents and
                            // the add-on quantities are changed in place.
                            var mixPlan = subscrMix.Plan;
                            // The starting value of 0 is replaced by the server count on the next
                            // lines.
                            int usersOfCompany = 0;
                            // setToken is refreshed before the count request.
                            await httpService.setToken();
                            // The count is read after /SetupNewUser has finished. Whether it
                            // already includes the new user is decided by the server.
                            usersOfCompany = await _httpClient.GetFromJsonAsync<int>("/GetUsersCount", readOptions);
                            // This list is replaced below by a single-item list holding mixPlan.
                            var BulkPlanItems = new List<mibetix.shared.ModelsEx.MYSPlan>();
                            if (stAddon != null)
                            {
                                // The base tier is charged per company user. For example, 5 users
                                // sets DefaultQuantity to 5.
                                stAddon.DefaultQuantity = usersOfCompany;
                                // The amount is the add-on's AmountCents times 100 times the
                                // quantity; for example, 20 * 100 * 5 = 10000. Each later block
                                // that runs assigns AmountCents again rather than adding to it.
                                // The value sent is therefore the one from the last present add-on
                                // in this sequence.
                                mixPlan.AmountCents = (stAddon.AmountCents * 100) * stAddon.DefaultQuantity;
                            }
                            // The qbo, qbd and xro add-ons take a fixed quantity of 1 whatever the
                            // user count is.
                            if (qboAddon != null)
                            {
                                // The quantity is fixed at 1 for qbo.
                                qboAddon.DefaultQuantity = 1;                                      
                                // This replaces the plan amount with the add-on's AmountCents
                                // times 1, without the 100 factor used for the base tier; for
                                // example, 1500 stays 1500.
                                mixPlan.AmountCents = qboAddon.AmountCents * qboAddon.DefaultQuantity;
                            }
                                        
                            // The qbd block has the same fixed quantity of 1.
                            if (qbdAddon != null)
                            {
                                // The quantity is fixed at 1 for qbd.
                                qbdAddon.DefaultQuantity = 1;                                       
                                // AmountCents now holds the qbd amount whenever qbd is on the
                                // plan.
                                mixPlan.AmountCents = qbdAddon.AmountCents * qbdAddon.DefaultQuantity;
                            }

                            // The xro block has the same fixed quantity of 1.
                            if (xroAddon != null)
                            {
                                // The quantity is fixed at 1 for xro.
                                xroAddon.DefaultQuantity = 1;                                       
                                // AmountCents now holds the xro amount whenever xro is present.
                                mixPlan.AmountCents = xroAddon.AmountCents * xroAddon.DefaultQuantity;
                            }

                            // From rep onward, each present add-on is charged per user, like the
                            // base tier.
                            if (repAddon != null)
                            {
                                // For example, with 5 users the rep quantity becomes 5.
                                repAddon.DefaultQuantity = usersOfCompany;                                       
                                // With rep AmountCents 300 and 5 users, AmountCents becomes 1500,
                                // replacing any earlier value.
                                mixPlan.AmountCents = repAddon.AmountCents * repAddon.DefaultQuantity;
                            }

                            // The frm add-on is adjusted only when it is on the plan.
                            if (frmAddon != null)
                            {
                                // The frm quantity becomes the user count.
                                frmAddon.DefaultQuantity = usersOfCompany;                                      
                                // AmountCents becomes the frm amount times the user count.
                                mixPlan.AmountCents = frmAddon.AmountCents * frmAddon.DefaultQuantity;
                            }

                            // The psc add-on is adjusted only when it is on the plan.
                            if (pscAddon != null)
                            {
                                // The psc quantity becomes the user count.
                                pscAddon.DefaultQuantity = usersOfCompany;                                      
                                // AmountCents becomes the psc amount times the user count.
                                mixPlan.AmountCents = pscAddon.AmountCents * pscAddon.DefaultQuantity;
                            }

                            // The ass add-on is adjusted only when it is on the plan.
                            if (assAddon != null)
                            {
                                // The ass quantity becomes the user count.
                                assAddon.DefaultQuantity = usersOfCompany;                                      
                                // AmountCents becomes the ass amount times the user count.
                                mixPlan.AmountCents = assAddon.AmountCents * assAddon.DefaultQuantity;
                            }

                            // The adinv add-on is adjusted only when it is on the plan.
                            if (adinvAddon != null)
                            {
                                // The adinv quantity becomes the user count.
                                adinvAddon.DefaultQuantity = usersOfCompany;                                
                                // AmountCents becomes the adinv amount times the user count.
                                mixPlan.AmountCents = adinvAddon.AmountCents * adinvAddon.DefaultQuantity;
                            }

                            // The est add-on is adjusted only when it is on the plan.
                            if (estAddon != null)
                            {
                                // The est quantity becomes the user count.
                                estAddon.DefaultQuantity = usersOfCompany;                                  
                                // AmountCents becomes the est amount times the user count.
                                mixPlan.AmountCents = estAddon.AmountCents * estAddon.DefaultQuantity;
                            }

                            // The inv add-on is adjusted only when it is on the plan.
                            if (invAddon != null)
                            {
                                // The inv quantity becomes the user count.
                                invAddon.DefaultQuantity = usersOfCompany;                                   
                                // AmountCents becomes the inv amount times the user count.
                                mixPlan.AmountCents = invAddon.AmountCents * invAddon.DefaultQuantity;
                            }

                            // The prj add-on is adjusted only when it is on the plan.
                            if (prjAddon != null)
                            {
                                // The prj quantity becomes the user count.
                                prjAddon.DefaultQuantity = usersOfCompany;                                      
                                // AmountCents becomes the prj amount times the user count.
                                mixPlan.AmountCents = prjAddon.AmountCents * prjAddon.DefaultQuantity;
                            }

                            // The cp add-on is adjusted only when it is on the plan.
                            if (cmAddon != null)
                            {
                                // The cp quantity becomes the user count.
                                cmAddon.DefaultQuantity = usersOfCompany;                                       
                                // AmountCents becomes the cp amount times the user count.
                                mixPlan.AmountCents = cmAddon.AmountCents * cmAddon.DefaultQuantity;
                            }

                            // The om add-on is adjusted only when it is on the plan.
                            if (omAddon != null)
                            {
                                // The om quantity becomes the user count.
                                omAddon.DefaultQuantity = usersOfCompany;                                       
                                // AmountCents becomes the om amount times the user count.
                                mixPlan.AmountCents = omAddon.AmountCents * omAddon.DefaultQuantity;
                            }

                            // The sso add-on is adjusted only when it is on the plan.
                            if (ssoAddon != null)
                            {
                                // The sso quantity becomes the user count.
                                ssoAddon.DefaultQuantity = usersOfCompany;                                      
                                // AmountCents becomes the sso amount times the user count.
                                mixPlan.AmountCents = ssoAddon.AmountCents * ssoAddon.DefaultQuantity;
                            }

                            // The ts add-on is adjusted only when it is on the plan.
                            if (tsAddon != null)
                            {
                                // The ts quantity becomes the user count.
                                tsAddon.DefaultQuantity = usersOfCompany;                                       
                                // AmountCents becomes the ts amount times the user count.
                                mixPlan.AmountCents = tsAddon.AmountCents * tsAddon.DefaultQuantity;
                            }

                            // The cont add-on is adjusted only when it is on the plan.
                            if (contAddon != null)
                            {
                                // The cont quantity becomes the user count.
                                contAddon.DefaultQuantity = usersOfCompany;                                      
                                // AmountCents becomes the cont amount times the user count.
                                mixPlan.AmountCents = contAddon.AmountCents * contAddon.DefaultQuantity;
                            }

                            // Storage is billed from the stored data size rather than from users.
                            // Its size request is made only when the storage add-on is on the
                            // plan.
                            if (storAddon != null)
                            {
                                // setToken is refreshed before the container-size request.
                                await httpService.setToken();
                                // The server returns a byte count as a long. Dividing three times
                                // by 1000.00 gives decimal gigabytes as a double; for example,
                                // 2,600,000,000 bytes gives 2.6.
                                var _blobSize = await _httpClient.GetFromJsonAsync<long>("/getContainerSize", readOptions) / 1000.00 / 1000.00 / 1000.00;

                                // Under one gigabyte, for example 0.4, the storage quantity is 0,
                                // so AmountCents becomes 0 when storage is the last present
                                // add-on.
                                if (_blobSize < 1)
                                {
                                    // The storage quantity is set to 0.
                                    storAddon.DefaultQuantity = 0;                                         
                                    // Because the quantity is 0, AmountCents becomes 0.
                                    mixPlan.AmountCents = storAddon.AmountCents * storAddon.DefaultQuantity;
                                }
                                else
                                {
                                    // Math.Round to 0 digits uses banker's rounding: 2.5 gives 2,
                                    // 3.5 gives 4, and 2.6 gives 3. Convert.ToInt32 then turns the
                                    // rounded double into the quantity.
                                    storAddon.DefaultQuantity = Convert.ToInt32(Math.Round(_blobSize, 0));                                            
                                    // For example, a storage AmountCents of 100 and quantity 3
                                    // makes AmountCents 300.
                                    mixPlan.AmountCents = storAddon.AmountCents * storAddon.DefaultQuantity;
                                }
                            }



                            // The change request carries exactly one plan, mixPlan, whose add-on
                            // entries already hold the quantities set above.
                            BulkPlanItems = new List<mibetix.shared.ModelsEx.MYSPlan> { mixPlan };
                            // subscrMix is non-null by this point because its Plan was already
                            // read, so the account code comes from AccountInfo. A null AccountInfo
                            // throws here, outside the try.
                            string accountcode = subscrMix != null ? subscrMix.AccountInfo.AccountCode : Company.CompanyCatalog;
                            // Only the plan-change request and its result are covered by this try.
                            // Earlier failures propagate to the caller.
                            try
                            {
                                // The request is sent with no coupon and no userC, and the company
                                // email goes along with it.
                                var arg = new mibetix.shared.ModelsEx.changePlanForExData {accountCode = accountcode,newPlans = BulkPlanItems, coupon = null, userC = null, email = Company.Email };
                                // setToken is refreshed before the plan change.
                                await httpService.setToken();
                                // The options for the PUT have the same shape as those used for
                                // the reads.
                                var options1 = new JsonSerializerOptions
                                {
                                    PropertyNameCaseInsensitive = false,
                                    ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                                    MaxDepth = 128
                                };
                                // PutAsJsonAsync does not check the status code, so a failed
                                // response reaches the catch only when its body cannot be read as
                                // changePlanForExRet.
                                var token1 = await (await _httpClient.PutAsJsonAsync("/ChangePlanForCompanyEx", arg, options1)).Content.ReadFromJsonAsync<mibetix.shared.ModelsEx.changePlanForExRet>(options1);
                                // Success is reported for the user. If changeCompleted itself
                                // throws, the catch below calls it again with that error message.
                                await changeCompleted(user, false, null);
                            }
                            catch (Exception changeException)
                            {
                                // The exception message is passed on with the error flag set. The
                                // exception is not rethrown, so the method goes on to return user.
                                await changeCompleted(user, true, changeException.Message);
                            }
                        }
                    }
                }
                else
                {
                    // This path is mixed billing with a plan code outside the standard set. The
                    // user is created, but no plan or add-on is changed.
                    user = PageData;
                    // A null PageData skips the request, and null is returned.
                    if (user != null)
                    {
                        // The same engineer rule applies as on the standard path: an engineer is
                        // never posted as company admin.
                        if (user.IsEngineer != null)
                        {
                            if (user.IsEngineer == true)
                            {
                                // isCompanyAdmin is cleared on PageData before the post.
                                user.isCompanyAdmin = false;
                            }
                        }
                        // This token can never be cancelled.
                        var ct = new CancellationToken();
                        // The body is built the same way as on the standard path.
                        var add = new setupnewUserData { pd = user, password = iS.Password };
                        // The serializer settings match the other requests.
                        var options = new JsonSerializerOptions
                        {
                            PropertyNameCaseInsensitive = false,
                            ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                            MaxDepth = 128
                        };
                        // The user is created. The boolean reply is read but decides nothing on
                        // this path.
                        var token = await (await _httpClient.PostAsJsonAsync("/SetupNewUser", add, options, ct)).Content.ReadFromJsonAsync<bool>(options);
                    }
                }
            }
            else
            {                            
                // The per-seat path covers every company that is not both mixed-preferred and at
                // status 1.
                user = PageData;
                // This path uses the fetched subs, not the sub parameter. subscrMix and subs are
                // the same object, so the quantity change below is seen through subs.Plan when the
                // request is built.
                var subscrMix = subs;
                // A null PageData skips both user creation and the plan change.
                if (user != null)
                {
                    // The same engineer rule applies here as on the other paths.
                    if (user.IsEngineer != null)
                    {
                        if (user.IsEngineer == true)
                        {
                            // isCompanyAdmin is cleared on PageData before the post.
                            user.isCompanyAdmin = false;
                        }
                    }
                    // This token can never be cancelled.
                    var ct = new CancellationToken();
                    // The body pairs the page user with the iS password.
                    var add = new setupnewUserData { pd = user, password = iS.Password };
                    // The serializer settings match the other requests.
                    var options = new JsonSerializerOptions
                    {
                        PropertyNameCaseInsensitive = false,
                        ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                        MaxDepth = 128
                    };
                    // The user is created before the trial check, so it is created even when the
                    // plan is left alone.
                    var token = await (await _httpClient.PostAsJsonAsync("/SetupNewUser", add, options, ct)).Content.ReadFromJsonAsync<bool>(options);

                    // The plan is left alone only while status is 0 and TrialEndDate plus
                    // trialLengthDays is still in the future, by local time. For example, an end
                    // date ten days ago plus 14 days is four days ahead, so nothing changes. Any
                    // status other than 0 always goes on to the change.
                    if (!(Company.SubscriptionStatus == 0 && Company.TrialEndDate.AddDays(trialInfoData.trialLengthDays) > DateTime.Now))
                    {
                        // A null subs or AccountInfo throws here. The account code must differ
                        // from the literal "No Account Found", compared with exact case, for the
                        // change to go ahead.
                        if (subscrMix.AccountInfo.AccountCode != "No Account Found")
                        {
                            // The first add-on on the plan, whatever its code, is taken as the one
                            // to raise. An empty AddOns list gives null and skips the change, and
                            // a null AddOns list throws.
                            var UsersPlanAddOn = subscrMix.Plan.AddOns.FirstOrDefault<mibetix.shared.ModelsEx.MYSPlanAddOn>();
                            if (UsersPlanAddOn != null)
                            {
                                // The new user adds one to the existing quantity; for example, 3
                                // becomes 4.
                                UsersPlanAddOn.DefaultQuantity += 1;
                                // AmountCents is the add-on's AmountCents divided by 100, times
                                // the new quantity. For example, 2500 with quantity 4 gives 100.
                                subscrMix.Plan.AmountCents = (UsersPlanAddOn.AmountCents / 100) * UsersPlanAddOn.DefaultQuantity;                                           
                                // Only the request and its reply are guarded. A failure is passed
                                // to changeCompleted rather than thrown.
                                try
                                {
                                    // The body is built from subs, which is the same object as
                                    // subscrMix, so it carries the raised quantity and the new
                                    // AmountCents.
                                    var arg = new mibetix.shared.ModelsEx.changePlanForData { accountCode = subs.AccountInfo.AccountCode, newPlan = subs.Plan, email = Company.Email };
                                    // setToken is refreshed before the plan change.
                                    await httpService.setToken();
                                    // The serializer settings match the other requests.
                                    var options1 = new JsonSerializerOptions
                                    {
                                        PropertyNameCaseInsensitive = false,
                                        ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                                        MaxDepth = 128
                                    };
                                    // The status code is not checked. The reply is read as a
                                    // MYSSubscription, and a body that cannot be read as one ends
                                    // in the catch.
                                    var token1 = await (await _httpClient.PutAsJsonAsync("/ChangePlanForCompany", arg, options1)).Content.ReadFromJsonAsync<MYSSubscription>(options1);
                                    // Success is reported for the user. An exception thrown inside
                                    // changeCompleted is caught below, and changeCompleted is
                                    // called a second time with the error flag set.
                                    await changeCompleted(user, false, null);
                                }
                                catch (Exception changeException)
                                {
                                    // The error is reported with its message, and execution
                                    // continues to the mobile notification and the return.
                                    await changeCompleted(user, true, changeException.Message);
                                }
                            }
                        }
                    }
                }
            }
            // The notification step is wrapped so that its failure never stops the method from
            // returning user.
            try
            {
                // OperatingSystem.IsIOS and IsAndroid check the platform the code is running on.
                // Everywhere else both are false and the step is skipped.
                if ((OperatingSystem.IsIOS() || OperatingSystem.IsAndroid()))
                {
                    // This check covers all three paths: when PageData was null there is no user
                    // name to report.
                    if (user != null)
                    {
                        // A new DI scope is created for this lookup. The using declaration
                        // disposes it when the enclosing block ends.
                        using var scope = ServiceProvider.CreateScope();
                        // GetService returns null when IFireBaseService is not registered. The
                        // call below then throws NullReferenceException, which the empty catch
                        // absorbs.
                        var _FbaseService = scope.ServiceProvider.GetService<IFireBaseService>();
                        // Only the user name is passed to the notification service.
                        _FbaseService.callNewUser(user.UserName);
                    }
                }
            }
            catch (Exception)
            {
            }
            // The same PageData reference is returned, including an isCompanyAdmin cleared for
            // engineers, or null when the page had no user.
            return user;
        }
    }
}
