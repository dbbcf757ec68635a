/*
 * FluentValidation rules for one anchor grade. The name may be at most 30 characters and the
 * description at most 150. The seven material values must be strictly greater than zero, so zero
 * fails.
 */
using FluentValidation;

namespace PrideZa.MprlModelManufacturers.Validators;

public class AnchorGradeValidator : AbstractValidator<AnchorGrade>
{
    public AnchorGradeValidator()
    {
        RuleFor(x => x.Name).MaximumLength(30);
        RuleFor(x => x.E).GreaterThan(0);
        RuleFor(x => x.G).GreaterThan(0);
        RuleFor(x => x.Poisson).GreaterThan(0);
        RuleFor(x => x.UnitMass).GreaterThan(0);
        RuleFor(x => x.FUb).GreaterThan(0);
        RuleFor(x => x.FYb).GreaterThan(0);
        RuleFor(x => x.Elongation).GreaterThan(0);
        RuleFor(x => x.Description).MaximumLength(150);
    }
}
