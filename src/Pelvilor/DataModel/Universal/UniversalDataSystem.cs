namespace Pelvilor.DataModel.Universal
{
    public enum UniversalDataSystem
    {
        /// <summary>
        /// Explicit values keep stored numbers stable when members are reordered.
        /// </summary>
        Roof = 0,
        Wall = 1,
        Floor = 2,
        /// <summary>
        /// The point force editor's names: Cold is the roof (with the second load case column),
        /// LightWeight the wall.
        /// </summary>
        Cold = Roof,
        LightWeight = Wall,
        Universal = 3,
        Staircase = 4,
        Eurocodes,
        EurocodesNB,
        FEM,
        Grasp,
        IBC,
        Limit_State_Universal_Module,
        Limit_State_Universal_Module_Kombi,
        Old_SLS_ULS_EN_1990,
        RFEM,
        SAFIR86,
        System1004,
        System2,
        MetricSection,
        MetricStructure3,
        UsaSection,
        MBD10,
        UniversalModule2,
        UniversalModule1,
        UniversalModule3,
        Israel,
        USA,
        Norm,
        EuroCode,
        Legacy
    }
}
