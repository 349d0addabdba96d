/*
 * Defines the filters and reply for a paged project search, plus reminder, document and note
 * searches tied to one project. The classes only carry data, and their empty constructors leave
 * every property at its default. Unlike the stock and purchase-order searches, the three child
 * searches here take an int ParentID rather than a long.
 */
using System;
using System.Collections.Generic;

using System.ComponentModel.DataAnnotations;
using mibetix.shared.ModelsEx;
using FluentValidation;

namespace mibetix.shared.ModelsCore
{
    public class searchProjectsDataRet
    {
        public List<Projects> projects { get; set; }
        public long pageN { get; set; }

        public searchProjectsDataRet()
        {
      
        }
    }

    /// <summary>
    /// The date pairs, priority, enableEndRange and pageNumber are nullable, so each can be left
    /// out, while searchMode and MaxResults default to 0.
    /// </summary>
    public class searchProjectsData
    {
        public string searchText { get; set; }
        public HierarchyDefinitions hds { get; set; }
        public Statuses projStatus { get; set; }
        public int searchMode { get; set; }
        public string letterNumFilter { get; set; }
        public DateTime?  fromD { get; set; }
        public DateTime? toD { get; set; }
        public int MaxResults { get; set; }
        public DateTime? endDateFrom { get; set; }
        public DateTime? endDateTo { get; set; }
        public int? priority { get; set; }
        public bool? enableEndRange { get; set; }
        public int? pageNumber { get; set; }


        public searchProjectsData()
        {
      
        }
    }

    public class getProjectsRemindersModel
    {
        public int ParentID { get; set; }
        public DateTime? fromDate { get; set; }
        public DateTime? toDate { get; set; }
        public int MaxResults { get; set; }
        public string SearchText { get; set; }


        public getProjectsRemindersModel()
        {
      
        }
    }
    public class getProjectsDocumentsModel
    {
        public int ParentID { get; set; }
        public DateTime? fromDate { get; set; }
        public DateTime? toDate { get; set; }
        public int MaxResults { get; set; }
        public string SearchText { get; set; }
        /// <summary>
        /// isImage is the only member the document search adds over the note and reminder searches.
        /// </summary>
        public bool isImage { get; set; }


        public getProjectsDocumentsModel()
        {
      
        }
    }
    public class getProjectsNotesModel
    {
        public int ParentID { get; set; }
        public DateTime? fromDate { get; set; }
        public DateTime? toDate { get; set; }
        public int MaxResults { get; set; }
        public string SearchText { get; set; }
        

        public getProjectsNotesModel()
        {
      
        }
    }
}
