// Stand-in for the Syncfusion Blazor library (not served here): written from this project's callers.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Components;
using Microsoft.JSInterop;

namespace Syncfusion.Blazor.Internal
{
    /// <summary>Small shared helpers of the stand-in components.</summary>
    public static class SfHelpers
    {
        private static readonly ConcurrentDictionary<(Type, string), PropertyInfo> props = new();

        /// <summary>A light pop-up's or panel's colours: dark text on white, over the page's and dialogs' light text.</summary>
        public const string Light = "background:#fff;color:#212529;";

        /// <summary>A list's items one under another, without the browser's bullets and indent.</summary>
        public const string PlainList = "list-style:none;margin:0;padding:0;";

        /// <summary>
        /// Shows the pop-up drawn with this id in the page's top layer (its showPopover). False when the page doesn't hold
        /// it: a drawing sent meanwhile took it out (it closed), or the one that draws it hasn't reached the browser yet.
        /// </summary>
        public static async Task<bool> ShowPopover(IJSRuntime js, string id)
        {
            var popup = await js.InvokeAsync<IJSObjectReference>("document.getElementById", id);
            if (popup == null) return false;
            try { await popup.InvokeVoidAsync("showPopover"); }
            catch (JSException) { return false; }
            finally { await popup.DisposeAsync(); }
            return true;
        }

        /// <summary>Whether the element with this id matches the CSS selector (a pop-up ":popover-open", say); null when the page doesn't hold it.</summary>
        public static async Task<bool?> Matches(IJSRuntime js, string id, string selector)
        {
            var element = await js.InvokeAsync<IJSObjectReference>("document.getElementById", id);
            if (element == null) return null;
            bool matches = await element.InvokeAsync<bool>("matches", selector);
            await element.DisposeAsync();
            return matches;
        }

        /// <summary>Joins the non-empty class names.</summary>
        public static string Css(params string[] names) => string.Join(" ", names.Where(n => !string.IsNullOrWhiteSpace(n)).Select(n => n.Trim()));

        /// <summary>Reads a (dotted) property path from an item, as the Fields mappings name it.</summary>
        public static object Read(object item, string path)
        {
            if (item == null) return null;
            if (string.IsNullOrEmpty(path)) return item;
            object cur = item;
            foreach (var part in path.Split('.'))
            {
                if (cur == null) return null;
                if (cur is IDictionary<string, object> dict) { dict.TryGetValue(part, out cur); continue; }
                var p = props.GetOrAdd((cur.GetType(), part), k => Syncfusion.Blazor.Data.DataUtil.Property(k.Item1, k.Item2));
                if (p == null)
                {
                    var f = cur.GetType().GetField(part, BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase);
                    if (f == null) return null;
                    cur = f.GetValue(cur);
                }
                else cur = p.GetValue(cur);
            }
            return cur;
        }

        public static string Text(object value) => value switch
        {
            null => "",
            IFormattable f => f.ToString(null, CultureInfo.CurrentCulture),
            _ => value.ToString()
        };

        /// <summary>Converts a value (from a field or from the input) to the bound type; default when it can't.</summary>
        public static T Convert<T>(object value)
        {
            if (value is T t) return t;
            if (value == null || (value is string s0 && s0.Length == 0)) return default;
            var target = Nullable.GetUnderlyingType(typeof(T)) ?? typeof(T);
            try
            {
                if (target.IsEnum) return (T)Enum.Parse(target, value.ToString(), true);
                if (target == typeof(Guid)) return (T)(object)Guid.Parse(value.ToString());
                if (target == typeof(TimeOnly)) return (T)(object)TimeOnly.Parse(value.ToString(), CultureInfo.InvariantCulture);
                if (target == typeof(DateTime) && value is string ds) return (T)(object)DateTime.Parse(ds, CultureInfo.InvariantCulture);
                return (T)System.Convert.ChangeType(value, target, CultureInfo.InvariantCulture);
            }
            catch (Exception e) when (e is FormatException || e is InvalidCastException || e is OverflowException)
            {
                return default;
            }
        }

        /// <summary>True when two bound values are the same (by value, or by their text).</summary>
        public static bool Same(object a, object b) => Equals(a, b) || (a != null && b != null && a.ToString() == b.ToString());

        /// <summary>Calls a handler that a caller passed as an unmatched attribute (an EventCallback or a delegate).</summary>
        public static Task InvokeCaptured(IDictionary<string, object> attributes, string name, object arg)
        {
            if (attributes == null) return Task.CompletedTask;
            var key = attributes.Keys.FirstOrDefault(k => string.Equals(k, name, StringComparison.OrdinalIgnoreCase));
            if (key == null) return Task.CompletedTask;
            var value = attributes[key];
            var m = value?.GetType().GetMethod("InvokeAsync", new[] { arg?.GetType() ?? typeof(object) });
            if (m != null && value.GetType().Name.StartsWith("EventCallback")) return (Task)m.Invoke(value, new[] { arg });
            if (value is Delegate d)
            {
                var r = d.Method.GetParameters().Length == 0 ? d.DynamicInvoke() : d.DynamicInvoke(arg);
                return r as Task ?? Task.CompletedTask;
            }
            return Task.CompletedTask;
        }

        /// <summary>The attributes to put on the rendered element, less those the component handles itself and a caller's
        /// preventDefault flags (on an input they would drop its key presses); its stopPropagation flags stay.</summary>
        public static IEnumerable<KeyValuePair<string, object>> Splat(IDictionary<string, object> attributes, params string[] except)
        {
            if (attributes == null) yield break;
            foreach (var kv in attributes)
                if (!except.Any(e => string.Equals(e, kv.Key, StringComparison.OrdinalIgnoreCase)) && !kv.Key.StartsWith("__internal_preventDefault_")) yield return kv;
        }

        /// <summary>The "class" a caller passed as an unmatched attribute, to be merged with the component's own classes.</summary>
        public static string ClassOf(IDictionary<string, object> attributes) =>
            attributes?.FirstOrDefault(kv => string.Equals(kv.Key, "class", StringComparison.OrdinalIgnoreCase)).Value?.ToString();

        /// <summary>The "style" a caller passed as an unmatched attribute, to be merged with the component's own style.</summary>
        public static string StyleOf(IDictionary<string, object> attributes) =>
            attributes?.FirstOrDefault(kv => string.Equals(kv.Key, "style", StringComparison.OrdinalIgnoreCase)).Value?.ToString();
    }

}
