/*
 * Blazor page at /Emailers/QuoteAcceptance that takes its quote, company, branding and environment
 * values as component parameters, plus a separate form model whose Required attributes drive
 * data-annotation validation. On first render the component creates a .NET object reference to
 * itself, and each dispose method releases that reference once it exists.
 */
using System.Threading.Tasks;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.Configuration;
using Microsoft.JSInterop;
using System;
using System.ComponentModel.DataAnnotations;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Options;
using System.IO;

namespace mibetix.EmailTemplatesMethods;

[Route("/Emailers/QuoteAcceptance")]
public partial class QuoteAcceptance : ComponentBase, IDisposable, IAsyncDisposable
{
    [Parameter] public string CompanyName { get; set; }
    [Parameter] public string encryptedlink { get; set; }
    [Parameter] public string oridigalOrderID { get; set; }
    [Parameter] public string quoteResID { get; set; }
    [Parameter] public string LogoImage { get; set; }
    [Parameter] public bool isProd { get; set; }
    [Parameter] public string Total { get; set; }  
    [Parameter] public string StorageName { get; set; }
    [Parameter] public string SystemName { get; set; }
    [Parameter] public string domains { get; set; }
    [Parameter] public string MainLocalHostDomain { get; set; }
    [Parameter] public EmailerTypesQA emailType { get; set; }
    /// <summary>
    /// Stays null until the first render finishes, so a dispose call made before then releases
    /// nothing.
    /// </summary>
    private DotNetObjectReference<QuoteAcceptance> ObjectReference;


    protected override async Task OnAfterRenderAsync(bool firstRender)
    {
        if (firstRender)
        {

            // Created only when firstRender is true, so later re-renders reuse the same reference
            // instead of allocating new ones.
            ObjectReference = DotNetObjectReference.Create(this);
           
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
    /// Releases the same reference as Dispose and DisposeOld, so any of the three leaves it
    /// disposed.
    /// </summary>
    public async ValueTask DisposeAsync()
    {
        if (ObjectReference != null)
        {
            ObjectReference?.Dispose();
        }
    }

    public async void Dispose()
    {
        if (ObjectReference != null)
        {
            ObjectReference?.Dispose();
        }
    }

}

/// <summary>
/// Form input model where businessName, phone and email are required with their own messages, while
/// firstName and lastName may be left empty.
/// </summary>
public class RequestData
{
    [Required(ErrorMessage = "Please enter your business name")]
    public string businessName { get; set; }
    public string firstName { get; set; }
    public string lastName { get; set; }
    [Required(ErrorMessage = "Please enter a valid phone number")]
    public string phone { get; set; }
    [Required(ErrorMessage = "Please enter your work email address")]
    public string email { get; set; }
}
