/*
 * Lists entity kinds with no explicit numbers, so each value is its position, Customer being 0 and
 * PurchaseInvoice 16; inserting or reordering members changes these numbers.
 */
using System.ComponentModel.DataAnnotations;
using mibetix.shared.ModelsEx;
using FluentValidation;
using Newtonsoft.Json;

namespace mibetix.Tools
{
        public enum MYSEntityType
        {
        Customer,
        Site,
        Supplier,
        Job,
        Quote,
        Project,
        User,
        Asset,
        Stock,
        Order,
        Invoice,
        ServiceDates,
        Contact,
        PurchaseOrder,
        Contract,
        NewProject,
        PurchaseInvoice
        }
}
