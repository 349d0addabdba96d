/*
 * Wraps the browser's localStorage through Blazor JS interop, storing each value as a JSON string
 * under its key and turning it back into T on read with System.Text.Json default options.
 */
using System.Text.Json;
using JsonSerializer = System.Text.Json.JsonSerializer;
using System.Threading.Tasks;
using Microsoft.JSInterop;

namespace mibetix.shared.Services
{
    public class LocalStorageService : IJSLocalStorageService
    {
        private IJSRuntime _jsRuntime;

        public LocalStorageService(IJSRuntime jsRuntime)
        {
            this._jsRuntime = jsRuntime;
        }

        public async Task<T> GetItem<T>(string key)
        {
            var json = await _jsRuntime.InvokeAsync<string>("localStorage.getItem", key);

            // localStorage.getItem yields null for a missing key, and that becomes default(T):
            // null for reference types, zero or false for value types.
            if (json == null)
            {
                return default(T);
            }

            return JsonSerializer.Deserialize<T>(json);
        }

        public async Task SetItem<T>(string key, T value)
        {
            await _jsRuntime.InvokeVoidAsync("localStorage.setItem", key, JsonSerializer.Serialize(value));
        }

        public async Task RemoveItem(string key)
        {
            await _jsRuntime.InvokeVoidAsync("localStorage.removeItem", key);
        }


    }

}
