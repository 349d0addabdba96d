/*
 * Recomputes add-on quantities and the plan amount for a company's subscription, and sends at most
 * one plan-change PUT to the server. It reads the company record first, and the company's
 * mixed-subscription flag and status decide what happens next: a full recount that also fetches
 * the add-on catalogue, the user count and the storage size, a one-step bump of the first add-on
 * on the freshly read plan, or no request at all. Both update paths edit objects in place,
 * including the user passed in, whose admin flag is cleared for engineers. GET failures propagate
 * out of the method, and only the PUTs are caught.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http.Json;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Components;
using Microsoft.JSInterop;
using Syncfusion.Blazor.Navigations;
using Blazored.LocalStorage;
using Syncfusion.Blazor.Grids;
using System.Text.Json;
using System.Text.Json.Serialization;
using mibetix.shared.ModelsEx;
using mibetix.shared.ModelsAuthCore;
using Syncfusion.Blazor.Calendars;
using Syncfusion.Blazor.Buttons;
using System.Data.SqlTypes;
using Syncfusion.Blazor.SplitButtons;
using Recurly;

namespace mibetix.MelbeVik.Pages.UsersMods.UsersPages
{
    public partial class UsersDelete : ComponentBase, IDisposable, IAsyncDisposable
    {
        /// <summary>
        /// Reloads the company and its subscription, then recomputes the plan after a user is
        /// removed. It returns false only when a plan-change PUT throws; every other path returns
        /// true, including when no update is sent. The sub argument supplies the plan that is
        /// edited and sent on the mixed path, while the freshly loaded subscription only decides
        /// which branch runs.
        /// </summary>
        public async Task<bool> cnuw_ClosedDelete(MYSSubscription? sub = null, CompanyUserData? user2 = null)
        {
            // The token is refreshed before every request in this method, so each call carries a
            // current token however long the earlier calls took.
            await httpService.setToken();
            // Property names are matched case-sensitively against Companies, and
            // ReferenceHandler.Preserve lets the reader resolve $id and $ref metadata in the body.
            // The request carries no company identifier in its path or query. Company is
            // dereferenced below with no null check, so a JSON null body ends in a
            // NullReferenceException rather than a false return.
            var Company = await _httpClient.GetFromJsonAsync<Companies>($"/GetAllCompany", new JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = ReferenceHandler.Preserve,
                MaxDepth = 128 // May throw an exception if the depth exceeds the limit
            });
            // The subscription read starts only after the company read has finished. Neither read
            // sits inside a try block, so a failure status on either one makes GetFromJsonAsync
            // throw out of the method before any branch is chosen.
            await httpService.setToken();
            // A JSON null body leaves subscr null. Unlike Company, it is null-checked wherever it
            // is read, so a null subscription never throws here. On the fallback path it simply
            // means no quantity bump and no request.
            var subscr = await _httpClient.GetFromJsonAsync<MYSSubscription>($"/GetSubscriptionForCompany", new JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = ReferenceHandler.Preserve,
                MaxDepth = 128 // May throw an exception if the depth exceeds the limit
            });
            // When this flag is null, the mixed-subscription block is skipped entirely and the
            // per-user quantity path below runs instead.
            if (Company.IsMixedTypeOfSubscriptionPreferred != null)
            {
                // Only an active mixed-preference company (status 1) takes the add-on recount
                // path. Every other status falls through to the single-addon path.
                if (Company.IsMixedTypeOfSubscriptionPreferred == true && Company.SubscriptionStatus == 1)
                {
                    // A plan counts as standard when its code, lower-cased, is in this list, or
                    // when its upper-cased code contains "MYS-M". A missing subscription, plan or
                    // plan code also lands in the standard branch, because the else covers those
                    // cases too.
                    if (subscr != null && subscr.Plan != null && subscr.Plan.PlanCode != null && (!(new string[]
                    {
                        "uk-mys-st-an",
                        "uk-mys-a-an",
                        "uk-mys-s-an",
                        "uk-mys-st",
                        "uk-mys-a",
                        "uk-mys-s",
                        "uk-mys-e"
                    }).Contains(subscr.Plan.PlanCode.ToLower()) && !subscr.Plan.PlanCode.ToUpper().Contains("MYS-M")))
                    {
                        // For example, a plan code of uk-mys-pro is not in the list, and its
                        // upper-cased form UK-MYS-PRO has no MYS-M, so it lands here. The method
                        // then skips the recount and at most clears an engineer's admin flag.
                        Company.IsOneOfStandardSubscriptionTypeSelected = false;
                    }
                    else
                    {
                        // For example, UK-MYS-A lower-cases to uk-mys-a and is listed, and
                        // uk-mys-m-an upper-cases to UK-MYS-M-AN and contains MYS-M, so both come
                        // here. The company then goes through the recount whenever a user is
                        // passed.
                        Company.IsOneOfStandardSubscriptionTypeSelected = true;
                    }

                    // This assignment overwrites any value the company already held, so the flag
                    // always reflects the subscription just loaded.
                    if (Company.IsOneOfStandardSubscriptionTypeSelected)
                    {
                        // Add-on quantities are written onto the caller's subscription object. The
                        // caller sees these changes even when the PUT fails.
                        var subscrMix = sub;
                        // Without a user, nothing is recalculated and the method returns true with
                        // no request sent.
                        if (user2 != null)
                        {
                            // CompanyCountry is dereferenced without a check, so it has to be
                            // present on a company that reaches the recount. The ID is read before
                            // the catalogue request, and later it picks which currency the switch
                            // reads.
                            var countryID = Company.CompanyCountry.CountryID;
                            // Only companies on this branch that were given a user fetch the
                            // catalogue. The token call precedes it like every other request.
                            await httpService.setToken();
                            // The catalogue is fetched once and then searched by code many times
                            // below. If the body is JSON null, addonsList is null, every ?. chain
                            // in the switch yields null, and Tax stays 0 without any exception.
                            var addonsList = await _httpClient.GetFromJsonAsync<List<Recurly.Resources.AddOn>>($"/GetGenericAddonsList", new JsonSerializerOptions
                            {
                                PropertyNameCaseInsensitive = false,
                                ReferenceHandler = ReferenceHandler.Preserve,
                                MaxDepth = 128 // May throw an exception if the depth exceeds the limit
                            });
                            // Tax is a running float total. Each add-on found in the catalogue
                            // adds one unit price, never a price times a quantity, so after the
                            // switch it holds the sum of the matched catalogue prices in the
                            // company's currency. For example, an Australian builder whose
                            // catalogue prices only uk-mys-s at 30 and uk-mys-rep at 5 AUD ends
                            // with Tax 35, whatever quantities the plan holds.
                            float Tax = 0f;
                            // Selects the price currency from the country ID: 1 is AUD, 2 is CAD,
                            // 3 is USD and 4 is GBP. Any other ID leaves Tax at 0. Each price is
                            // added only when the add-on code and currency both exist in the list,
                            // so a missing entry adds nothing and does not throw.
                            switch (countryID)
                            {
                                // For Australia, builders are priced from the "s" add-ons and
                                // renovators and trade from the "a" add-ons. The other three
                                // countries use the "a" add-ons for all three industries.
                                case 1: //Australia
                                    // ToLower throws if Industry is null. This case runs only for
                                    // country 1.
                                    if (Company.Industry.ToLower() == "builder")
                                    {
                                        // The chain yields null at the first missing link: no
                                        // add-on with code uk-mys-s, a null Currencies list, or no
                                        // AUD entry in that list. FirstOrDefault stops at the
                                        // first add-on carrying the code, so a second catalogue
                                        // entry with the same code is never read.
                                        var basicAUD = addonsList?.FirstOrDefault(x => x.Code == "uk-mys-s")?.Currencies?.FirstOrDefault(x => x.Currency == "AUD")?.UnitAmount;
                                        // UnitAmount is nullable, and this check keeps the cast
                                        // below from running on a missing price. Each later lookup
                                        // follows the same test-then-add pattern.
                                        if (basicAUD != null)
                                        {
                                            // This block goes through a temporary before adding,
                                            // while the others add directly, and the effect on Tax
                                            // is the same. The float cast is applied only to an
                                            // amount already known to be non-null, so it cannot
                                            // fail on a missing price.
                                            var basictmp = (float)basicAUD;
                                            // For example, with uk-mys-s priced at 30 AUD, Tax
                                            // moves from 0 to 30 here, since the builder base
                                            // price is the first amount added in this case.
                                            Tax += basictmp;
                                        }
                                    }
                                    // Industry is lower-cased on every comparison, so Renovator or
                                    // RENOVATOR also match. These are separate ifs rather than
                                    // else-ifs, but one lower-cased string can equal at most one
                                    // of the three words, so at most one base branch fires in each
                                    // pass. An industry matching none of them adds no base price
                                    // and goes straight on to the shared add-ons.
                                    if (Company.Industry.ToLower() == "renovator")
                                    {
                                        // Renovators are priced from uk-mys-a in AUD. Each if
                                        // block declares its own variable, so reusing the same
                                        // name in the next block does not clash.
                                        var advAUD = addonsList?.FirstOrDefault(x => x.Code == "uk-mys-a")?.Currencies?.FirstOrDefault(x => x.Currency == "AUD")?.UnitAmount;
                                        if (advAUD != null)
                                        {
                                            Tax += (float)advAUD;
                                        }
                                    }
                                    // Trade uses exactly the same uk-mys-a lookup as renovator, so
                                    // in Australia the two industries add identical base prices.
                                    // For example, uk-mys-a at 25 AUD adds 25 for either one and
                                    // nothing for a builder.
                                    if (Company.Industry.ToLower() == "trade")
                                    {
                                        var advAUD = addonsList?.FirstOrDefault(x => x.Code == "uk-mys-a")?.Currencies?.FirstOrDefault(x => x.Currency == "AUD")?.UnitAmount;
                                        if (advAUD != null)
                                        {
                                            Tax += (float)advAUD;
                                        }
                                    }
                                    // A second pass over the same three industries adds the -an
                                    // variant of the base add-on on top of the plain one. For a
                                    // builder with uk-mys-s at 30 AUD and uk-mys-s-an at 300 AUD,
                                    // Tax is 330 after both passes.
                                    if (Company.Industry.ToLower() == "builder")
                                    {
                                        // If the catalogue has no uk-mys-s-an entry, or that entry
                                        // lacks an AUD price, basictmp is null and the plain price
                                        // stays the only base amount. A builder with just uk-mys-s
                                        // at 30 ends this pass at 30.
                                        var basictmp = addonsList?.FirstOrDefault(x => x.Code == "uk-mys-s-an")?.Currencies?.FirstOrDefault(x => x.Currency == "AUD")?.UnitAmount;
                                        if (basictmp != null)
                                        {
                                            Tax += (float)basictmp;
                                        }
                                    }
                                    // Renovators take the uk-mys-a-an AUD price in this pass,
                                    // matching the plain uk-mys-a price they took in the first. A
                                    // renovator never reads the uk-mys-s pair, so a catalogue that
                                    // prices only uk-mys-s leaves a renovator's base amount at 0.
                                    if (Company.Industry.ToLower() == "renovator")
                                    {
                                        var advAUD = addonsList?.FirstOrDefault(x => x.Code == "uk-mys-a-an")?.Currencies?.FirstOrDefault(x => x.Currency == "AUD")?.UnitAmount;
                                        if (advAUD != null)
                                        {
                                            Tax += (float)advAUD;
                                        }
                                    }
                                    // Trade again mirrors renovator. With uk-mys-a at 25 AUD and
                                    // uk-mys-a-an at 250 AUD, either industry reaches 275 before
                                    // the shared add-ons are added.
                                    if (Company.Industry.ToLower() == "trade")
                                    {
                                        var advAUD = addonsList?.FirstOrDefault(x => x.Code == "uk-mys-a-an")?.Currencies?.FirstOrDefault(x => x.Currency == "AUD")?.UnitAmount;
                                        if (advAUD != null)
                                        {
                                            Tax += (float)advAUD;
                                        }
                                    }

                                    // From here to the break, every add-on is priced whatever the
                                    // industry, including industries that matched no base branch.
                                    // Each code is looked up in its plain form and then in its -an
                                    // form, so a code priced in both adds two amounts. For
                                    // example, rep at 5 and rep-an at 50 add 55.
                                    var repAUD = addonsList?.FirstOrDefault(x => x.Code == "uk-mys-rep")?.Currencies?.FirstOrDefault(x => x.Currency == "AUD")?.UnitAmount;
                                    if (repAUD != null)
                                    {
                                        Tax += (float)repAUD;
                                    }
                                    // An -an lookup does not depend on its plain partner. A
                                    // missing uk-mys-rep entry does not stop uk-mys-rep-an from
                                    // being added, and the reverse also holds.
                                    var repANAUD = addonsList?.FirstOrDefault(x => x.Code == "uk-mys-rep-an")?.Currencies?.FirstOrDefault(x => x.Currency == "AUD")?.UnitAmount;
                                    if (repANAUD != null)
                                    {
                                        Tax += (float)repANAUD;
                                    }
                                    // These catalogue prices are summed whether or not the
                                    // company's plan includes the add-on. Neither sub nor the
                                    // loaded subscription is consulted anywhere in the switch.
                                    var frmAUD = addonsList?.FirstOrDefault(x => x.Code == "uk-mys-frm")?.Currencies?.FirstOrDefault(x => x.Currency == "AUD")?.UnitAmount;
                                    if (frmAUD != null)
                                    {
                                        Tax += (float)frmAUD;
                                    }
                                    // frm-an is added independently of frm, so a catalogue that
                                    // prices only frm-an in AUD still adds that one amount.
                                    var frmANAUD = addonsList?.FirstOrDefault(x => x.Code == "uk-mys-frm-an")?.Currencies?.FirstOrDefault(x => x.Currency == "AUD")?.UnitAmount;
                                    if (frmANAUD != null)
                                    {
                                        Tax += (float)frmANAUD;
                                    }
                                    // Running example: a builder at 330 after the base passes,
                                    // with rep, rep-an, frm and frm-an each at 10 AUD, stands at
                                    // 370 here. psc at 10 with no psc-an entry then takes the
                                    // total to 380.
                                    var pscAUD = addonsList?.FirstOrDefault(x => x.Code == "uk-mys-psc")?.Currencies?.FirstOrDefault(x => x.Currency == "AUD")?.UnitAmount;
                                    if (pscAUD != null)
                                    {
                                        Tax += (float)pscAUD;
                                    }
                                    var pscANAUD = addonsList?.FirstOrDefault(x => x.Code == "uk-mys-psc-an")?.Currencies?.FirstOrDefault(x => x.Currency == "AUD")?.UnitAmount;
                                    if (pscANAUD != null)
                                    {
                                        Tax += (float)pscANAUD;
                                    }
                                    // Codes are compared with ==, which is ordinal and
                                    // case-sensitive. A catalogue entry coded UK-MYS-ASS would
                                    // therefore not match here, unlike the industry test, which
                                    // lower-cases first.
                                    var assAUD = addonsList?.FirstOrDefault(x => x.Code == "uk-mys-ass")?.Currencies?.FirstOrDefault(x => x.Currency == "AUD")?.UnitAmount;
                                    if (assAUD != null)
                                    {
                                        Tax += (float)assAUD;
                                    }
                                    // ass-an is independent of ass. When both are present, both
                                    // unit prices add; for example, 3 and 30 give 33.
                                    var assANAUD = addonsList?.FirstOrDefault(x => x.Code == "uk-mys-ass-an")?.Currencies?.FirstOrDefault(x => x.Currency == "AUD")?.UnitAmount;
                                    if (assANAUD != null)
                                    {
                                        Tax += (float)assANAUD;
                                    }
                                    // adinv and adinv-an add their AUD unit prices in the same
                                    // order as every other pair, plain first and then -an. A pair
                                    // with both prices at 7.5 adds 15.
                                    var adinvAUD = addonsList?.FirstOrDefault(x => x.Code == "uk-mys-adinv")?.Currencies?.FirstOrDefault(x => x.Currency == "AUD")?.UnitAmount;
                                    if (adinvAUD != null)
                                    {
                                        Tax += (float)adinvAUD;
                                    }
                                    var adinvANAUD = addonsList?.FirstOrDefault(x => x.Code == "uk-mys-adinv-an")?.Currencies?.FirstOrDefault(x => x.Currency == "AUD")?.UnitAmount;
                                    if (adinvANAUD != null)
                                    {
                                        Tax += (float)adinvANAUD;
                                    }
                                    // The currency is matched case-sensitively too, so a price
                                    // entry labelled aud rather than AUD is skipped and
                                    // contributes nothing.
                                    var estAUD = addonsList?.FirstOrDefault(x => x.Code == "uk-mys-est")?.Currencies?.FirstOrDefault(x => x.Currency == "AUD")?.UnitAmount;
                                    if (estAUD != null)
                                    {
                                        Tax += (float)estAUD;
                                    }
                                    var estANAUD = addonsList?.FirstOrDefault(x => x.Code == "uk-mys-est-an")?.Currencies?.FirstOrDefault(x => x.Currency == "AUD")?.UnitAmount;
                                    if (estANAUD != null)
                                    {
                                        Tax += (float)estANAUD;
                                    }
                                    // Each lookup scans the catalogue again from the start, so
                                    // this case makes up to 38 scans of addonsList, and the cost
                                    // grows linearly with the catalogue size.
                                    var jobAUD = addonsList?.FirstOrDefault(x => x.Code == "uk-mys-job")?.Currencies?.FirstOrDefault(x => x.Currency == "AUD")?.UnitAmount;
                                    if (jobAUD != null)
                                    {
                                        Tax += (float)jobAUD;
                                    }
                                    // job-an adds its AUD price after job. The job codes are
                                    // summed here like every other pair.
                                    var jobANAUD = addonsList?.FirstOrDefault(x => x.Code == "uk-mys-job-an")?.Currencies?.FirstOrDefault(x => x.Currency == "AUD")?.UnitAmount;
                                    if (jobANAUD != null)
                                    {
                                        Tax += (float)jobANAUD;
                                    }
                                    // inv and inv-an add their AUD prices here. As everywhere in
                                    // this switch, a catalogue price of 0 is added like any other
                                    // value and leaves Tax unchanged.
                                    var invAUD = addonsList?.FirstOrDefault(x => x.Code == "uk-mys-inv")?.Currencies?.FirstOrDefault(x => x.Currency == "AUD")?.UnitAmount;
                                    if (invAUD != null)
                                    {
                                        Tax += (float)invAUD;
                                    }
                                    var invANAUD = addonsList?.FirstOrDefault(x => x.Code == "uk-mys-inv-an")?.Currencies?.FirstOrDefault(x => x.Currency == "AUD")?.UnitAmount;
                                    if (invANAUD != null)
                                    {
                                        Tax += (float)invANAUD;
                                    }
                                    // The prj pair follows with the same null handling. Only a
                                    // non-null UnitAmount reaches the float cast, so an entry
                                    // whose AUD price is present but null is skipped just like a
                                    // missing entry.
                                    var prjAUD = addonsList?.FirstOrDefault(x => x.Code == "uk-mys-prj")?.Currencies?.FirstOrDefault(x => x.Currency == "AUD")?.UnitAmount;
                                    if (prjAUD != null)
                                    {
                                        Tax += (float)prjAUD;
                                    }
                                    var prjANAUD = addonsList?.FirstOrDefault(x => x.Code == "uk-mys-prj-an")?.Currencies?.FirstOrDefault(x => x.Currency == "AUD")?.UnitAmount;
                                    if (prjANAUD != null)
                                    {
                                        Tax += (float)prjANAUD;
                                    }
                                    // The plan add-on with these cp codes is held in cmAddon
                                    // further down. Here only the catalogue AUD price is read.
                                    var cpAUD = addonsList?.FirstOrDefault(x => x.Code == "uk-mys-cp")?.Currencies?.FirstOrDefault(x => x.Currency == "AUD")?.UnitAmount;
                                    if (cpAUD != null)
                                    {
                                        Tax += (float)cpAUD;
                                    }
                                    var cpANAUD = addonsList?.FirstOrDefault(x => x.Code == "uk-mys-cp-an")?.Currencies?.FirstOrDefault(x => x.Currency == "AUD")?.UnitAmount;
                                    if (cpANAUD != null)
                                    {
                                        Tax += (float)cpANAUD;
                                    }
                                    // om and om-an add their AUD prices in turn. A catalogue that
                                    // lists om without an AUD price simply adds nothing for this
                                    // company.
                                    var omAUD = addonsList?.FirstOrDefault(x => x.Code == "uk-mys-om")?.Currencies?.FirstOrDefault(x => x.Currency == "AUD")?.UnitAmount;
                                    if (omAUD != null)
                                    {
                                        Tax += (float)omAUD;
                                    }
                                    var omANAUD = addonsList?.FirstOrDefault(x => x.Code == "uk-mys-om-an")?.Currencies?.FirstOrDefault(x => x.Currency == "AUD")?.UnitAmount;
                                    if (omANAUD != null)
                                    {
                                        Tax += (float)omANAUD;
                                    }
                                    // sso and sso-an are summed as flat catalogue prices here,
                                    // even though the recount below gives the sso add-on a
                                    // per-user quantity.
                                    var ssoAUD = addonsList?.FirstOrDefault(x => x.Code == "uk-mys-sso")?.Currencies?.FirstOrDefault(x => x.Currency == "AUD")?.UnitAmount;
                                    if (ssoAUD != null)
                                    {
                                        Tax += (float)ssoAUD;
                                    }
                                    var ssoANAUD = addonsList?.FirstOrDefault(x => x.Code == "uk-mys-sso-an")?.Currencies?.FirstOrDefault(x => x.Currency == "AUD")?.UnitAmount;
                                    if (ssoANAUD != null)
                                    {
                                        Tax += (float)ssoANAUD;
                                    }

                                    // ts and ts-an are handled exactly like the pairs before them.
                                    // Each present AUD price adds once, so ts at 4 and ts-an at 40
                                    // raise Tax by 44.
                                    var tsAUD = addonsList?.FirstOrDefault(x => x.Code == "uk-mys-ts")?.Currencies?.FirstOrDefault(x => x.Currency == "AUD")?.UnitAmount;
                                    if (tsAUD != null)
                                    {
                                        Tax += (float)tsAUD;
                                    }
                                    var tsANAUD = addonsList?.FirstOrDefault(x => x.Code == "uk-mys-ts-an")?.Currencies?.FirstOrDefault(x => x.Currency == "AUD")?.UnitAmount;
                                    if (tsANAUD != null)
                                    {
                                        Tax += (float)tsANAUD;
                                    }
                                    // cont and cont-an close the run of add-ons priced from their
                                    // own Currencies list before storage, which reads its price
                                    // from the first tier instead.
                                    var contAUD = addonsList?.FirstOrDefault(x => x.Code == "uk-mys-cont")?.Currencies?.FirstOrDefault(x => x.Currency == "AUD")?.UnitAmount;
                                    if (contAUD != null)
                                    {
                                        Tax += (float)contAUD;
                                    }
                                    // cont-an is the final pair member in this flat run. Both cont
                                    // prices stack onto Tax when present.
                                    var contANAUD = addonsList?.FirstOrDefault(x => x.Code == "uk-mys-cont-an")?.Currencies?.FirstOrDefault(x => x.Currency == "AUD")?.UnitAmount;
                                    if (contANAUD != null)
                                    {
                                        Tax += (float)contANAUD;
                                    }
                                    // Storage add-ons are read from their first tier rather than
                                    // the flat currency list. Tiers?[0] throws if the tiers list
                                    // is empty.
                                    var storAUD = addonsList?.FirstOrDefault(x => x.Code == "uk-mys-stor")?.Tiers?[0].Currencies?.FirstOrDefault(x => x.Currency == "AUD")?.UnitAmount;
                                    // A null Tiers list, by contrast, makes the ?. chain yield
                                    // null and adds nothing. The price read here does not depend
                                    // on the company's container size.
                                    if (storAUD != null)
                                    {
                                        Tax += (float)storAUD;
                                    }
                                    // For example, if uk-mys-stor-an has tiers priced 2 and 1.5
                                    // AUD, only the 2 enters the sum.
                                    var storANAUD = addonsList?.FirstOrDefault(x => x.Code == "uk-mys-stor-an")?.Tiers?[0].Currencies?.FirstOrDefault(x => x.Currency == "AUD")?.UnitAmount;
                                    if (storANAUD != null)
                                    {
                                        Tax += (float)storANAUD;
                                    }
                                    // qbo and the add-ons after it go back to the flat Currencies
                                    // list on the add-on itself, not on a tier. An empty tier list
                                    // on a qbo entry therefore has no effect here.
                                    var qboAUD = addonsList?.FirstOrDefault(x => x.Code == "uk-mys-qbo")?.Currencies?.FirstOrDefault(x => x.Currency == "AUD")?.UnitAmount;
                                    if (qboAUD != null)
                                    {
                                        Tax += (float)qboAUD;
                                    }
                                    var qboANAUD = addonsList?.FirstOrDefault(x => x.Code == "uk-mys-qbo-an")?.Currencies?.FirstOrDefault(x => x.Currency == "AUD")?.UnitAmount;
                                    if (qboANAUD != null)
                                    {
                                        Tax += (float)qboANAUD;
                                    }
                                    // qbd and qbd-an add their AUD prices. In the recount these
                                    // add-ons get a fixed quantity, but here they contribute the
                                    // same single unit price as the rest.
                                    var qbdAUD = addonsList?.FirstOrDefault(x => x.Code == "uk-mys-qbd")?.Currencies?.FirstOrDefault(x => x.Currency == "AUD")?.UnitAmount;
                                    if (qbdAUD != null)
                                    {
                                        Tax += (float)qbdAUD;
                                    }
                                    var qbdANAUD = addonsList?.FirstOrDefault(x => x.Code == "uk-mys-qbd-an")?.Currencies?.FirstOrDefault(x => x.Currency == "AUD")?.UnitAmount;
                                    if (qbdANAUD != null)
                                    {
                                        Tax += (float)qbdANAUD;
                                    }
                                    // xro and xro-an are the last AUD lookups. After them, Tax
                                    // holds the whole Australian total: the base price or prices
                                    // for the industry plus every shared pair priced in AUD.
                                    var xroAUD = addonsList?.FirstOrDefault(x => x.Code == "uk-mys-xro")?.Currencies?.FirstOrDefault(x => x.Currency == "AUD")?.UnitAmount;
                                    if (xroAUD != null)
                                    {
                                        Tax += (float)xroAUD;
                                    }
                                    // xro-an is the last lookup of the Australian case. Its price,
                                    // if present, is the final amount added before the break.
                                    var xroANAUD = addonsList?.FirstOrDefault(x => x.Code == "uk-mys-xro-an")?.Currencies?.FirstOrDefault(x => x.Currency == "AUD")?.UnitAmount;
                                    if (xroANAUD != null)
                                    {
                                        Tax += (float)xroANAUD;
                                    }
                                    // C# forbids falling from one non-empty case into the next, so
                                    // this break ends the Australian pricing and skips the other
                                    // currencies.
                                    break;
                                // Canada prices every industry from the uk-mys-a pair in CAD, so
                                // builders here never read uk-mys-s. For example, a builder with
                                // uk-mys-a at 40 CAD and uk-mys-a-an at 400 CAD reaches 440 after
                                // the two base passes.
                                case 2: //Canada
                                    if (Company.Industry.ToLower() == "builder")
                                    {
                                        // Every lookup in this case filters on CAD, so an add-on
                                        // priced only in AUD adds nothing here; there is no
                                        // fallback to another currency.
                                        var advAUD = addonsList?.FirstOrDefault(x => x.Code == "uk-mys-a")?.Currencies?.FirstOrDefault(x => x.Currency == "CAD")?.UnitAmount;

                                        if (advAUD != null)
                                        {
                                            Tax += (float)advAUD;
                                        }
                                    }
                                    // Renovator and trade in Canada take the same uk-mys-a CAD
                                    // price as builder, so all three industries start from one
                                    // base amount.
                                    if (Company.Industry.ToLower() == "renovator")
                                    {
                                        var advAUD = addonsList?.FirstOrDefault(x => x.Code == "uk-mys-a")?.Currencies?.FirstOrDefault(x => x.Currency == "CAD")?.UnitAmount;

                                        if (advAUD != null)
                                        {
                                            Tax += (float)advAUD;
                                        }
                                    }
                                    if (Company.Industry.ToLower() == "trade")
                                    {
                                        var advAUD = addonsList?.FirstOrDefault(x => x.Code == "uk-mys-a")?.Currencies?.FirstOrDefault(x => x.Currency == "CAD")?.UnitAmount;

                                        if (advAUD != null)
                                        {
                                            Tax += (float)advAUD;
                                        }
                                    }
                                    // This is the -an pass in CAD. Builders use uk-mys-a-an here,
                                    // where Australia used uk-mys-s-an, so a Canadian builder's
                                    // base amount never includes any uk-mys-s price, even if the
                                    // catalogue carries a CAD entry for it.
                                    if (Company.Industry.ToLower() == "builder")
                                    {
                                        var basictmp = addonsList?.FirstOrDefault(x => x.Code == "uk-mys-a-an")?.Currencies?.FirstOrDefault(x => x.Currency == "CAD")?.UnitAmount;
                                        if (basictmp != null)
                                        {
                                            Tax += (float)basictmp;
                                        }
                                    }
                                    if (Company.Industry.ToLower() == "renovator")
                                    {
                                        var advAUD = addonsList?.FirstOrDefault(x => x.Code == "uk-mys-a-an")?.Currencies?.FirstOrDefault(x => x.Currency == "CAD")?.UnitAmount;

                                        if (advAUD != null)
                                        {
                                            Tax += (float)advAUD;
                                        }
                                    }
                                    // A trade company without a uk-mys-a-an CAD entry keeps only
                                    // the plain uk-mys-a price as its base amount.
                                    if (Company.Industry.ToLower() == "trade")
                                    {
                                        var advAUD = addonsList?.FirstOrDefault(x => x.Code == "uk-mys-a-an")?.Currencies?.FirstOrDefault(x => x.Currency == "CAD")?.UnitAmount;

                                        if (advAUD != null)
                                        {
                                            Tax += (float)advAUD;
                                        }
                                    }

                                    // From rep to xro, the CAD list matches the Australian one
                                    // code for code and differs only in the currency filter.
                                    // Adding an add-on to the sum therefore means adding it to
                                    // each of the four cases.
                                    var repCAD = addonsList?.FirstOrDefault(x => x.Code == "uk-mys-rep")?.Currencies?.FirstOrDefault(x => x.Currency == "CAD")?.UnitAmount;
                                    if (repCAD != null)
                                    {
                                        Tax += (float)repCAD;
                                    }
                                    var repANCAD = addonsList?.FirstOrDefault(x => x.Code == "uk-mys-rep-an")?.Currencies?.FirstOrDefault(x => x.Currency == "CAD")?.UnitAmount;
                                    if (repANCAD != null)
                                    {
                                        Tax += (float)repANCAD;
                                    }
                                    // Continuing the Canadian example: a builder at 440 after the
                                    // base passes, with rep, rep-an, frm and frm-an each at 12
                                    // CAD, reaches 488 by the end of the frm pair that starts
                                    // here.
                                    var frmCAD = addonsList?.FirstOrDefault(x => x.Code == "uk-mys-frm")?.Currencies?.FirstOrDefault(x => x.Currency == "CAD")?.UnitAmount;
                                    if (frmCAD != null)
                                    {
                                        Tax += (float)frmCAD;
                                    }
                                    var frmANCAD = addonsList?.FirstOrDefault(x => x.Code == "uk-mys-frm-an")?.Currencies?.FirstOrDefault(x => x.Currency == "CAD")?.UnitAmount;
                                    if (frmANCAD != null)
                                    {
                                        Tax += (float)frmANCAD;
                                    }
                                    var pscCAD = addonsList?.FirstOrDefault(x => x.Code == "uk-mys-psc")?.Currencies?.FirstOrDefault(x => x.Currency == "CAD")?.UnitAmount;
                                    if (pscCAD != null)
                                    {
                                        Tax += (float)pscCAD;
                                    }
                                    var pscANCAD = addonsList?.FirstOrDefault(x => x.Code == "uk-mys-psc-an")?.Currencies?.FirstOrDefault(x => x.Currency == "CAD")?.UnitAmount;
                                    if (pscANCAD != null)
                                    {
                                        Tax += (float)pscANCAD;
                                    }
                                    // A Canadian company gets ass prices only when the catalogue
                                    // carries a CAD entry for each code. An entry priced in USD
                                    // alone adds nothing here.
                                    var assCAD = addonsList?.FirstOrDefault(x => x.Code == "uk-mys-ass")?.Currencies?.FirstOrDefault(x => x.Currency == "CAD")?.UnitAmount;
                                    if (assCAD != null)
                                    {
                                        Tax += (float)assCAD;
                                    }
                                    var assANCAD = addonsList?.FirstOrDefault(x => x.Code == "uk-mys-ass-an")?.Currencies?.FirstOrDefault(x => x.Currency == "CAD")?.UnitAmount;
                                    if (assANCAD != null)
                                    {
                                        Tax += (float)assANCAD;
                                    }
                                    // adinv and adinv-an in CAD each add one unit price.
                                    var adinvCAD = addonsList?.FirstOrDefault(x => x.Code == "uk-mys-adinv")?.Currencies?.FirstOrDefault(x => x.Currency == "CAD")?.UnitAmount;
                                    if (adinvCAD != null)
                                    {
                                        Tax += (float)adinvCAD;
                                    }
                                    var adinvANCAD = addonsList?.FirstOrDefault(x => x.Code == "uk-mys-adinv-an")?.Currencies?.FirstOrDefault(x => x.Currency == "CAD")?.UnitAmount;
                                    if (adinvANCAD != null)
                                    {
                                        Tax += (float)adinvANCAD;
                                    }
                                    // est and est-an in CAD follow the plain-then-an order of
                                    // every pair. With est at 6 CAD and no est-an, the total grows
                                    // by 6.
                                    var estCAD = addonsList?.FirstOrDefault(x => x.Code == "uk-mys-est")?.Currencies?.FirstOrDefault(x => x.Currency == "CAD")?.UnitAmount;
                                    if (estCAD != null)
                                    {
                                        Tax += (float)estCAD;
                                    }
                                    var estANCAD = addonsList?.FirstOrDefault(x => x.Code == "uk-mys-est-an")?.Currencies?.FirstOrDefault(x => x.Currency == "CAD")?.UnitAmount;
                                    if (estANCAD != null)
                                    {
                                        Tax += (float)estANCAD;
                                    }
                                    var jobCAD = addonsList?.FirstOrDefault(x => x.Code == "uk-mys-job")?.Currencies?.FirstOrDefault(x => x.Currency == "CAD")?.UnitAmount;
                                    if (jobCAD != null)
                                    {
                                        Tax += (float)jobCAD;
                                    }
                                    var jobANCAD = addonsList?.FirstOrDefault(x => x.Code == "uk-mys-job-an")?.Currencies?.FirstOrDefault(x => x.Currency == "CAD")?.UnitAmount;
                                    if (jobANCAD != null)
                                    {
                                        Tax += (float)jobANCAD;
                                    }
                                    // inv and inv-an add their CAD prices. Either one missing
                                    // leaves the other's price in the sum, so inv-an alone at 30
                                    // CAD still adds 30.
                                    var invCAD = addonsList?.FirstOrDefault(x => x.Code == "uk-mys-inv")?.Currencies?.FirstOrDefault(x => x.Currency == "CAD")?.UnitAmount;
                                    if (invCAD != null)
                                    {
                                        Tax += (float)invCAD;
                                    }
                                    var invANCAD = addonsList?.FirstOrDefault(x => x.Code == "uk-mys-inv-an")?.Currencies?.FirstOrDefault(x => x.Currency == "CAD")?.UnitAmount;
                                    if (invANCAD != null)
                                    {
                                        Tax += (float)invANCAD;
                                    }
                                    var prjCAD = addonsList?.FirstOrDefault(x => x.Code == "uk-mys-prj")?.Currencies?.FirstOrDefault(x => x.Currency == "CAD")?.UnitAmount;
                                    if (prjCAD != null)
                                    {
                                        Tax += (float)prjCAD;
                                    }
                                    var prjANCAD = addonsList?.FirstOrDefault(x => x.Code == "uk-mys-prj-an")?.Currencies?.FirstOrDefault(x => x.Currency == "CAD")?.UnitAmount;
                                    if (prjANCAD != null)
                                    {
                                        Tax += (float)prjANCAD;
                                    }
                                    // This is the cp pair in CAD. The catalogue codes read here
                                    // are the same cp codes the recount later matches into
                                    // cmAddon.
                                    var cpCAD = addonsList?.FirstOrDefault(x => x.Code == "uk-mys-cp")?.Currencies?.FirstOrDefault(x => x.Currency == "CAD")?.UnitAmount;
                                    if (cpCAD != null)
                                    {
                                        Tax += (float)cpCAD;
                                    }
                                    var cpANCAD = addonsList?.FirstOrDefault(x => x.Code == "uk-mys-cp-an")?.Currencies?.FirstOrDefault(x => x.Currency == "CAD")?.UnitAmount;
                                    if (cpANCAD != null)
                                    {
                                        Tax += (float)cpANCAD;
                                    }
                                    var omCAD = addonsList?.FirstOrDefault(x => x.Code == "uk-mys-om")?.Currencies?.FirstOrDefault(x => x.Currency == "CAD")?.UnitAmount;
                                    if (omCAD != null)
                                    {
                                        Tax += (float)omCAD;
                                    }
                                    var omANCAD = addonsList?.FirstOrDefault(x => x.Code == "uk-mys-om-an")?.Currencies?.FirstOrDefault(x => x.Currency == "CAD")?.UnitAmount;
                                    if (omANCAD != null)
                                    {
                                        Tax += (float)omANCAD;
                                    }
                                    // sso and sso-an add flat CAD prices, one unit each. The user
                                    // count that the recount later applies to sso does not touch
                                    // this sum.
                                    var ssoCAD = addonsList?.FirstOrDefault(x => x.Code == "uk-mys-sso")?.Currencies?.FirstOrDefault(x => x.Currency == "CAD")?.UnitAmount;
                                    if (ssoCAD != null)
                                    {
                                        Tax += (float)ssoCAD;
                                    }
                                    var ssoANCAD = addonsList?.FirstOrDefault(x => x.Code == "uk-mys-sso-an")?.Currencies?.FirstOrDefault(x => x.Currency == "CAD")?.UnitAmount;
                                    if (ssoANCAD != null)
                                    {
                                        Tax += (float)ssoANCAD;
                                    }

                                    // ts and ts-an are summed after sso, exactly as in the
                                    // Australian case, with CAD as the only difference.
                                    var tsCAD = addonsList?.FirstOrDefault(x => x.Code == "uk-mys-ts")?.Currencies?.FirstOrDefault(x => x.Currency == "CAD")?.UnitAmount;
                                    if (tsCAD != null)
                                    {
                                        Tax += (float)tsCAD;
                                    }
                                    var tsANCAD = addonsList?.FirstOrDefault(x => x.Code == "uk-mys-ts-an")?.Currencies?.FirstOrDefault(x => x.Currency == "CAD")?.UnitAmount;
                                    if (tsANCAD != null)
                                    {
                                        Tax += (float)tsANCAD;
                                    }
                                    // cont and cont-an in CAD close the flat run before the
                                    // tier-based storage lookups.
                                    var contCAD = addonsList?.FirstOrDefault(x => x.Code == "uk-mys-cont")?.Currencies?.FirstOrDefault(x => x.Currency == "CAD")?.UnitAmount;
                                    if (contCAD != null)
                                    {
                                        Tax += (float)contCAD;
                                    }
                                    var contANCAD = addonsList?.FirstOrDefault(x => x.Code == "uk-mys-cont-an")?.Currencies?.FirstOrDefault(x => x.Currency == "CAD")?.UnitAmount;
                                    if (contANCAD != null)
                                    {
                                        Tax += (float)contANCAD;
                                    }
                                    // Canadian storage follows the same tier rules as the
                                    // Australian storage lookups, with only the currency filter
                                    // changed.
                                    var storCAD = addonsList?.FirstOrDefault(x => x.Code == "uk-mys-stor")?.Tiers?[0].Currencies?.FirstOrDefault(x => x.Currency == "CAD")?.UnitAmount;
                                    if (storCAD != null)
                                    {
                                        Tax += (float)storCAD;
                                    }
                                    var storANCAD = addonsList?.FirstOrDefault(x => x.Code == "uk-mys-stor-an")?.Tiers?[0].Currencies?.FirstOrDefault(x => x.Currency == "CAD")?.UnitAmount;
                                    if (storANCAD != null)
                                    {
                                        Tax += (float)storANCAD;
                                    }
                                    // qbo and the remaining pairs go back to the flat Currencies
                                    // list for CAD, so only storage in this case depends on a tier
                                    // list.
                                    var qboCAD = addonsList?.FirstOrDefault(x => x.Code == "uk-mys-qbo")?.Currencies?.FirstOrDefault(x => x.Currency == "CAD")?.UnitAmount;
                                    if (qboCAD != null)
                                    {
                                        Tax += (float)qboCAD;
                                    }
                                    var qboANCAD = addonsList?.FirstOrDefault(x => x.Code == "uk-mys-qbo-an")?.Currencies?.FirstOrDefault(x => x.Currency == "CAD")?.UnitAmount;
                                    if (qboANCAD != null)
                                    {
                                        Tax += (float)qboANCAD;
                                    }
                                    var qbdCAD = addonsList?.FirstOrDefault(x => x.Code == "uk-mys-qbd")?.Currencies?.FirstOrDefault(x => x.Currency == "CAD")?.UnitAmount;
                                    if (qbdCAD != null)
                                    {
                                        Tax += (float)qbdCAD;
                                    }
                                    var qbdANCAD = addonsList?.FirstOrDefault(x => x.Code == "uk-mys-qbd-an")?.Currencies?.FirstOrDefault(x => x.Currency == "CAD")?.UnitAmount;
                                    if (qbdANCAD != null)
                                    {
                                        Tax += (float)qbdANCAD;
                                    }
                                    // xro and xro-an are the last CAD lookups. A company in Canada
                                    // that reaches this point has Tax equal to its base amount
                                    // plus every shared pair with a CAD price.
                                    var xroCAD = addonsList?.FirstOrDefault(x => x.Code == "uk-mys-xro")?.Currencies?.FirstOrDefault(x => x.Currency == "CAD")?.UnitAmount;
                                    if (xroCAD != null)
                                    {
                                        Tax += (float)xroCAD;
                                    }
                                    var xroANCAD = addonsList?.FirstOrDefault(x => x.Code == "uk-mys-xro-an")?.Currencies?.FirstOrDefault(x => x.Currency == "CAD")?.UnitAmount;
                                    if (xroANCAD != null)
                                    {
                                        Tax += (float)xroANCAD;
                                    }
                                    // This ends the Canadian pricing. Tax now holds only CAD
                                    // amounts, since each case reads a single currency.
                                    break;
                                // The US case has the same shape as Canada, with USD as the
                                // filter. For a trade company with uk-mys-a at 35 USD and no
                                // uk-mys-a-an USD entry, the base passes add 35.
                                case 3:  //US
                                    if (Company.Industry.ToLower() == "builder")
                                    {
                                        var advAUD = addonsList?.FirstOrDefault(x => x.Code == "uk-mys-a")?.Currencies?.FirstOrDefault(x => x.Currency == "USD")?.UnitAmount;
                                        if (advAUD != null)
                                        {
                                            Tax += (float)advAUD;
                                        }
                                    }
                                    // Renovators in the US take the uk-mys-a USD price, the same
                                    // lookup as builders and trade, so the three industries differ
                                    // in nothing within this case.
                                    if (Company.Industry.ToLower() == "renovator")
                                    {
                                        var advAUD = addonsList?.FirstOrDefault(x => x.Code == "uk-mys-a")?.Currencies?.FirstOrDefault(x => x.Currency == "USD")?.UnitAmount;
                                        if (advAUD != null)
                                        {
                                            Tax += (float)advAUD;
                                        }
                                    }
                                    if (Company.Industry.ToLower() == "trade")
                                    {
                                        var advAUD = addonsList?.FirstOrDefault(x => x.Code == "uk-mys-a")?.Currencies?.FirstOrDefault(x => x.Currency == "USD")?.UnitAmount;
                                        if (advAUD != null)
                                        {
                                            Tax += (float)advAUD;
                                        }
                                    }
                                    // This is the -an base pass for USD. A builder without a
                                    // uk-mys-a-an USD price keeps only the plain amount.
                                    if (Company.Industry.ToLower() == "builder")
                                    {
                                        var basictmp = addonsList?.FirstOrDefault(x => x.Code == "uk-mys-a-an")?.Currencies?.FirstOrDefault(x => x.Currency == "USD")?.UnitAmount;
                                        if (basictmp != null)
                                        {
                                            Tax += (float)basictmp;
                                        }
                                    }
                                    if (Company.Industry.ToLower() == "renovator")
                                    {
                                        var advAUD = addonsList?.FirstOrDefault(x => x.Code == "uk-mys-a-an")?.Currencies?.FirstOrDefault(x => x.Currency == "USD")?.UnitAmount;
                                        if (advAUD != null)
                                        {
                                            Tax += (float)advAUD;
                                        }
                                    }
                                    if (Company.Industry.ToLower() == "trade")
                                    {
                                        var advAUD = addonsList?.FirstOrDefault(x => x.Code == "uk-mys-a-an")?.Currencies?.FirstOrDefault(x => x.Currency == "USD")?.UnitAmount;
                                        if (advAUD != null)
                                        {
                                            Tax += (float)advAUD;
                                        }
                                    }

                                    // From rep onwards, the USD list repeats the CAD list code for
                                    // code. For example, rep at 8 USD and rep-an at 80 USD add 88.
                                    var repUSD = addonsList?.FirstOrDefault(x => x.Code == "uk-mys-rep")?.Currencies?.FirstOrDefault(x => x.Currency == "USD")?.UnitAmount;
                                    if (repUSD != null)
                                    {
                                        Tax += (float)repUSD;
                                    }
                                    var repANUSD = addonsList?.FirstOrDefault(x => x.Code == "uk-mys-rep-an")?.Currencies?.FirstOrDefault(x => x.Currency == "USD")?.UnitAmount;
                                    if (repANUSD != null)
                                    {
                                        Tax += (float)repANUSD;
                                    }
                                    var frmUSD = addonsList?.FirstOrDefault(x => x.Code == "uk-mys-frm")?.Currencies?.FirstOrDefault(x => x.Currency == "USD")?.UnitAmount;
                                    if (frmUSD != null)
                                    {
                                        Tax += (float)frmUSD;
                                    }
                                    var frmANUSD = addonsList?.FirstOrDefault(x => x.Code == "uk-mys-frm-an")?.Currencies?.FirstOrDefault(x => x.Currency == "USD")?.UnitAmount;
                                    if (frmANUSD != null)
                                    {
                                        Tax += (float)frmANUSD;
                                    }
                                    // psc and psc-an in USD. A null Currencies list on either
                                    // add-on makes its lookup yield null and skips it without
                                    // affecting the other.
                                    var pscUSD = addonsList?.FirstOrDefault(x => x.Code == "uk-mys-psc")?.Currencies?.FirstOrDefault(x => x.Currency == "USD")?.UnitAmount;
                                    if (pscUSD != null)
                                    {
                                        Tax += (float)pscUSD;
                                    }
                                    var pscANUSD = addonsList?.FirstOrDefault(x => x.Code == "uk-mys-psc-an")?.Currencies?.FirstOrDefault(x => x.Currency == "USD")?.UnitAmount;
                                    if (pscANUSD != null)
                                    {
                                        Tax += (float)pscANUSD;
                                    }
                                    var assUSD = addonsList?.FirstOrDefault(x => x.Code == "uk-mys-ass")?.Currencies?.FirstOrDefault(x => x.Currency == "USD")?.UnitAmount;
                                    if (assUSD != null)
                                    {
                                        Tax += (float)assUSD;
                                    }
                                    var assANUSD = addonsList?.FirstOrDefault(x => x.Code == "uk-mys-ass-an")?.Currencies?.FirstOrDefault(x => x.Currency == "USD")?.UnitAmount;
                                    if (assANUSD != null)
                                    {
                                        Tax += (float)assANUSD;
                                    }
                                    // adinv and adinv-an in USD add their unit prices, plain first
                                    // and then -an.
                                    var adinvUSD = addonsList?.FirstOrDefault(x => x.Code == "uk-mys-adinv")?.Currencies?.FirstOrDefault(x => x.Currency == "USD")?.UnitAmount;
                                    if (adinvUSD != null)
                                    {
                                        Tax += (float)adinvUSD;
                                    }
                                    var adinvANUSD = addonsList?.FirstOrDefault(x => x.Code == "uk-mys-adinv-an")?.Currencies?.FirstOrDefault(x => x.Currency == "USD")?.UnitAmount;
                                    if (adinvANUSD != null)
                                    {
                                        Tax += (float)adinvANUSD;
                                    }
                                    // est and est-an add their USD prices. Like every shared
                                    // add-on, they are summed regardless of industry, so even a
                                    // company whose industry matched no base branch gets them.
                                    var estUSD = addonsList?.FirstOrDefault(x => x.Code == "uk-mys-est")?.Currencies?.FirstOrDefault(x => x.Currency == "USD")?.UnitAmount;
                                    if (estUSD != null)
                                    {
                                        Tax += (float)estUSD;
                                    }
                                    var estANUSD = addonsList?.FirstOrDefault(x => x.Code == "uk-mys-est-an")?.Currencies?.FirstOrDefault(x => x.Currency == "USD")?.UnitAmount;
                                    if (estANUSD != null)
                                    {
                                        Tax += (float)estANUSD;
                                    }
                                    var jobUSD = addonsList?.FirstOrDefault(x => x.Code == "uk-mys-job")?.Currencies?.FirstOrDefault(x => x.Currency == "USD")?.UnitAmount;
                                    if (jobUSD != null)
                                    {
                                        Tax += (float)jobUSD;
                                    }
                                    var jobANUSD = addonsList?.FirstOrDefault(x => x.Code == "uk-mys-job-an")?.Currencies?.FirstOrDefault(x => x.Currency == "USD")?.UnitAmount;
                                    if (jobANUSD != null)
                                    {
                                        Tax += (float)jobANUSD;
                                    }
                                    var invUSD = addonsList?.FirstOrDefault(x => x.Code == "uk-mys-inv")?.Currencies?.FirstOrDefault(x => x.Currency == "USD")?.UnitAmount;
                                    if (invUSD != null)
                                    {
                                        Tax += (float)invUSD;
                                    }
                                    var invANUSD = addonsList?.FirstOrDefault(x => x.Code == "uk-mys-inv-an")?.Currencies?.FirstOrDefault(x => x.Currency == "USD")?.UnitAmount;
                                    if (invANUSD != null)
                                    {
                                        Tax += (float)invANUSD;
                                    }
                                    // prj and prj-an add their USD prices in the usual order. For
                                    // example, starting from a running total of 123, prj at 7 and
                                    // prj-an at 70 bring it to 200.
                                    var prjUSD = addonsList?.FirstOrDefault(x => x.Code == "uk-mys-prj")?.Currencies?.FirstOrDefault(x => x.Currency == "USD")?.UnitAmount;
                                    if (prjUSD != null)
                                    {
                                        Tax += (float)prjUSD;
                                    }
                                    var prjANUSD = addonsList?.FirstOrDefault(x => x.Code == "uk-mys-prj-an")?.Currencies?.FirstOrDefault(x => x.Currency == "USD")?.UnitAmount;
                                    if (prjANUSD != null)
                                    {
                                        Tax += (float)prjANUSD;
                                    }
                                    var cpUSD = addonsList?.FirstOrDefault(x => x.Code == "uk-mys-cp")?.Currencies?.FirstOrDefault(x => x.Currency == "USD")?.UnitAmount;
                                    if (cpUSD != null)
                                    {
                                        Tax += (float)cpUSD;
                                    }
                                    var cpANUSD = addonsList?.FirstOrDefault(x => x.Code == "uk-mys-cp-an")?.Currencies?.FirstOrDefault(x => x.Currency == "USD")?.UnitAmount;
                                    if (cpANUSD != null)
                                    {
                                        Tax += (float)cpANUSD;
                                    }
                                    // om and om-an in USD. A catalogue entry with these codes but
                                    // no USD price adds nothing.
                                    var omUSD = addonsList?.FirstOrDefault(x => x.Code == "uk-mys-om")?.Currencies?.FirstOrDefault(x => x.Currency == "USD")?.UnitAmount;
                                    if (omUSD != null)
                                    {
                                        Tax += (float)omUSD;
                                    }
                                    var omANUSD = addonsList?.FirstOrDefault(x => x.Code == "uk-mys-om-an")?.Currencies?.FirstOrDefault(x => x.Currency == "USD")?.UnitAmount;
                                    if (omANUSD != null)
                                    {
                                        Tax += (float)omANUSD;
                                    }
                                    // sso and sso-an in USD are flat single-unit prices in this
                                    // sum, just as in the other currencies.
                                    var ssoUSD = addonsList?.FirstOrDefault(x => x.Code == "uk-mys-sso")?.Currencies?.FirstOrDefault(x => x.Currency == "USD")?.UnitAmount;
                                    if (ssoUSD != null)
                                    {
                                        Tax += (float)ssoUSD;
                                    }
                                    var ssoANUSD = addonsList?.FirstOrDefault(x => x.Code == "uk-mys-sso-an")?.Currencies?.FirstOrDefault(x => x.Currency == "USD")?.UnitAmount;
                                    if (ssoANUSD != null)
                                    {
                                        Tax += (float)ssoANUSD;
                                    }

                                    var tsUSD = addonsList?.FirstOrDefault(x => x.Code == "uk-mys-ts")?.Currencies?.FirstOrDefault(x => x.Currency == "USD")?.UnitAmount;
                                    if (tsUSD != null)
                                    {
                                        Tax += (float)tsUSD;
                                    }
                                    var tsANUSD = addonsList?.FirstOrDefault(x => x.Code == "uk-mys-ts-an")?.Currencies?.FirstOrDefault(x => x.Currency == "USD")?.UnitAmount;
                                    if (tsANUSD != null)
                                    {
                                        Tax += (float)tsANUSD;
                                    }
                                    // cont and cont-an add their USD prices, and they are the last
                                    // pair before the tier-based storage lookups.
                                    var contUSD = addonsList?.FirstOrDefault(x => x.Code == "uk-mys-cont")?.Currencies?.FirstOrDefault(x => x.Currency == "USD")?.UnitAmount;
                                    if (contUSD != null)
                                    {
                                        Tax += (float)contUSD;
                                    }
                                    var contANUSD = addonsList?.FirstOrDefault(x => x.Code == "uk-mys-cont-an")?.Currencies?.FirstOrDefault(x => x.Currency == "USD")?.UnitAmount;
                                    if (contANUSD != null)
                                    {
                                        Tax += (float)contANUSD;
                                    }
                                    // US storage again reads only the first tier, and it needs a
                                    // non-empty tier list whenever Tiers is present.
                                    var storUSD = addonsList?.FirstOrDefault(x => x.Code == "uk-mys-stor")?.Tiers?[0].Currencies?.FirstOrDefault(x => x.Currency == "USD")?.UnitAmount;
                                    if (storUSD != null)
                                    {
                                        Tax += (float)storUSD;
                                    }
                                    var storANUSD = addonsList?.FirstOrDefault(x => x.Code == "uk-mys-stor-an")?.Tiers?[0].Currencies?.FirstOrDefault(x => x.Currency == "USD")?.UnitAmount;
                                    if (storANUSD != null)
                                    {
                                        Tax += (float)storANUSD;
                                    }
                                    // qbo and qbo-an in USD are read from the flat list after
                                    // storage.
                                    var qboUSD = addonsList?.FirstOrDefault(x => x.Code == "uk-mys-qbo")?.Currencies?.FirstOrDefault(x => x.Currency == "USD")?.UnitAmount;
                                    if (qboUSD != null)
                                    {
                                        Tax += (float)qboUSD;
                                    }
                                    var qboANUSD = addonsList?.FirstOrDefault(x => x.Code == "uk-mys-qbo-an")?.Currencies?.FirstOrDefault(x => x.Currency == "USD")?.UnitAmount;
                                    if (qboANUSD != null)
                                    {
                                        Tax += (float)qboANUSD;
                                    }
                                    // qbd and qbd-an in USD are read from the add-on's own
                                    // Currencies list, like qbo before them and xro after.
                                    var qbdUSD = addonsList?.FirstOrDefault(x => x.Code == "uk-mys-qbd")?.Currencies?.FirstOrDefault(x => x.Currency == "USD")?.UnitAmount;
                                    if (qbdUSD != null)
                                    {
                                        Tax += (float)qbdUSD;
                                    }
                                    var qbdANUSD = addonsList?.FirstOrDefault(x => x.Code == "uk-mys-qbd-an")?.Currencies?.FirstOrDefault(x => x.Currency == "USD")?.UnitAmount;
                                    if (qbdANUSD != null)
                                    {
                                        Tax += (float)qbdANUSD;
                                    }
                                    var xroUSD = addonsList?.FirstOrDefault(x => x.Code == "uk-mys-xro")?.Currencies?.FirstOrDefault(x => x.Currency == "USD")?.UnitAmount;
                                    if (xroUSD != null)
                                    {
                                        Tax += (float)xroUSD;
                                    }
                                    var xroANUSD = addonsList?.FirstOrDefault(x => x.Code == "uk-mys-xro-an")?.Currencies?.FirstOrDefault(x => x.Currency == "USD")?.UnitAmount;
                                    if (xroANUSD != null)
                                    {
                                        Tax += (float)xroANUSD;
                                    }
                                    // This ends the US pricing. Tax now holds the sum of every USD
                                    // price found.
                                    break;
                                // Country 4 reads GBP with the same uk-mys-a pair for all three
                                // industries as cases 2 and 3. It is the last case, and the switch
                                // has no default section.
                                case 4:
                                    if (Company.Industry.ToLower() == "builder")
                                    {
                                        var advAUD = addonsList?.FirstOrDefault(x => x.Code == "uk-mys-a")?.Currencies?.FirstOrDefault(x => x.Currency == "GBP")?.UnitAmount;
                                        if (advAUD != null)
                                        {
                                            Tax += (float)advAUD;
                                        }
                                    }
                                    // Renovators in this case take the uk-mys-a GBP price, as
                                    // builders and trade do, so the three industries share one
                                    // base amount in GBP.
                                    if (Company.Industry.ToLower() == "renovator")
                                    {
                                        var advAUD = addonsList?.FirstOrDefault(x => x.Code == "uk-mys-a")?.Currencies?.FirstOrDefault(x => x.Currency == "GBP")?.UnitAmount;
                                        if (advAUD != null)
                                        {
                                            Tax += (float)advAUD;
                                        }
                                    }
                                    if (Company.Industry.ToLower() == "trade")
                                    {
                                        var advAUD = addonsList?.FirstOrDefault(x => x.Code == "uk-mys-a")?.Currencies?.FirstOrDefault(x => x.Currency == "GBP")?.UnitAmount;
                                        if (advAUD != null)
                                        {
                                            Tax += (float)advAUD;
                                        }
                                    }
                                    // This is the -an base pass in GBP. A builder with uk-mys-a at
                                    // 20 GBP and uk-mys-a-an at 200 GBP has 220 after it.
                                    if (Company.Industry.ToLower() == "builder")
                                    {
                                        var basictmp = addonsList?.FirstOrDefault(x => x.Code == "uk-mys-a-an")?.Currencies?.FirstOrDefault(x => x.Currency == "GBP")?.UnitAmount;
                                        if (basictmp != null)
                                        {
                                            Tax += (float)basictmp;
                                        }
                                    }
                                    if (Company.Industry.ToLower() == "renovator")
                                    {
                                        var advAUD = addonsList?.FirstOrDefault(x => x.Code == "uk-mys-a-an")?.Currencies?.FirstOrDefault(x => x.Currency == "GBP")?.UnitAmount;
                                        if (advAUD != null)
                                        {
                                            Tax += (float)advAUD;
                                        }
                                    }
                                    // Trade in GBP adds the uk-mys-a-an price, matching renovator
                                    // and builder in this case.
                                    if (Company.Industry.ToLower() == "trade")
                                    {
                                        var advAUD = addonsList?.FirstOrDefault(x => x.Code == "uk-mys-a-an")?.Currencies?.FirstOrDefault(x => x.Currency == "GBP")?.UnitAmount;
                                        if (advAUD != null)
                                        {
                                            Tax += (float)advAUD;
                                        }
                                    }

                                    // The shared GBP list starts here and repeats the same codes
                                    // in the same order as the other three cases.
                                    var repGBP = addonsList?.FirstOrDefault(x => x.Code == "uk-mys-rep")?.Currencies?.FirstOrDefault(x => x.Currency == "GBP")?.UnitAmount;
                                    if (repGBP != null)
                                    {
                                        Tax += (float)repGBP;
                                    }
                                    var repANGBP = addonsList?.FirstOrDefault(x => x.Code == "uk-mys-rep-an")?.Currencies?.FirstOrDefault(x => x.Currency == "GBP")?.UnitAmount;
                                    if (repANGBP != null)
                                    {
                                        Tax += (float)repANGBP;
                                    }
                                    var frmGBP = addonsList?.FirstOrDefault(x => x.Code == "uk-mys-frm")?.Currencies?.FirstOrDefault(x => x.Currency == "GBP")?.UnitAmount;
                                    if (frmGBP != null)
                                    {
                                        Tax += (float)frmGBP;
                                    }
                                    var frmANGBP = addonsList?.FirstOrDefault(x => x.Code == "uk-mys-frm-an")?.Currencies?.FirstOrDefault(x => x.Currency == "GBP")?.UnitAmount;
                                    if (frmANGBP != null)
                                    {
                                        Tax += (float)frmANGBP;
                                    }
                                    // psc and psc-an in GBP. Each adds its unit price once when
                                    // present, so psc at 9 GBP with psc-an missing adds 9.
                                    var pscGBP = addonsList?.FirstOrDefault(x => x.Code == "uk-mys-psc")?.Currencies?.FirstOrDefault(x => x.Currency == "GBP")?.UnitAmount;
                                    if (pscGBP != null)
                                    {
                                        Tax += (float)pscGBP;
                                    }
                                    var pscANGBP = addonsList?.FirstOrDefault(x => x.Code == "uk-mys-psc-an")?.Currencies?.FirstOrDefault(x => x.Currency == "GBP")?.UnitAmount;
                                    if (pscANGBP != null)
                                    {
                                        Tax += (float)pscANGBP;
                                    }
                                    var assGBP = addonsList?.FirstOrDefault(x => x.Code == "uk-mys-ass")?.Currencies?.FirstOrDefault(x => x.Currency == "GBP")?.UnitAmount;
                                    if (assGBP != null)
                                    {
                                        Tax += (float)assGBP;
                                    }
                                    var assANGBP = addonsList?.FirstOrDefault(x => x.Code == "uk-mys-ass-an")?.Currencies?.FirstOrDefault(x => x.Currency == "GBP")?.UnitAmount;
                                    if (assANGBP != null)
                                    {
                                        Tax += (float)assANGBP;
                                    }
                                    // adinv and adinv-an in GBP each add one unit price when
                                    // present.
                                    var adinvGBP = addonsList?.FirstOrDefault(x => x.Code == "uk-mys-adinv")?.Currencies?.FirstOrDefault(x => x.Currency == "GBP")?.UnitAmount;
                                    if (adinvGBP != null)
                                    {
                                        Tax += (float)adinvGBP;
                                    }
                                    var adinvANGBP = addonsList?.FirstOrDefault(x => x.Code == "uk-mys-adinv-an")?.Currencies?.FirstOrDefault(x => x.Currency == "GBP")?.UnitAmount;
                                    if (adinvANGBP != null)
                                    {
                                        Tax += (float)adinvANGBP;
                                    }
                                    // est and est-an in GBP follow the plain-then-an order. A GBP
                                    // price of 0 is added like any other and leaves the total
                                    // unchanged.
                                    var estGBP = addonsList?.FirstOrDefault(x => x.Code == "uk-mys-est")?.Currencies?.FirstOrDefault(x => x.Currency == "GBP")?.UnitAmount;
                                    if (estGBP != null)
                                    {
                                        Tax += (float)estGBP;
                                    }
                                    var estANGBP = addonsList?.FirstOrDefault(x => x.Code == "uk-mys-est-an")?.Currencies?.FirstOrDefault(x => x.Currency == "GBP")?.UnitAmount;
                                    if (estANGBP != null)
                                    {
                                        Tax += (float)estANGBP;
                                    }
                                    var jobGBP = addonsList?.FirstOrDefault(x => x.Code == "uk-mys-job")?.Currencies?.FirstOrDefault(x => x.Currency == "GBP")?.UnitAmount;
                                    if (jobGBP != null)
                                    {
                                        Tax += (float)jobGBP;
                                    }
                                    var jobANGBP = addonsList?.FirstOrDefault(x => x.Code == "uk-mys-job-an")?.Currencies?.FirstOrDefault(x => x.Currency == "GBP")?.UnitAmount;
                                    if (jobANGBP != null)
                                    {
                                        Tax += (float)jobANGBP;
                                    }
                                    var invGBP = addonsList?.FirstOrDefault(x => x.Code == "uk-mys-inv")?.Currencies?.FirstOrDefault(x => x.Currency == "GBP")?.UnitAmount;
                                    if (invGBP != null)
                                    {
                                        Tax += (float)invGBP;
                                    }
                                    var invANGBP = addonsList?.FirstOrDefault(x => x.Code == "uk-mys-inv-an")?.Currencies?.FirstOrDefault(x => x.Currency == "GBP")?.UnitAmount;
                                    if (invANGBP != null)
                                    {
                                        Tax += (float)invANGBP;
                                    }
                                    // prj and prj-an add their GBP prices. A missing GBP entry on
                                    // either one contributes nothing and raises no exception.
                                    var prjGBP = addonsList?.FirstOrDefault(x => x.Code == "uk-mys-prj")?.Currencies?.FirstOrDefault(x => x.Currency == "GBP")?.UnitAmount;
                                    if (prjGBP != null)
                                    {
                                        Tax += (float)prjGBP;
                                    }
                                    var prjANGBP = addonsList?.FirstOrDefault(x => x.Code == "uk-mys-prj-an")?.Currencies?.FirstOrDefault(x => x.Currency == "GBP")?.UnitAmount;
                                    if (prjANGBP != null)
                                    {
                                        Tax += (float)prjANGBP;
                                    }
                                    // This is the cp pair in GBP, looked up by the same codes the
                                    // recount matches later.
                                    var cpGBP = addonsList?.FirstOrDefault(x => x.Code == "uk-mys-cp")?.Currencies?.FirstOrDefault(x => x.Currency == "GBP")?.UnitAmount;
                                    if (cpGBP != null)
                                    {
                                        Tax += (float)cpGBP;
                                    }
                                    var cpANGBP = addonsList?.FirstOrDefault(x => x.Code == "uk-mys-cp-an")?.Currencies?.FirstOrDefault(x => x.Currency == "GBP")?.UnitAmount;
                                    if (cpANGBP != null)
                                    {
                                        Tax += (float)cpANGBP;
                                    }
                                    // om and om-an in GBP. Like the others, they are added even if
                                    // the company's plan lacks them.
                                    var omGBP = addonsList?.FirstOrDefault(x => x.Code == "uk-mys-om")?.Currencies?.FirstOrDefault(x => x.Currency == "GBP")?.UnitAmount;
                                    if (omGBP != null)
                                    {
                                        Tax += (float)omGBP;
                                    }
                                    var omANGBP = addonsList?.FirstOrDefault(x => x.Code == "uk-mys-om-an")?.Currencies?.FirstOrDefault(x => x.Currency == "GBP")?.UnitAmount;
                                    if (omANGBP != null)
                                    {
                                        Tax += (float)omANGBP;
                                    }
                                    var ssoGBP = addonsList?.FirstOrDefault(x => x.Code == "uk-mys-sso")?.Currencies?.FirstOrDefault(x => x.Currency == "GBP")?.UnitAmount;
                                    if (ssoGBP != null)
                                    {
                                        Tax += (float)ssoGBP;
                                    }
                                    var ssoANGBP = addonsList?.FirstOrDefault(x => x.Code == "uk-mys-sso-an")?.Currencies?.FirstOrDefault(x => x.Currency == "GBP")?.UnitAmount;
                                    if (ssoANGBP != null)
                                    {
                                        Tax += (float)ssoANGBP;
                                    }

                                    // ts and ts-an in GBP are summed after sso, as in the other
                                    // currencies.
                                    var tsGBP = addonsList?.FirstOrDefault(x => x.Code == "uk-mys-ts")?.Currencies?.FirstOrDefault(x => x.Currency == "GBP")?.UnitAmount;
                                    if (tsGBP != null)
                                    {
                                        Tax += (float)tsGBP;
                                    }
                                    var tsANGBP = addonsList?.FirstOrDefault(x => x.Code == "uk-mys-ts-an")?.Currencies?.FirstOrDefault(x => x.Currency == "GBP")?.UnitAmount;
                                    if (tsANGBP != null)
                                    {
                                        Tax += (float)tsANGBP;
                                    }
                                    var contGBP = addonsList?.FirstOrDefault(x => x.Code == "uk-mys-cont")?.Currencies?.FirstOrDefault(x => x.Currency == "GBP")?.UnitAmount;
                                    if (contGBP != null)
                                    {
                                        Tax += (float)contGBP;
                                    }
                                    var contANGBP = addonsList?.FirstOrDefault(x => x.Code == "uk-mys-cont-an")?.Currencies?.FirstOrDefault(x => x.Currency == "GBP")?.UnitAmount;
                                    if (contANGBP != null)
                                    {
                                        Tax += (float)contANGBP;
                                    }
                                    // GBP storage reads the first tier, like the storage lookups
                                    // in every other case.
                                    var storGBP = addonsList?.FirstOrDefault(x => x.Code == "uk-mys-stor")?.Tiers?[0].Currencies?.FirstOrDefault(x => x.Currency == "GBP")?.UnitAmount;
                                    if (storGBP != null)
                                    {
                                        Tax += (float)storGBP;
                                    }
                                    var storANGBP = addonsList?.FirstOrDefault(x => x.Code == "uk-mys-stor-an")?.Tiers?[0].Currencies?.FirstOrDefault(x => x.Currency == "GBP")?.UnitAmount;
                                    if (storANGBP != null)
                                    {
                                        Tax += (float)storANGBP;
                                    }
                                    // qbo and qbo-an in GBP follow storage and go back to the flat
                                    // Currencies list.
                                    var qboGBP = addonsList?.FirstOrDefault(x => x.Code == "uk-mys-qbo")?.Currencies?.FirstOrDefault(x => x.Currency == "GBP")?.UnitAmount;
                                    if (qboGBP != null)
                                    {
                                        Tax += (float)qboGBP;
                                    }
                                    var qboANGBP = addonsList?.FirstOrDefault(x => x.Code == "uk-mys-qbo-an")?.Currencies?.FirstOrDefault(x => x.Currency == "GBP")?.UnitAmount;
                                    if (qboANGBP != null)
                                    {
                                        Tax += (float)qboANGBP;
                                    }
                                    // qbd and qbd-an in GBP come from the flat Currencies list
                                    // again, not from a tier.
                                    var qbdGBP = addonsList?.FirstOrDefault(x => x.Code == "uk-mys-qbd")?.Currencies?.FirstOrDefault(x => x.Currency == "GBP")?.UnitAmount;
                                    if (qbdGBP != null)
                                    {
                                        Tax += (float)qbdGBP;
                                    }
                                    var qbdANGBP = addonsList?.FirstOrDefault(x => x.Code == "uk-mys-qbd-an")?.Currencies?.FirstOrDefault(x => x.Currency == "GBP")?.UnitAmount;
                                    if (qbdANGBP != null)
                                    {
                                        Tax += (float)qbdANGBP;
                                    }
                                    // xro and xro-an are the final GBP lookups. Once they are
                                    // added, the GBP total is complete.
                                    var xroGBP = addonsList?.FirstOrDefault(x => x.Code == "uk-mys-xro")?.Currencies?.FirstOrDefault(x => x.Currency == "GBP")?.UnitAmount;
                                    if (xroGBP != null)
                                    {
                                        Tax += (float)xroGBP;
                                    }
                                    var xroANGBP = addonsList?.FirstOrDefault(x => x.Code == "uk-mys-xro-an")?.Currencies?.FirstOrDefault(x => x.Currency == "GBP")?.UnitAmount;
                                    if (xroANGBP != null)
                                    {
                                        Tax += (float)xroANGBP;
                                    }
                                    // After this break, Tax holds the GBP total. Nothing after the
                                    // switch reads countryID again.
                                    break;
                            }

                            // An engineer never keeps the company-admin flag. This runs before the
                            // plan update, so the change is in place even if the PUT fails.
                            if (user2.IsEngineer is not null && user2.IsEngineer == true)
                            {
                                // The flag is cleared on the caller's object only. Nothing in this
                                // method sends user2 to the server, and the plan-change body below
                                // sets userC to null.
                                user2.isCompanyAdmin = false;
                            }
                            // Stays null for any industry other than builder, renovator or trade.
                            // In that case no recount or PUT happens, but the method still returns
                            // true.
                            MYSPlanAddOn? stAddon = null;
                            // Industry is lower-cased again here, so Company.Industry has to be
                            // non-null on this path as well. Only builders look for the uk-mys-s
                            // pair; the other two industries share the uk-mys-a pair.
                            if (Company.Industry.ToLower() == "builder")
                            {
                                // Each lookup accepts either the plain code or its "-an" variant,
                                // and takes whichever the plan lists first.
                                stAddon = subscrMix.Plan.AddOns.FirstOrDefault(x => x.AddonCode == "uk-mys-s" || x.AddonCode == "uk-mys-s-an");
                            }
                            if (Company.Industry.ToLower() == "renovator")
                            {
                                // Renovators and trade resolve to the same plan add-on, so for a
                                // given plan the two industries always end up with the same base
                                // quantity and price.
                                stAddon = subscrMix.Plan.AddOns.FirstOrDefault(x => x.AddonCode == "uk-mys-a" || x.AddonCode == "uk-mys-a-an");
                            }
                            if (Company.Industry.ToLower() == "trade")
                            {
                                stAddon = subscrMix.Plan.AddOns.FirstOrDefault(x => x.AddonCode == "uk-mys-a" || x.AddonCode == "uk-mys-a-an");
                            }
                            
                            // These lookups do not depend on the industry. The sub argument, its
                            // Plan and the AddOns list must be non-null here, since they are
                            // dereferenced without checks. For example, if uk-mys-qbo-an is listed
                            // before uk-mys-qbo, qboAddon is the -an entry and the other entry is
                            // left untouched by the recount.
                            var qboAddon = subscrMix.Plan.AddOns.FirstOrDefault(x => x.AddonCode == "uk-mys-qbo" || x.AddonCode == "uk-mys-qbo-an");
                            var qbdAddon = subscrMix.Plan.AddOns.FirstOrDefault(x => x.AddonCode == "uk-mys-qbd" || x.AddonCode == "uk-mys-qbd-an");
                            // xro completes the three add-ons that are later fixed at quantity 1.
                            var xroAddon = subscrMix.Plan.AddOns.FirstOrDefault(x => x.AddonCode == "uk-mys-xro" || x.AddonCode == "uk-mys-xro-an");
                            // rep is the first add-on that the recount sets to the user count. A
                            // plan without either rep code leaves repAddon null and skips that
                            // block.
                            var repAddon = subscrMix.Plan.AddOns.FirstOrDefault(x => x.AddonCode == "uk-mys-rep" || x.AddonCode == "uk-mys-rep-an");
                            // frm, like rep, is matched by either form of its code.
                            var frmAddon = subscrMix.Plan.AddOns.FirstOrDefault(x => x.AddonCode == "uk-mys-frm" || x.AddonCode == "uk-mys-frm-an");
                            var pscAddon = subscrMix.Plan.AddOns.FirstOrDefault(x => x.AddonCode == "uk-mys-psc" || x.AddonCode == "uk-mys-psc-an");
                            var assAddon = subscrMix.Plan.AddOns.FirstOrDefault(x => x.AddonCode == "uk-mys-ass" || x.AddonCode == "uk-mys-ass-an");
                            var adinvAddon = subscrMix.Plan.AddOns.FirstOrDefault(x => x.AddonCode == "uk-mys-adinv" || x.AddonCode == "uk-mys-adinv-an");
                            var estAddon = subscrMix.Plan.AddOns.FirstOrDefault(x => x.AddonCode == "uk-mys-est" || x.AddonCode == "uk-mys-est-an");
                            // The job add-on is matched here by its plain or -an code, like the
                            // others.
                            var jobAddon = subscrMix.Plan.AddOns.FirstOrDefault(x => x.AddonCode == "uk-mys-job" || x.AddonCode == "uk-mys-job-an");
                            // inv is matched by its plain or -an code. Its quantity block below
                            // comes right after est.
                            var invAddon = subscrMix.Plan.AddOns.FirstOrDefault(x => x.AddonCode == "uk-mys-inv" || x.AddonCode == "uk-mys-inv-an");
                            var prjAddon = subscrMix.Plan.AddOns.FirstOrDefault(x => x.AddonCode == "uk-mys-prj" || x.AddonCode == "uk-mys-prj-an");
                            var cmAddon = subscrMix.Plan.AddOns.FirstOrDefault(x => x.AddonCode == "uk-mys-cp" || x.AddonCode == "uk-mys-cp-an");
                            // om is matched the same way. A plan listing neither om code leaves
                            // omAddon null, and its block is skipped.
                            var omAddon = subscrMix.Plan.AddOns.FirstOrDefault(x => x.AddonCode == "uk-mys-om" || x.AddonCode == "uk-mys-om-an");
                            var ssoAddon = subscrMix.Plan.AddOns.FirstOrDefault(x => x.AddonCode == "uk-mys-sso" || x.AddonCode == "uk-mys-sso-an");
                            // ts and cont are matched by their plain or -an code as well. Each
                            // block below checks for null before touching the add-on.
                            var tsAddon = subscrMix.Plan.AddOns.FirstOrDefault(x => x.AddonCode == "uk-mys-ts" || x.AddonCode == "uk-mys-ts-an");
                            var contAddon = subscrMix.Plan.AddOns.FirstOrDefault(x => x.AddonCode == "uk-mys-cont" || x.AddonCode == "uk-mys-cont-an");
                            // storAddon decides whether the container-size request below is made
                            // at all. A plan without a storage add-on never triggers it.
                            var storAddon = subscrMix.Plan.AddOns.FirstOrDefault(x => x.AddonCode == "uk-mys-stor" || x.AddonCode == "uk-mys-stor-an");
                            // The user-count request, the storage request and the PUT all depend
                            // on finding the industry's base add-on. A plan carrying only qbo, for
                            // example, sends no request from here, and the method returns true.
                            // For a builder, the base add-on must be uk-mys-s or uk-mys-s-an, so a
                            // builder plan carrying only uk-mys-a also sends nothing.
                            if (stAddon != null)
                            {
                                // mixPlan is read from sub.Plan. Each block below rewrites its
                                // AmountCents, and this plan is the one wrapped into the request.
                                var mixPlan = subscrMix.Plan;
                                // newPlans starts empty and is replaced by a one-item list once
                                // every quantity has been set.
                                var newPlans = new List<MYSPlan>();
                                // The 0 start value is replaced by the count request before any
                                // add-on reads it.
                                var usersCount = 0;
                                // This runs only once a base add-on has been found, so a plan
                                // without one never requests the user count.
                                await httpService.setToken();
                                // This count becomes the quantity of every per-user add-on below.
                                usersCount = await _httpClient.GetFromJsonAsync<int>($"/GetUsersCount", new JsonSerializerOptions
                                {
                                    PropertyNameCaseInsensitive = false,
                                    ReferenceHandler = ReferenceHandler.Preserve,
                                    MaxDepth = 128 // May throw an exception if the depth exceeds the limit
                                });
                                // Each add-on block below assigns mixPlan.AmountCents in turn. The
                                // value that is sent is therefore the one set by the last present
                                // add-on in this order, with storage last.
                                if (stAddon != null)
                                {
                                    // The quantity is set outright, not decremented. With 3 users,
                                    // the base add-on's DefaultQuantity becomes 3 whatever it held
                                    // before.
                                    stAddon.DefaultQuantity = usersCount;
                                    // This is the only line here that multiplies by 100. For
                                    // example, with AmountCents 500 and 3 users: 500 × 100 × 3 =
                                    // 150000.
                                    mixPlan.AmountCents = stAddon.AmountCents == null ? null : stAddon.AmountCents * 100 * stAddon.DefaultQuantity;
                                }
                                // For example, a qbo add-on that had DefaultQuantity 2 comes out
                                // at 1, and the plan total becomes its AmountCents times 1,
                                // replacing the base add-on's product.
                                if (qboAddon != null)
                                {
                                    // QBO, QBD and XRO are fixed at quantity 1 whatever the user
                                    // count.
                                    qboAddon.DefaultQuantity = 1;
                                    // If qbo's AmountCents is null, the plan total becomes null. A
                                    // later block with a non-null amount replaces it again.
                                    mixPlan.AmountCents = qboAddon.AmountCents == null ? null : qboAddon.AmountCents * qboAddon.DefaultQuantity;
                                }
                                if (qbdAddon != null)
                                {
                                    qbdAddon.DefaultQuantity = 1;
                                    // qbd works like qbo: its quantity is 1, and its AmountCents
                                    // alone becomes the plan total at this step, for example 900
                                    // for an AmountCents of 900.
                                    mixPlan.AmountCents = qbdAddon.AmountCents == null ? null : qbdAddon.AmountCents * qbdAddon.DefaultQuantity;
                                }
                                if (xroAddon != null)
                                {
                                    xroAddon.DefaultQuantity = 1;
                                    // xro is the last fixed-quantity add-on. The per-user blocks
                                    // that follow overwrite the total it sets when their add-ons
                                    // are present.
                                    mixPlan.AmountCents = xroAddon.AmountCents == null ? null : xroAddon.AmountCents * xroAddon.DefaultQuantity;
                                }
                                // rep takes the user count. With 4 users and rep AmountCents 200,
                                // the plan total is set to 800 at this step.
                                if (repAddon != null)
                                {
                                    repAddon.DefaultQuantity = usersCount;
                                    // If rep's AmountCents is null, the total becomes null here.
                                    // Only a later block with a non-null amount sets a number
                                    // again.
                                    mixPlan.AmountCents = repAddon.AmountCents == null ? null : repAddon.AmountCents * repAddon.DefaultQuantity;
                                }
                                if (frmAddon != null)
                                {
                                    frmAddon.DefaultQuantity = usersCount;
                                    // frm with AmountCents 150 and 4 users sets the total to 600,
                                    // replacing rep's 800 from the block before.
                                    mixPlan.AmountCents = frmAddon.AmountCents == null ? null : frmAddon.AmountCents * frmAddon.DefaultQuantity;
                                }
                                if (pscAddon != null)
                                {
                                    pscAddon.DefaultQuantity = usersCount;
                                    mixPlan.AmountCents = pscAddon.AmountCents == null ? null : pscAddon.AmountCents * pscAddon.DefaultQuantity;
                                }
                                if (assAddon != null)
                                {
                                    assAddon.DefaultQuantity = usersCount;
                                    // ass is multiplied by the user count with no factor of 100,
                                    // unlike the base add-on. ass AmountCents 300 with 4 users
                                    // gives 1200.
                                    mixPlan.AmountCents = assAddon.AmountCents == null ? null : assAddon.AmountCents * assAddon.DefaultQuantity;
                                }
                                if (adinvAddon != null)
                                {
                                    adinvAddon.DefaultQuantity = usersCount;
                                    // adinv takes the user count like ass. With 4 users and
                                    // AmountCents 120, the total becomes 480.
                                    mixPlan.AmountCents = adinvAddon.AmountCents == null ? null : adinvAddon.AmountCents * adinvAddon.DefaultQuantity;
                                }
                                if (estAddon != null)
                                {
                                    estAddon.DefaultQuantity = usersCount;
                                    // With usersCount 0, the product is 0, not null, as long as
                                    // AmountCents is set. est follows this rule like every
                                    // per-user block.
                                    mixPlan.AmountCents = estAddon.AmountCents == null ? null : estAddon.AmountCents * estAddon.DefaultQuantity;
                                }
                                if (invAddon != null)
                                {
                                    invAddon.DefaultQuantity = usersCount;
                                    mixPlan.AmountCents = invAddon.AmountCents == null ? null : invAddon.AmountCents * invAddon.DefaultQuantity;
                                }
                                if (prjAddon != null)
                                {
                                    prjAddon.DefaultQuantity = usersCount;
                                    // prj takes the user count, and its product replaces whatever
                                    // total the earlier blocks set. With prj AmountCents 50 and 4
                                    // users, the total is now 200.
                                    mixPlan.AmountCents = prjAddon.AmountCents == null ? null : prjAddon.AmountCents * prjAddon.DefaultQuantity;
                                }
                                if (cmAddon != null)
                                {
                                    cmAddon.DefaultQuantity = usersCount;
                                    mixPlan.AmountCents = cmAddon.AmountCents == null ? null : cmAddon.AmountCents * cmAddon.DefaultQuantity;
                                }
                                if (omAddon != null)
                                {
                                    omAddon.DefaultQuantity = usersCount;
                                    // om takes the user count. With 2 users and AmountCents 90,
                                    // the total becomes 180.
                                    mixPlan.AmountCents = omAddon.AmountCents == null ? null : omAddon.AmountCents * omAddon.DefaultQuantity;
                                }
                                if (ssoAddon != null)
                                {
                                    ssoAddon.DefaultQuantity = usersCount;
                                    // sso gets the user count here, though the switch summed it as
                                    // a single flat price.
                                    mixPlan.AmountCents = ssoAddon.AmountCents == null ? null : ssoAddon.AmountCents * ssoAddon.DefaultQuantity;
                                }
                                if (tsAddon != null)
                                {
                                    tsAddon.DefaultQuantity = usersCount;
                                    // ts takes the user count, like the blocks before it.
                                    mixPlan.AmountCents = tsAddon.AmountCents == null ? null : tsAddon.AmountCents * tsAddon.DefaultQuantity;
                                }
                                if (contAddon != null)
                                {
                                    contAddon.DefaultQuantity = usersCount;
                                    // cont is the last per-user block. When the plan has no
                                    // storage add-on, its product is the AmountCents that goes out
                                    // in the PUT.
                                    mixPlan.AmountCents = contAddon.AmountCents == null ? null : contAddon.AmountCents * contAddon.DefaultQuantity;
                                }
                                // The storage quantity comes from the container size, not the user
                                // count, and this is the only place in the method where the size
                                // is requested.
                                if (storAddon != null)
                                {
                                    // This token call and the size request run only when the plan
                                    // carries a storage add-on.
                                    await httpService.setToken();
                                    // Converts the container size from bytes to decimal gigabytes.
                                    // For example, 2,400,000,000 bytes / 10^9 = 2.4.
                                    var storadd = await _httpClient.GetFromJsonAsync<long>($"/getContainerSize", new JsonSerializerOptions
                                    {
                                        PropertyNameCaseInsensitive = false,
                                        ReferenceHandler = ReferenceHandler.Preserve,
                                        MaxDepth = 128 // May throw an exception if the depth exceeds the limit
                                    }) / (1000d * 1000d * 1000d);
                                    // Anything below 1 GB is billed as quantity 0. For example,
                                    // 0.7 GB gives 0.
                                    if (storadd < 1)
                                    {
                                        // An empty container at 0 bytes also lands here. Any size
                                        // of at least 1 GB goes to the else branch, so a nonzero
                                        // storage quantity is always at least 1; for example, 1.2
                                        // GB rounds to 1.
                                        storAddon.DefaultQuantity = 0;
                                        // With quantity 0, the product is 0 when AmountCents is
                                        // set and null otherwise.
                                        mixPlan.AmountCents = storAddon.AmountCents == null ? null : storAddon.AmountCents * storAddon.DefaultQuantity;
                                    }
                                    else
                                    {
                                        // Math.Round uses banker's rounding by default, so 2.4
                                        // becomes 2, 2.5 becomes 2 and 3.5 becomes 4.
                                        storAddon.DefaultQuantity = Convert.ToInt32(Math.Round(storadd, 0));
                                        // For example, 3.7 GB rounds to 4, and with AmountCents
                                        // 250 the plan total becomes 1000; since storage is the
                                        // last block, that is the value sent. Convert.ToInt32
                                        // throws OverflowException for a size that rounds past
                                        // int.MaxValue gigabytes.
                                        mixPlan.AmountCents = storAddon.AmountCents == null ? null : storAddon.AmountCents * storAddon.DefaultQuantity;
                                    }
                                }
                                // Only the edited plan is sent, and the add-on list inside it
                                // carries the new quantities set above.
                                newPlans = new List<MYSPlan> { mixPlan };
                                // subscrMix has already been dereferenced above, so the account
                                // code here is taken from the subscription's AccountInfo.
                                var accCode = subscrMix == null ? Company.CompanyCatalog : subscrMix.AccountInfo.AccountCode;
                                // The try covers building the body, the token call, the PUT and
                                // reading the reply, but none of the GET requests above.
                                try
                                {
                                    // Sends the single edited plan as a one-item list, with no
                                    // coupon and no user attached.
                                    var datasent = new mibetix.shared.ModelsEx.changePlanForExData() { accountCode = accCode, newPlans = newPlans, coupon = null, userC = null,email = Company.Email };
                                    // The token call sits inside the try, so an exception it
                                    // raises also turns into a false return.
                                    await httpService.setToken();
                                    // With ReferenceHandler.Preserve, the body is written with $id
                                    // on each object and $values wrappers around collections.
                                    // PutAsJsonAsync returns the response whatever its status, so
                                    // the outcome here turns on sending and on reading the body as
                                    // changePlanForExRet. Both awaits, the send and the body read,
                                    // sit inside the try.
                                    var result = await (await _httpClient.PutAsJsonAsync($"/ChangePlanForCompanyEx", datasent, new JsonSerializerOptions
                                    {
                                        PropertyNameCaseInsensitive = false,
                                        ReferenceHandler = ReferenceHandler.Preserve,
                                        MaxDepth = 128 // May throw an exception if the depth exceeds the limit
                                    }))
                                        .Content.ReadFromJsonAsync<mibetix.shared.ModelsEx.changePlanForExRet>(new JsonSerializerOptions
                                        {
                                            PropertyNameCaseInsensitive = false,
                                            ReferenceHandler = ReferenceHandler.Preserve,
                                            MaxDepth = 128 // May throw an exception if the depth exceeds the limit
                                        });
                                    

                                }
                                catch (Exception)
                                {
                                    // A failed request or an unreadable response makes the method
                                    // return false. Quantities already changed on sub stay
                                    // changed.
                                    return false;
                                }
                                
                            }
                        }
                        
                        // This returns true whenever nothing threw, whether the PUT completed or
                        // was never built because no base add-on was found. The caller cannot tell
                        // from the result whether a request was sent.
                        return true;
                    }
                    
                    // This is reached only on a mixed, non-standard plan. No recount is made
                    // there; only the engineer's admin flag is cleared.
                    if (user2 is not null && user2.IsEngineer is not null && user2.IsEngineer == true) {
                        // This clears the flag on the caller's user object only; no request
                        // carries the change from this branch.
                        user2.isCompanyAdmin = false;
                        // This returns true at once. The fallback block below the outer if is
                        // never reached from the mixed branch.
                        return true;
                    }
                    
                    // A non-engineer or a null user also ends here with true and no request sent.
                    return true;
                }
            }
            // This path is reached when the preference flag is null or the company is not an
            // active mixed subscriber.
            if (user2 is not null )
            {
                // Unlike the mixed path, this check does not depend on the subscription, so an
                // engineer's flag is cleared even when no subscription was loaded.
                if (user2.IsEngineer is not null && user2.IsEngineer == true)
                {
                    // Only the passed-in user object changes. The PUT below sends the plan and the
                    // account code, not the user.
                    user2.isCompanyAdmin = false;
                }
                {
                    // Here the freshly loaded subscription is edited, not the sub argument.
                    if (subscr is not null)
                    {
                        // Only the plan's first add-on is adjusted, and its quantity is increased
                        // by one. If the plan has no add-ons, no request is sent.
                        var checkHasAddon = subscr.Plan.AddOns.FirstOrDefault();
                        // The lookup just above needs a non-null Plan and AddOns list, since both
                        // are dereferenced without checks. Which add-on comes first depends only
                        // on list order, not on its code.
                        if (checkHasAddon is not null)
                        {
                            // For example, quantity 3 becomes 4, and that new value is what the
                            // amount below multiplies by.
                            checkHasAddon.DefaultQuantity++;
                            
                            // Divides by 100 where the mixed path multiplies. For example,
                            // AmountCents 1500 with quantity 4 gives 1500 / 100 × 4 = 60.
                            subscr.Plan.AmountCents = checkHasAddon.AmountCents is null ? null : checkHasAddon.AmountCents / 100 * checkHasAddon.DefaultQuantity;
                            // The try covers the token call, the PUT and reading the reply. The
                            // quantity and amount changes above are already made by then.
                            try
                            {
                                // The plan travels on its own as newPlan rather than in a list,
                                // with the account code taken from AccountInfo, which must be
                                // non-null on this path.
                                var datasent = new mibetix.shared.ModelsEx.changePlanForData() { accountCode = subscr.AccountInfo.AccountCode, newPlan = subscr.Plan,email = Company.Email };
                                // As on the mixed path, an exception from this token call is
                                // caught and returns false.
                                await httpService.setToken();
                                // The reply is read as an MYSSubscription, a different type from
                                // the mixed path's reply. PutAsJsonAsync returns the response
                                // whatever its status, so only a send failure or a body that
                                // cannot be read as that type leads to false.
                                var result = await (await _httpClient.PutAsJsonAsync($"/ChangePlanForCompany", datasent, new JsonSerializerOptions
                                {
                                    PropertyNameCaseInsensitive = false,
                                    ReferenceHandler = ReferenceHandler.Preserve,
                                    MaxDepth = 128 // May throw an exception if the depth exceeds the limit
                                }))
                                    .Content.ReadFromJsonAsync<MYSSubscription>(new JsonSerializerOptions
                                    {
                                        PropertyNameCaseInsensitive = false,
                                        ReferenceHandler = ReferenceHandler.Preserve,
                                        MaxDepth = 128 // May throw an exception if the depth exceeds the limit
                                    });
                               
                            }
                            catch (Exception)
                            {
                                // Any exception from the request or from reading the response
                                // returns false. The quantity change stays on the local
                                // subscription object.
                                return false;
                            }
                        }
                    }
                }
            }
            // This returns true for a null user2, a null subscription, a plan with no add-ons, or
            // a completed PUT.
            return true;
        }
    }
}
