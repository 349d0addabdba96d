// Stand-in for the Accelist.FluentValidation.Blazor library (not served here): written from this project's callers.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using FluentValidation;
using Microsoft.AspNetCore.Components.Forms;

namespace Accelist.FluentValidation.Blazor
{
    /// <summary>Runs a model's FluentValidation validator and names the form field of each message.</summary>
    public static class FluentValidationValidator
    {
        /// <summary>The IValidator&lt;T&gt; registered for the model's type, or null when there is none.</summary>
        public static IValidator GetValidator(IServiceProvider serviceProvider, Type modelType)
            => (IValidator)serviceProvider.GetService(typeof(IValidator<>).MakeGenericType(modelType));

        /// <summary>Each failure of the model's validator, with the field it is about.</summary>
        public static IEnumerable<(FieldIdentifier Field, string Message)> Validate(IServiceProvider serviceProvider, object model)
        {
            var validator = GetValidator(serviceProvider, model.GetType());
            if (validator == null)
            {
                return Enumerable.Empty<(FieldIdentifier, string)>();
            }
            var result = validator.Validate(new ValidationContext<object>(model));
            return result.Errors.Select(error => (ToFieldIdentifier(model, error.PropertyName), error.ErrorMessage)).ToList();
        }

        /// <summary>
        /// The field that a validator's property path names: "Address.Street" is Street of the model's
        /// Address, "Lines[2].Qty" is Qty of the third of Lines. A path that can't be followed stays on the model.
        /// </summary>
        public static FieldIdentifier ToFieldIdentifier(object model, string propertyPath)
        {
            if (string.IsNullOrEmpty(propertyPath))
            {
                return new FieldIdentifier(model, string.Empty);
            }
            var owner = model;
            var segments = propertyPath.Split('.');
            for (var i = 0; i < segments.Length; i++)
            {
                var name = segments[i];
                var bracket = name.IndexOf('[');
                var propertyName = bracket < 0 ? name : name.Substring(0, bracket);
                if (i == segments.Length - 1)
                {
                    return new FieldIdentifier(owner, propertyName);
                }
                var value = owner.GetType().GetProperty(propertyName)?.GetValue(owner);
                while (value != null && bracket >= 0)
                {
                    var close = name.IndexOf(']', bracket);
                    value = int.TryParse(name.Substring(bracket + 1, close - bracket - 1), out var index) ? ElementAt(value, index) : null;
                    bracket = name.IndexOf('[', close);
                }
                if (value == null)
                {
                    return new FieldIdentifier(model, propertyPath);
                }
                owner = value;
            }
            return new FieldIdentifier(model, propertyPath);
        }

        private static object ElementAt(object collection, int index)
        {
            if (collection is IList list)
            {
                return index < list.Count ? list[index] : null;
            }
            return collection is IEnumerable items ? items.Cast<object>().Skip(index).FirstOrDefault() : null;
        }
    }
}
