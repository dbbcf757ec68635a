/*
 * Three editor tasks with implicit values 0, 1 and 2, so reordering the members changes their
 * numbers.
 */
namespace ConModeler.PlateEditor.DataContract
{
    public enum TaskId
    {
        Shape,
        Bolts,
        Drawing,
    }
}
