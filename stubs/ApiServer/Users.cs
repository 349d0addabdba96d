// Stand-in for the back-end API server (not part of these sources): written from the app's callers.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;
using System.Text.Json.Nodes;
using Microsoft.AspNetCore.Http;

namespace ApiServer
{
    /// <summary>
    /// The users pages (021): the company's users list and counts, a user's record with its account
    /// (Profile.User) and permissions, the edits the detail pages save, e-mail and password changes,
    /// delete, skills, job types, warehouses and forms of a user. Accounts live in Store.Users, profiles
    /// in "profiledata", permissions in "permission". No billing plan is held: the subscription routes
    /// answer that the company has no billing account, and a plan change changes nothing.
    /// </summary>
    public class Users : IRoutes
    {
        public IEnumerable<string> Entities => new[] { "skillset", "warehouse" };

        public IResult Handle(Request r)
        {
            var body = r.Body;
            switch (r.Route)
            {
                case "GetAllCompanyUsersData": return Results.Json(Search(r, body));
                case "GetCompanyUsersData": return Results.Json(Profile(r, r.Q("profiledataID")) is JsonObject p ? Row(r, p) : null);
                case "GetUsersCount": return Results.Json(Profiles(r).Count);
                case "GetIsLockedOutUsersCount": return Results.Json(Profiles(r).Count(p => Account(r, p)?["IsLockedOut"]?.ToString() == "true"));
                case "GetSubUsersCount": return Results.Json(Profiles(r).Count(p => Flag(p, "IsSubcontractor")));
                case "GetAdminUsersCount": return Results.Json(Profiles(r).Count(p => Flag(p, "isCompanyAdmin")));
                case "GetUserByID":
                    var found = Profile(r, r.Q("id") ?? body?.ToString());
                    return found == null ? Results.NotFound() : Results.Json(Full(r, found));
                case "CreateNewTempUser":
                    // A blank user of the caller's company for the create dialog (the caller posts its own
                    // profile); not stored, and its permissions start empty.
                    return Results.Json(new JsonObject { ["ProfileDataID"] = 0, ["ProfileCompanyID"] = r.CompanyId, ["Permissions"] = new JsonObject { ["PermissionsID"] = 0 } });
                case "GetUserTypes":
                    return Results.Json(new JsonArray(new JsonObject { ["ID"] = 0, ["Text"] = "Office User" }, new JsonObject { ["ID"] = 1, ["Text"] = "Field User" }, new JsonObject { ["ID"] = 2, ["Text"] = "Planner" }));
                case "testUniqueProfileD": return Results.Json(Accounts.Find(r.Store, r.Q("email")) == null);
                case "testUnique": return Results.Json(Accounts.Find(r.Store, body?.ToString()) == null);
                case "checkIfCurrentUser": return Results.Json(string.Equals(body?.ToString(), r.User["Email"]?.ToString(), StringComparison.OrdinalIgnoreCase));
                case "DeleteSelectedUser": return Results.Json(Delete(r, body?.ToString()));
                case "UpdateUser": return Results.Json(Update(r, body as JsonObject, false));
                case "UpdateUserAndPerms": return Results.Json(Update(r, body as JsonObject, true));
                case "changeEmail": return Results.Json(ChangeEmail(r, body?["OldEmail"]?.ToString(), body?["NewEmail"]?.ToString()));
                case "ResetUserPassword": return Results.Json(ResetPassword(r, body));
                case "CopyMobileInterfacePermissions": return Results.Json(CopyPermissions(r, body));

                // Billing: no plan or billing account is held here, so none is found and nothing changes.
                case "GetSubscriptionForCompanyNoInv":
                    return Results.Json(Subscription(r));
                // An unpaid company has no subscription (null: the storage add-on callers skip it); a paid one has
                // no billing account here, and its plan no add-ons (the user create/delete callers then change nothing).
                case "GetSubscriptionForCompany":
                    if (r.Store.Company(r.CompanyId)?["SubscriptionStatus"]?.ToString() is null or "0") { return Results.Json((object)null); }
                    var held = Subscription(r);
                    held["Plan"] = new JsonObject { ["AddOns"] = new JsonArray() };
                    return Results.Json(held);
                case "ChangePlanForCompany": return Results.Json(Subscription(r));
                case "ChangePlanForCompanyEx": return Results.Json(new JsonObject { ["subs"] = Subscription(r), ["strName"] = "No Account Found" });
                case "GetGenericAddonsList": return Results.Json(new JsonArray());
                case "GetProfileColumnsVisibilityUser":
                case "saveColumnVisibilityUserListAPI":
                    // The caller's users-list columns; a user who has chosen none yet sees the main ones.
                    string me = r.User["ProfileDataID"].ToString();
                    var colList = r.List("usercolumnsvisibility");
                    var cols = colList.OfType<JsonObject>().FirstOrDefault(c => Store.SameKey(c["ProfileDataId"], me));
                    if (cols == null)
                    {
                        cols = new JsonObject { ["ColumnVisibilityId"] = colList.Count + 1, ["ProfileDataId"] = long.Parse(me) };
                        foreach (var f in new[] { "UserNameColumn", "FullNameColumn", "FullAddressColumn", "WorkPhoneColumn", "WorkMobileColumn", "UserTypeColumn" }) { cols[f] = true; }
                        colList.Add(cols);
                    }
                    if (r.Route == "saveColumnVisibilityUserListAPI" && body is JsonObject sent)
                    {
                        foreach (var c in sent) { if (c.Key.EndsWith("Column")) { cols[c.Key] = c.Value?.DeepClone(); } }
                    }
                    r.Store.Save();
                    return r.Route == "saveColumnVisibilityUserListAPI" ? Results.Json(true) : Results.Json(cols.DeepClone());

                // Skills: company skillsets ("skillset") and a user's mappings ("userskillset", by the account's UserID).
                case "GetSkillsets2": return Results.Json(Clone(r.List("skillset")));
                case "GetUserSkillUser": return Find(r.List("skillset"), "SkillsetID", r.Q("skillid")) is JsonObject s ? Results.Json(s.DeepClone()) : Results.NotFound();
                case "GetUserSkillsets": return Results.Json(Mappings(r, "userskillset", "UserID", r.Q("profileID"), "SkillsetID", "skillset", "Skillset"));
                case "UpdateAndAddSkillsets": return Results.Json(AddMapping(r, body?["a"], body?["skill"], "userskillset", "Users_Skillsets_MappingID", "UserID", "SkillsetID", new JsonObject { ["Pending"] = true }));
                case "DeleteSkillset": return Results.Json(Remove(r, "userskillset", "Users_Skillsets_MappingID", body?["skillmap"]));
                case "ApproveUserSkill": return Results.Json(Set(r, "userskillset", "Users_Skillsets_MappingID", body, "Pending", false));
                case "UnApproveUserSkill": return Results.Json(Set(r, "userskillset", "Users_Skillsets_MappingID", body, "Pending", true));
                case "DeleteAndAddSkillsets":
                    var account = Account(r, Profile(r, body?["a"]?["ProfileDataID"]?.ToString()));
                    if (account == null) { return Results.Json(false); }
                    var skills = r.List("userskillset");
                    var wanted = (body?["skillids"] as JsonArray)?.Select(x => x?.ToString()).ToList() ?? new List<string>();
                    foreach (var m in skills.OfType<JsonObject>().Where(m => Store.SameKey(m["UserID"], account["UserID"].ToString()) && !wanted.Contains(m["SkillsetID"]?.ToString())).ToList()) { skills.Remove(m); }
                    foreach (var id in wanted) { AddMapping(r, body["a"], JsonValue.Create(long.Parse(id)), "userskillset", "Users_Skillsets_MappingID", "UserID", "SkillsetID", new JsonObject { ["Pending"] = true }); }
                    r.Store.Save();
                    return Results.Json(true);

                // Job types of a user ("userjobtype", by the account's UserID under ProfileID), with their own charge rates.
                case "GetUserJobTypes": return Results.Json(Mappings(r, "userjobtype", "ProfileID", r.Q("profileID"), "ActivityItemTypeID", "jobtype", "ActivityItemType"));
                case "UpdateAndAddJobType": return Results.Json(AddMapping(r, body?["a"], body?["wh"], "userjobtype", "UsersActivityItemTypeID", "ProfileID", "ActivityItemTypeID", new JsonObject()));
                case "DeleteJobTypes": return Results.Json(Remove(r, "userjobtype", "UsersActivityItemTypeID", body?["userSkillmap"]));
                case "UpdateUsersAndJobTypes":
                    foreach (var m in (body?["actTypeMap"] as JsonArray)?.OfType<JsonObject>() ?? Enumerable.Empty<JsonObject>()) { Merge(r, "userjobtype", "UsersActivityItemTypeID", m); }
                    return Results.Json(true);
                case "UpdateUsersAndSkillset": return Results.Json(MergeAll(r, "userskillset", "Users_Skillsets_MappingID", body?["skillmaps"]));
                case "UpdateUsersAndWarehouse": return Results.Json(MergeAll(r, "userwarehouse", "WarehouseMappingID", body?["whMap"]));
                // A user's last GPS position ("gpstracking", by ProfileDataID): null while none is stored.
                case "GetLastUserGPSTrackingData":
                    return Results.Json(r.List("gpstracking").OfType<JsonObject>().Where(g => Store.SameKey(g["ProfileDataID"], r.Q("profileid")))
                        .OrderBy(g => JobData.Date(g["CurrentDateTime"])).LastOrDefault()?.DeepClone());
                case "UpdateUserJobTypeCharge": return Results.Json(Merge(r, "userjobtype", "UsersActivityItemTypeID", body as JsonObject));

                // Warehouses of a user ("userwarehouse").
                case "GetUserWarehousesUs": return Results.Json(Mappings(r, "userwarehouse", "UserID", r.Q("profileID"), "WarehouseID", "warehouse", "Warehouse"));
                case "UpdateAndAddWarehouses": return Results.Json(AddMapping(r, body?["a"], body?["wh"], "userwarehouse", "WarehouseMappingID", "UserID", "WarehouseID", new JsonObject()));
                case "DeleteWarehouse": return Results.Json(Remove(r, "userwarehouse", "WarehouseMappingID", body?["whmap"]));

                // A user's hierarchy levels ("hierarchyuser"): replaced as a whole on save.
                case "GetHierarchyUser":
                    return Results.Json(new JsonArray(r.List("hierarchyuser").Where(h => Store.SameKey(h["UserId"], body?.ToString())).Select(h => h.DeepClone()).ToArray()));
                case "CreateHierarchyUserDefinition":
                    string uid = body?["userID"]?.ToString();
                    if (uid == null) { return Results.Json(false); }
                    var hu = r.List("hierarchyuser");
                    foreach (var h in hu.Where(h => Store.SameKey(h["UserId"], uid)).ToList()) { hu.Remove(h); }
                    foreach (var h in (body["c"] as JsonArray)?.OfType<JsonObject>() ?? Enumerable.Empty<JsonObject>())
                    {
                        var item = new JsonObject { ["HierarchyDefinitionsUserAssociationID"] = 0, ["HierarchyDefinitionsID"] = h["HierarchyDefinitionsID"]?.DeepClone(), ["UserId"] = uid, ["UserName"] = h["UserName"]?.DeepClone() };
                        r.Store.AssignKey(r.CompanyId, "hierarchyuser", "HierarchyDefinitionsUserAssociationID", item);
                        hu.Add(item);
                    }
                    r.Store.Save();
                    return Results.Json(true);

                // Forms of a user ("userform": FormID and the account's UserID), over the company's forms ("form");
                // ?searchText= narrows them to the forms whose title holds it.
                case "SearchAllAssociatedUserForms":
                    return Results.Json(new JsonArray(r.List("userform").Where(f => Store.SameKey(f["UserID"], body?.ToString())).Select(f =>
                    {
                        var o = (JsonObject)f.DeepClone();
                        o["Form"] = Find(r.List("form"), "FormID", f["FormID"]?.ToString())?.DeepClone();
                        return (JsonNode)o;
                    }).Where(o => string.IsNullOrWhiteSpace(r.Q("searchText")) || (o["Form"] is JsonObject form && ApiServer.Search.Has(form, r.Q("searchText"), "TitleText"))).ToArray()));
                case "SelectAllAvailableUserFormsToAdd":
                    var taken = r.List("userform").Where(f => Store.SameKey(f["UserID"], body?.ToString())).Select(f => f["FormID"]?.ToString()).ToList();
                    return Results.Json(new JsonArray(r.List("form").OfType<JsonObject>().Where(f => !taken.Any(t => Store.SameKey(f["FormID"], t)))
                        .Select(f => (JsonNode)new JsonObject { ["FormID"] = f["FormID"]?.DeepClone(), ["FormName"] = f["FormName"]?.DeepClone() }).ToArray()));
                case "UpdateAndAddUserForm":
                    string formUser = UserId(r, body?["a"]?["ProfileDataID"]?.ToString());
                    if (formUser == null || body?["frm"] == null || Find(r.List("form"), "FormID", body["frm"].ToString()) == null) { return Results.Json(false); }
                    var uf = new JsonObject { ["RelationshipID"] = 0, ["FormID"] = body["frm"].DeepClone(), ["UserID"] = formUser };
                    r.Store.AssignKey(r.CompanyId, "userform", "RelationshipID", uf);
                    r.List("userform").Add(uf);
                    r.Store.Save();
                    return Results.Json(true);
                case "DeleteUserAndForms": return Results.Json(Remove(r, "userform", "RelationshipID", body));
                case "UpdateUserAndFormsToGCM": return Results.Json(UserId(r, body?["user"]?["ProfileDataID"]?.ToString()) != null);
                case "SearchAllGeneratedUserForms":
                    // ?searchText= narrows them to the forms whose title or user name holds it.
                    return Results.Json(new JsonArray(r.List("generateduserform").Where(f => Store.SameKey(f["UserID"], body?.ToString())
                        && (string.IsNullOrWhiteSpace(r.Q("searchText")) || (f["Form"] is JsonObject form && ApiServer.Search.Has(form, r.Q("searchText"), "TitleText"))
                            || (f["AssetUserAssociation"] is JsonObject user && ApiServer.Search.Has(user, r.Q("searchText"), "UserName")))).Select(f => f.DeepClone()).ToArray()));

                // A user's tasks ("todolistitem"): start, complete, delete.
                case "StartTask": return Results.Json(Set(r, "todolistitem", "ToDoListItemId", body, "IsComplete", false));
                case "CompleteTask":
                    bool done = Set(r, "todolistitem", "ToDoListItemId", body, "IsComplete", true);
                    if (done) { Find(r.List("todolistitem"), "ToDoListItemId", body["ToDoListItemId"].ToString())["CompletedDate"] = DateTime.Now; r.Store.Save(); }
                    return Results.Json(done);
                case "DeleteTask": return Results.Json(Remove(r, "todolistitem", "ToDoListItemId", body));

            }
            return null;
        }

        // ---- users ----

        private static List<JsonObject> Profiles(Request r) => r.List("profiledata").OfType<JsonObject>().ToList();

        private static JsonObject Profile(Request r, string id) => id == null ? null : Profiles(r).FirstOrDefault(p => Store.SameKey(p["ProfileDataID"], id));

        private static bool Flag(JsonObject o, string name) => o[name]?.ToString() == "true";

        /// <summary>The sign-in account of a profile (Store.Users), of the caller's company.</summary>
        private static JsonObject Account(Request r, JsonObject profile) => profile == null ? null
            : r.Store.Users.OfType<JsonObject>().FirstOrDefault(u => u["CompanyID"]?.GetValue<long>() == r.CompanyId && Store.SameKey(u["ProfileDataID"], profile["ProfileDataID"].ToString()));

        private static JsonObject Permissions(Request r, JsonObject profile) =>
            r.List("permission").OfType<JsonObject>().FirstOrDefault(p => Store.SameKey(p["PermissionsID"], profile["PermissionsID"]?.ToString()));

        /// <summary>The profile as ProfileData reads it: with Permissions and Profile.User from the account.</summary>
        internal static JsonObject Full(Request r, JsonObject profile)
        {
            var o = (JsonObject)profile.DeepClone();
            var a = Account(r, profile);
            o["Permissions"] = Permissions(r, profile)?.DeepClone();
            o["Profile"] = new JsonObject
            {
                ["ProfileID"] = profile["ProfileID"]?.DeepClone(),
                ["UserName"] = a?["Email"]?.DeepClone(),
                ["UserID"] = a?["UserID"]?.DeepClone(),
                ["User"] = new JsonObject
                {
                    ["UserID"] = a?["UserID"]?.DeepClone(),
                    ["Username"] = a?["Email"]?.DeepClone(),
                    ["Email"] = a?["Email"]?.DeepClone(),
                    ["IsApproved"] = a != null,
                    ["IsLockedOut"] = a?["IsLockedOut"]?.ToString() == "true",
                    ["CreationDate"] = profile["CreatedDate"]?.DeepClone(),
                },
            };
            return o;
        }

        private static readonly string[] RowFields = { "ProfileDataID", "UserName", "Firstname", "Surname", "Address1", "Address2", "Address3", "Address4", "City", "State", "ZipCode", "Country", "WorkPhone", "WorkMobile", "isCompanyAdmin", "IsEngineer", "IsTeamLeader", "TeamID" };

        /// <summary>A users-list row (CompanyUserData).</summary>
        private static JsonObject Row(Request r, JsonObject p)
        {
            var o = new JsonObject();
            foreach (var f in RowFields) { o[f] = p[f]?.DeepClone(); }
            var a = Account(r, p);
            o["UserID"] = a?["UserID"]?.DeepClone();
            o["IsApproved"] = a != null;
            o["IsLockedOut"] = a?["IsLockedOut"]?.ToString() == "true";
            o["CreatedDate"] = p["CreatedDate"]?.DeepClone();
            o["ModifiedDate"] = p["LastModifiedDate"]?.DeepClone();
            return o;
        }

        /// <summary>getAllUsersData → getAllUsersRet: the quick view (0 all, 1 locked out, 3 subcontractors, 4 admins), filters, search text and page.</summary>
        private static JsonObject Search(Request r, JsonNode q)
        {
            IEnumerable<JsonObject> list = Profiles(r);
            int mode = (int?)q?["mode"]?.GetValue<double>() ?? 0;
            if (mode == 1) { list = list.Where(p => Account(r, p)?["IsLockedOut"]?.ToString() == "true"); }
            if (mode == 3) { list = list.Where(p => Flag(p, "IsSubcontractor")); }
            if (mode == 4) { list = list.Where(p => Flag(p, "isCompanyAdmin")); }
            if (q?["IsAdminVal"] is JsonValue admin) { list = list.Where(p => Flag(p, "isCompanyAdmin") == (admin.ToString() == "true")); }
            if (q?["UserTypeVal"] is JsonValue eng) { list = list.Where(p => Flag(p, "IsEngineer") != (eng.ToString() == "true")); }
            if (q?["userTeam"]?["TeamID"] is JsonNode team) { list = list.Where(p => Store.SameKey(p["TeamID"], team.ToString())); }
            string text = q?["searchText"]?.ToString();
            if (!string.IsNullOrEmpty(text))
            {
                list = list.Where(p => new[] { "UserName", "Firstname", "Surname", "WorkPhone", "WorkMobile", "City" }
                    .Any(f => p[f]?.ToString()?.Contains(text, StringComparison.OrdinalIgnoreCase) == true));
            }
            var all = list.ToList();
            int max = (int?)q?["MaxResults"]?.GetValue<double>() ?? 0;
            int page = Math.Max(1, (int?)q?["pageNumber"]?.GetValue<double>() ?? 1);
            var shown = max > 0 ? all.Skip((page - 1) * max).Take(max) : all;
            return new JsonObject { ["compUserData"] = new JsonArray(shown.Select(p => (JsonNode)Row(r, p)).ToArray()), ["pageN"] = all.Count };
        }

        /// <summary>Saves a ProfileData's own fields (not its navigations); with perms, its Permissions too.</summary>
        private static bool Update(Request r, JsonObject posted, bool perms)
        {
            var profile = Profile(r, posted?["ProfileDataID"]?.ToString());
            if (profile == null) { return false; }
            foreach (var p in posted)
            {
                if (p.Value is JsonObject || p.Value is JsonArray) { continue; }
                if (p.Key is "ProfileDataID" or "ProfileID" or "UserName" or "ProfileCompanyID" or "PermissionsID") { continue; }
                profile[p.Key] = p.Value?.DeepClone();
            }
            profile["LastModifiedDate"] = DateTime.UtcNow;
            // The account's display name follows the profile's names, as CreateUser makes it.
            string display = string.Join(" ", new[] { profile["Firstname"]?.ToString(), profile["Surname"]?.ToString() }.Where(s => !string.IsNullOrEmpty(s)));
            if (display.Length > 0 && Account(r, profile) is JsonObject account) { account["DisplayName"] = display; }
            if (perms && posted["Permissions"] is JsonObject sent && Permissions(r, profile) is JsonObject record)
            {
                foreach (var p in sent)
                {
                    if (p.Key != "PermissionsID" && p.Value is not JsonObject && p.Value is not JsonArray) { record[p.Key] = p.Value?.DeepClone(); }
                }
                record["LastUpdated"] = DateTime.UtcNow;
            }
            r.Store.Save();
            return true;
        }

        /// <summary>Removes a user (account, profile, permissions) by user name; never the caller. Answers the count removed.</summary>
        private static int Delete(Request r, string userName)
        {
            var account = Accounts.Find(r.Store, userName);
            if (account == null || account["CompanyID"]?.GetValue<long>() != r.CompanyId || ReferenceEquals(account, r.User)) { return 0; }
            var profile = Profile(r, account["ProfileDataID"].ToString());
            if (profile != null)
            {
                if (Permissions(r, profile) is JsonObject perms) { r.List("permission").Remove(perms); }
                r.List("profiledata").Remove(profile);
            }
            r.Store.Users.Remove(account);
            r.Store.Save();
            return 1;
        }

        /// <summary>The account's sign-in e-mail and the profile's user name both change; false when the new one is taken or invalid.</summary>
        private static bool ChangeEmail(Request r, string oldEmail, string newEmail)
        {
            var account = Accounts.Find(r.Store, oldEmail);
            if (account == null || account["CompanyID"]?.GetValue<long>() != r.CompanyId || string.IsNullOrWhiteSpace(newEmail)
                || !System.Net.Mail.MailAddress.TryCreate(newEmail, out var addr) || addr.Address != newEmail || Accounts.Find(r.Store, newEmail) != null)
            {
                return false;
            }
            account["Email"] = newEmail;
            if (Profile(r, account["ProfileDataID"].ToString()) is JsonObject profile) { profile["UserName"] = newEmail; }
            r.Store.Save();
            return true;
        }

        /// <summary>resetUserPasswordData: the current password must match; the new one is kept hashed.</summary>
        private static bool ResetPassword(Request r, JsonNode body)
        {
            var account = Accounts.Find(r.Store, body?["profileUserName"]?.ToString());
            string current = body?["currPwd"]?.ToString(), next = body?["newPwd"]?.ToString();
            if (account == null || account["CompanyID"]?.GetValue<long>() != r.CompanyId || string.IsNullOrEmpty(next)
                || !Tokens.CheckPassword(current, account["Salt"]?.ToString(), account["Hash"]?.ToString()))
            {
                return false;
            }
            var salt = RandomNumberGenerator.GetBytes(16);
            account["Salt"] = Convert.ToBase64String(salt);
            account["Hash"] = Tokens.HashPassword(next, salt);
            r.Store.Save();
            return true;
        }

        /// <summary>mobileinterfacePermsData: the source user's permissions (and mobile settings) onto each listed user.</summary>
        private static bool CopyPermissions(Request r, JsonNode body)
        {
            var from = Profile(r, body?["profileDataIdFrom"]?.ToString());
            var source = from == null ? null : Permissions(r, from);
            if (source == null) { return false; }
            var ids = (body?["profileDataIdsToList"]?.ToString() ?? "").Split(',', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries);
            foreach (var id in ids)
            {
                var to = Profile(r, id);
                if (to == null || ReferenceEquals(to, from)) { continue; }
                if (Permissions(r, to) is JsonObject target)
                {
                    foreach (var p in source) { if (p.Key != "PermissionsID") { target[p.Key] = p.Value?.DeepClone(); } }
                    target["LastUpdated"] = DateTime.UtcNow;
                }
                foreach (var p in from.Where(p => p.Key.StartsWith("Mobile")).ToList()) { to[p.Key] = p.Value?.DeepClone(); }
            }
            r.Store.Save();
            return true;
        }

        private static JsonObject Subscription(Request r)
        {
            var company = r.Store.Company(r.CompanyId);
            return new JsonObject
            {
                ["tempkey"] = 0,
                ["AccountInfo"] = new JsonObject
                {
                    ["AccountCode"] = "No Account Found",
                    ["CompanyName"] = company?["CompanyName"]?.DeepClone(),
                    ["Email"] = company?["Email"]?.DeepClone(),
                },
                ["Plan"] = null,
            };
        }

        // ---- a user's mappings (skills, job types, warehouses) ----

        private static JsonArray Clone(JsonArray list) => (JsonArray)list.DeepClone();

        private static JsonObject Find(JsonArray list, string key, string id) => id == null ? null : list.OfType<JsonObject>().FirstOrDefault(x => Store.SameKey(x[key], id));

        /// <summary>The account's UserID of a profile named by its ProfileDataID (or ProfileID).</summary>
        private static string UserId(Request r, string profileId) => Account(r, Profile(r, profileId))?["UserID"]?.ToString();

        private static JsonArray Mappings(Request r, string name, string userField, string profileId, string refKey, string refList, string nav)
        {
            string userId = UserId(r, profileId);
            var refs = refList == "jobtype" ? new JsonArray(JobData.JobTypes(r).Select(t => t.DeepClone()).ToArray()) : r.List(refList);
            return new JsonArray(r.List(name).OfType<JsonObject>().Where(m => Store.SameKey(m[userField], userId)).Select(m =>
            {
                var o = (JsonObject)m.DeepClone();
                o[nav] = Find(refs, refKey, m[refKey]?.ToString())?.DeepClone();
                return (JsonNode)o;
            }).ToArray());
        }

        private static bool AddMapping(Request r, JsonNode profile, JsonNode refId, string name, string key, string userField, string refKey, JsonObject extra)
        {
            string userId = UserId(r, profile?["ProfileDataID"]?.ToString());
            if (userId == null || refId == null) { return false; }
            var list = r.List(name);
            if (list.OfType<JsonObject>().Any(m => Store.SameKey(m[userField], userId) && Store.SameKey(m[refKey], refId.ToString()))) { return false; }
            extra[key] = 0;
            extra[userField] = userId;
            extra[refKey] = refId.DeepClone();
            r.Store.AssignKey(r.CompanyId, name, key, extra);
            list.Add(extra);
            r.Store.Save();
            return true;
        }

        private static bool Remove(Request r, string name, string key, JsonNode mapping)
        {
            var m = Find(r.List(name), key, mapping?[key]?.ToString());
            if (m == null) { return false; }
            r.List(name).Remove(m);
            r.Store.Save();
            return true;
        }

        private static bool Set(Request r, string name, string key, JsonNode mapping, string field, bool value)
        {
            var m = Find(r.List(name), key, mapping?[key]?.ToString());
            if (m == null) { return false; }
            m[field] = value;
            r.Store.Save();
            return true;
        }

        private static bool MergeAll(Request r, string name, string key, JsonNode posted) =>
            (posted as JsonArray)?.OfType<JsonObject>().Select(m => Merge(r, name, key, m)).ToList().All(ok => ok) ?? false;

        private static bool Merge(Request r, string name, string key, JsonObject posted)
        {
            var m = Find(r.List(name), key, posted?[key]?.ToString());
            if (m == null) { return false; }
            foreach (var p in posted) { if (p.Value is not JsonObject && p.Value is not JsonArray) { m[p.Key] = p.Value?.DeepClone(); } }
            r.Store.Save();
            return true;
        }
    }
}
