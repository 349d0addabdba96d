/*
 * Validates ReminderTemp with FluentValidation: the constructor stores the context accessor and
 * calls setRules, which registers the one rule, a non-empty Subject.
 */
using FluentValidation;
using Microsoft.AspNetCore.Http;
using mibetix.shared.Helpers;
using mibetix.shared.ModelsCore;

namespace mibetix.shared.ModelsEx.ModelsParMain.Reminders.Validators
{
    public class ReminderTempModelValidator : AbstractValidator<ReminderTemp>, IDisposable, IAsyncDisposable
    {
        private readonly IHttpContextAccessor _httpContextAccessor;
        public async ValueTask DisposeAsync()
        {
        }
        public async void Dispose()
        {
        }
        public ReminderTempModelValidator(IServiceProvider? SP, IHttpContextAccessor httpContextAccessor)
        {
            _httpContextAccessor = httpContextAccessor;
            // setRules runs synchronously, so the rule is in place once the constructor returns;
            // if it throws, the error is swallowed and the validator has no rules.
            try { setRules(); }
            catch { }
        }

        public void setRules()
        {
            RuleFor(x => x.Subject).NotEmpty().WithMessage("Sorry, Subject required.");
        }
    }
}
