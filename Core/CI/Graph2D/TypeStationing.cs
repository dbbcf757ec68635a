namespace CI.Graph2D
{
    public enum TypeStationing
    {
        None,
        Sections
    }
}
