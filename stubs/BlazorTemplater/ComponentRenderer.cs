// Stand-in for the BlazorTemplater library (not served here): written from this project's callers.
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Reflection;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging.Abstractions;

namespace BlazorTemplater
{
    /// <summary>
    /// Renders a component to an HTML string (for emails and PDFs) with the framework's HtmlRenderer:
    /// new ComponentRenderer&lt;T&gt;().Set(c =&gt; c.Param, value)...Render().
    /// </summary>
    public class ComponentRenderer<TComponent> where TComponent : IComponent
    {
        private readonly Dictionary<string, object> parameters = new Dictionary<string, object>();

        /// <summary>Gives the component's parameter (the property that the expression names) a value.</summary>
        public ComponentRenderer<TComponent> Set<TValue>(Expression<Func<TComponent, TValue>> parameterSelector, TValue value)
        {
            var body = parameterSelector.Body is UnaryExpression { NodeType: ExpressionType.Convert } convert ? convert.Operand : parameterSelector.Body;
            if (body is not MemberExpression { Member: PropertyInfo property })
            {
                throw new ArgumentException("The expression must name a parameter property of the component, e.g. c => c.Title.", nameof(parameterSelector));
            }
            parameters[property.Name] = value;
            return this;
        }

        /// <summary>The component's HTML, once it and its children have finished rendering.</summary>
        public string Render()
        {
            using var serviceProvider = new ServiceCollection().BuildServiceProvider();
            using var renderer = new HtmlRenderer(serviceProvider, NullLoggerFactory.Instance);
            return renderer.Dispatcher.InvokeAsync(async () =>
            {
                var output = await renderer.RenderComponentAsync<TComponent>(ParameterView.FromDictionary(parameters));
                return output.ToHtmlString();
            }).GetAwaiter().GetResult();
        }
    }
}
