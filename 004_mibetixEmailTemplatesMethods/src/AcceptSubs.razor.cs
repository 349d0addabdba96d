/*
 * Holds the parameters a parent component passes in, and keeps a .NET object reference to this
 * instance that JavaScript interop can use to call back into it. The reference is created once
 * after the first render, and each of the three dispose methods releases it in the same way.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.JSInterop;

namespace mibetix.EmailTemplatesMethods
{
    public partial class AcceptSubs
    {
        [Parameter] public string? CompanyName { get; set; }
        [Parameter] public string? oridigalOrderID { get; set; }
        [Parameter] public string? quoteResID { get; set; }
        [Parameter] public string? LogoImage { get; set; }
        [Parameter] public bool isProd { get; set; }
        [Parameter] public string? Total { get; set; }
        [Parameter] public string? StorageName { get; set; }
        [Parameter] public string? SystemName { get; set; }
        [Parameter] public string? domains { get; set; }
        [Parameter] public string? MainLocalHostDomain { get; set; }
        [Parameter] public EmailerTypes emailType { get; set; }
        /// <summary>
        /// default! silences the nullable warning, but the field stays null until the first render,
        /// so every dispose method checks it before calling Dispose.
        /// </summary>
        private DotNetObjectReference<AcceptSubs> ObjectReference = default!;

        protected override async Task OnAfterRenderAsync(bool firstRender)
        {
            // Later renders skip this branch, so only one reference is ever created for each
            // component instance.
            if (firstRender)
            {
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
}
