/*
 * Collects the takeoff request validation, and Include merges in the anti-icing rules so that they
 * run whenever this validator runs.
 */
using FluentValidation;
using IxbeRio.ScapBoeing.Scap.Takeoff;

namespace IxbeRio.ScapBoeing.FluentValidators
{
    public class ScapToValidator : AbstractValidator<ScapTo>
    {
        public ScapToValidator()
        {
            this.Include(new ConfComplexValidator());
            
        }

        
    }
}
