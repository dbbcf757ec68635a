/*
 * Validates a whole import file. Manufacturer and catalog version are limited in length and
 * allowed characters, the document version must match one value, and each anchor, anchor grade and
 * epoxy grade is checked by its own validator.
 */
using FluentValidation;

namespace PrideZa.MprlModelManufacturers.Validators;

public class ImportFileValidator : AbstractValidator<ImportFile>
{
    private const int TARGET_VERSION = 1;

    /// <summary>
    /// Rejects any string containing : &lt; &gt; " | ? * \ or /. Because the pattern uses *, an
    /// empty string still matches.
    /// </summary>
    private const string NO_SPECIAL_CHARACTERS_REGEX = @"^[^:<>""|?*\\/]*$";

    public ImportFileValidator()
    {
        RuleFor(x => x.Manufacturer).MaximumLength(50).Matches(NO_SPECIAL_CHARACTERS_REGEX);
        RuleFor(x => x.CatalogVersion).MaximumLength(50).Matches(NO_SPECIAL_CHARACTERS_REGEX);
        // Only document version 1 passes; any other number fails.
        RuleFor(x => x.DocumentVersion).Equal(TARGET_VERSION);

        RuleForEach(x => x.Anchors).SetValidator(new AnchorValidator());
        RuleForEach(x => x.AnchorGrades).SetValidator(new AnchorGradeValidator());
        RuleForEach(x => x.EpoxyGrades).SetValidator(new EpoxyGradeValidator());
    }
}
