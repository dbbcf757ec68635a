/*
 * Rules for one anchor. The name may be at most 20 characters and the description at most 150.
 * Diameter, bore hole, every nut dimension, washer thickness and both areas must be strictly
 * greater than zero. No rules here cover tension or shear behaviour.
 */
using FluentValidation;

namespace PrideZa.MprlModelManufacturers.Validators;

public class AnchorValidator : AbstractValidator<Anchor>
{
    public AnchorValidator()
    {
        RuleFor(x => x.Name).MaximumLength(20);
        RuleFor(x => x.Diameter).GreaterThan(0);
        RuleFor(x => x.BoreHole).GreaterThan(0);
        RuleFor(x => x.Nut.Diameter).GreaterThan(0);
        RuleFor(x => x.Nut.DiagonalDiameter).GreaterThan(0);
        RuleFor(x => x.Nut.Height).GreaterThan(0);
        RuleFor(x => x.Nut.Thickness).GreaterThan(0);
        RuleFor(x => x.WasherAtHead.Thickness).GreaterThan(0);
        RuleFor(x => x.Area).GreaterThan(0);
        RuleFor(x => x.TensileStressArea).GreaterThan(0);
        RuleFor(x => x.Description).MaximumLength(150);
    }
}
