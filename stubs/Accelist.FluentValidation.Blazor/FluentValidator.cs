// Stand-in for the Accelist.FluentValidation.Blazor library (not served here): written from this project's callers.
using System;
using Accelist.FluentValidation.Blazor;

namespace Microsoft.AspNetCore.Components.Forms
{
    /// <summary>
    /// Put inside an EditForm: runs the FluentValidation validator registered for the form's model
    /// (IValidator&lt;TModel&gt; from DI) when the form is validated and when a field changes, and puts the
    /// validator's messages on the fields they name. A model with no validator gets no messages.
    /// </summary>
    public class FluentValidator : ComponentBase, IDisposable
    {
        [CascadingParameter]
        private EditContext CurrentEditContext { get; set; }

        [Inject]
        private IServiceProvider ServiceProvider { get; set; }

        private EditContext subscribedContext;
        private ValidationMessageStore messages;

        protected override void OnParametersSet()
        {
            if (CurrentEditContext == null)
            {
                throw new InvalidOperationException($"{nameof(FluentValidator)} requires a cascading parameter of type {nameof(EditContext)}: put it inside an EditForm.");
            }
            if (CurrentEditContext == subscribedContext)
            {
                return;
            }
            Unsubscribe();
            subscribedContext = CurrentEditContext;
            messages = new ValidationMessageStore(subscribedContext);
            subscribedContext.OnValidationRequested += ValidationRequested;
            subscribedContext.OnFieldChanged += FieldChanged;
        }

        private void ValidationRequested(object sender, ValidationRequestedEventArgs e)
        {
            messages.Clear();
            foreach (var (field, message) in FluentValidationValidator.Validate(ServiceProvider, subscribedContext.Model))
            {
                messages.Add(field, message);
            }
            subscribedContext.NotifyValidationStateChanged();
        }

        private void FieldChanged(object sender, FieldChangedEventArgs e)
        {
            var changed = e.FieldIdentifier;
            messages.Clear(changed);
            foreach (var (field, message) in FluentValidationValidator.Validate(ServiceProvider, subscribedContext.Model))
            {
                if (field.Equals(changed))
                {
                    messages.Add(field, message);
                }
            }
            subscribedContext.NotifyValidationStateChanged();
        }

        private void Unsubscribe()
        {
            if (subscribedContext == null)
            {
                return;
            }
            subscribedContext.OnValidationRequested -= ValidationRequested;
            subscribedContext.OnFieldChanged -= FieldChanged;
            messages.Clear();
            subscribedContext.NotifyValidationStateChanged();
            subscribedContext = null;
        }

        public void Dispose() => Unsubscribe();
    }
}
