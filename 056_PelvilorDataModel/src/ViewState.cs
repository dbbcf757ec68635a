namespace Pelvilor.DataModel
{
    public enum ViewState
    {
        /// <summary>
        /// Modules is 0 and is the default view.
        /// </summary>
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
        EavesPurlins = EavesPurlin
    }
}
