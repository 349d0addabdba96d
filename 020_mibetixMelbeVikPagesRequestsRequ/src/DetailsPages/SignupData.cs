/*
 * Holds the input of a sign-up form, in which data-annotation validation requires only the
 * business name, phone and email; names, category group ids, the lead flag and the estimate id
 * stay optional and may be null.
 */
using ChipInfo;
using Excubo.Generators.Grouping;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using System.Net.Http.Json;
using Syncfusion.Blazor.Notifications;
using System.ComponentModel.DataAnnotations;
using mibetix.shared.ModelsAuthCore;
using mibetix.shared.ModelsCore;
using mibetix.shared.ModelsCore.Custom;
using mibetix.UIComponents.Components.Sections.EditSections;
using mibetix.TakeOffs;
using Microsoft.Extensions.Configuration;
using Microsoft.JSInterop;
using System.Collections.Generic;
using mibetix.shared.Entities;

namespace mibetix.MelbeVik.Pages.Requests.RequestsPages.DetailsPages
{
    public class SignupData
    {
        /// <summary>
        /// Required rejects null, empty and whitespace-only strings with the given message; phone
        /// and email are not checked for format here.
        /// </summary>
        [Required(ErrorMessage = "Please enter your business name")]
        public string businessName { get; set; }
        public string firstName { get; set; }
        public string lastName { get; set; }
        [Required(ErrorMessage = "Please enter a valid phone number")]
        public string phone { get; set; }
        [Required(ErrorMessage = "Please enter your work email address")]
        public string email { get; set; }
        public List<int> catGroupsID { get; set; }
        public bool? isLead { get; set; }
        public long? estID { get; set; }
    }

}
