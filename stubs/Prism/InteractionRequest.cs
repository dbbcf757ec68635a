// Stand-in for the Prism package (Prism.Wpf): Prism.Interactivity.InteractionRequest, which the program
// names in using directives and one alias but of which it calls nothing.
namespace Prism.Interactivity.InteractionRequest
{
    /// <summary>A request from a view model for an interaction with the user; the program raises none.</summary>
    public interface IInteractionRequest
    {
    }
}
