/*
 * Limits an epoxy grade's name to 30 characters and its description to 150.
 */
using FluentValidation;

namespace PrideZa.MprlModelManufacturers.Validators;

public class EpoxyGradeValidator : AbstractValidator<EpoxyGrade>
{
    public EpoxyGradeValidator()
    {
        RuleFor(x => x.Name).MaximumLength(30);
        RuleFor(x => x.Description).MaximumLength(150);
    }
}
