namespace CI.Common.UnitConverters
{
    /// <summary>
    /// Display of a surface load, finer in kN/m<sup>2</sup>.
    /// </summary>
    public class SurfaceLoadConverter2 : UnitConverterBase
    {
        public SurfaceLoadConverter2() : base("kN/m<sup>2</sup>", 1e3, 3)
        {
        }
    }
}
