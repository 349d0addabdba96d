/*
 * Pairs an InvoiceSimplified with a list of invoice items for VAT and net requests; the VAT
 * variant also carries a country and an optional enTEX flag.
 */
using System.Collections.Generic;
using mibetix.shared.ModelsAuthCore;
using mibetix.shared.ModelsEx;

namespace mibetix.shared.ModelsCore
{
    public class invoiceVAT2Data
    {
        public InvoiceSimplified invs { get; set; }
        public Countries country { get; set; }
        public List<Invoice_Items> Inv { get; set; }
        public bool? enTEX { get; set; }
    }

    public class invoiceNET2Data
    {
        public InvoiceSimplified invs { get; set; }
        public List<Invoice_Items> Inv { get; set; }
    }
}
