/*
 * Numbers legend types by position, from CPE10 = 0 to ModelForFEM = 63; no member has an explicit
 * value, so order alone fixes each stored number.
 */
namespace Pelvilor.DataModel.Wind
{
    public enum TypeModelLegend 
    {
        /// <summary>
        /// None and NoneSec come last, so the default value is CPE10.
        /// </summary>
        CPE10,      
        CPE10Sec,   
        CPE10R,     
        CPE1,       
        CPI10,      
        CPI10R,     
        CPI10Sec,   
        CPI1,       
        CP10,       
        CP1,        
        W10,        
        W10R,       
        W10Sec,     
        /// <summary>
        /// None is 13 and NoneSec is 14, and more members follow them, so inserting a member above
        /// these shifts their values.
        /// </summary>
        None,       
        NoneSec,
        CPE10_Rotate,
        CPI10_Rotate,
        W10_Rotate,
        CPE_Side_Pressure,
        CPE_Side_Pressure_Rotate,
        CPE_Side_Suction,
        W_Side_Pressure,
        W_Side_Suction,
        WFriction,
        ZoneModel,
        Cpnet,
        CpnetIByh,
        CoordinateZone,
        Undefine,
        AerodynamicTopView,
        AerodynamicSideView,
        AerodynamicSideViewLegend2,
        /// <summary>
        /// This line holds 32 members, from _Oznacenie_plocha_D_alebo_E = 32 to ModelForFEM = 63;
        /// None, noLegend = 39 and NotLegend = 56 are three distinct values, so a test against one
        /// does not match the others.
        /// </summary>
        _Oznacenie_plocha_D_alebo_E, _Oznacenie_plocha_D, _Rozmery_plochy_F_G_H_I, _Rozmery_plochy_F_G_H, _Ostrihanie_plocha_D, _Osadenie_strichn_plocha_F_G_H, _Rozmery_plochy_D_E_F_G_H_I, noLegend, cpeTop10, cpeTop10R, C, E, N, W, L, PhiRackRoof, PhiRackWallZ, PhiRackWallY, PhiFrame, PhiRackRoofOnModel, ForcesAndReinforcementCountertop, ForcesAndReinforcementSymmetricFinish, PhiRackWallFirstHalf, PhiRackWallSecondHalf, NotLegend, WholeBuilding, WallZones, FlatRoofZones, Local, BasicWindSpeed, A, ModelForFEM
    }
}
