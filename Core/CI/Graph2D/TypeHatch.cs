namespace CI.Graph2D
{
    public enum TypeHatch
    {
        None,
        Full
    }
}
