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
        None,       
        NoneSec     
    }
}
