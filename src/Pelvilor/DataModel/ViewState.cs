/*
 * View and screen names in one plain enum, numbered from 0 by position; EavesPurlins is the only
 * alias. Inserting a member shifts the value of every later one, which matters wherever these
 * values are stored or compared as numbers.
 */
namespace Pelvilor.DataModel
{
    public enum ViewState
    {
        Modules,
        SameSpans,
        VariableSpans,
        BiaxialBending,
        EavesPurlin,
        Cantilever,
        SnowAccumulationModule,
        WindModule,
        SideRailsWall,
        SideRailsMember,
        /// <summary>
        /// Where a scene is drawn: on screen (Default), for print, or for DXF export.
        /// </summary>
        Default,
        Print,
        DXF,
        JustCalculate,
        CompareWithIdealizedState,
        BasicMaterials, Purlin, CalculationMenu,
        UMFacade,
        GustCoefficient,
        Calculation,
        Span,
        DoubleSpan,
        /// <summary>
        /// The many names on this line each still take the next number in order.
        /// </summary>
        MonopitchRoofView, GabledRoofView, SidewallsView, EndwallsView, Editable, View, Wind_NormalWallLocalContruction01, Wind_NormalWallLocalContruction02, V6, V7, WindLaser, WindDynamic, VerticalStatic, Horizontal, WindEvlatra, CpiEvlatra,
        Edit, Model2016, Roof, Snow, Wind,
        Graphical_topDown,
        Wall, WallISO, RoofISO, Facades,
        WindWall,
        WindRoof,
        UniversalModuleRoofPurlin,
        UniversalModuleWallGirt,
        MultiSpan,
        EavesWind,
        /// <summary>
        /// Takes the value of EavesPurlin instead of the next number.
        /// </summary>
        EavesPurlins = EavesPurlin
    }
}
