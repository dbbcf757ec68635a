/*
 * Attic choices numbered 0 to 2, with With as the default.
 */
namespace Pelvilor.DataModel.Wind
{
    public enum RadioButtonsAtic
    {
        With,
        WithOut,
        Gable
    }
}
