/*
 * Names four rendering modes: solid, transparent, wireframe and results display.
 */
namespace GALVENO.UI
{
    public enum RenderingMode
    {
        Solid, Transparent, Wireframe, Results
    }
}
