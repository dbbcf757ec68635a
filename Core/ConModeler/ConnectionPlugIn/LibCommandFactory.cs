namespace ConModeler.ConnectionPlugIn
{
    /// <summary>
    /// The factory of the library commands, as CreateConnectionModelCommandArg names it. The files that
    /// make it and ask it for a command (the editor item, CreateConnectionModelCommand, ConnectionInProject)
    /// stay out of the build, so it holds no member.
    /// </summary>
    public class LibCommandFactory
    {
    }
}
