/*
 * Contract for any object carrying a readable and writable integer ActualId.
 */
namespace ConModeler.ConnectionPlugIn;

public interface ISelectOpCmdProp
{
	int ActualId { get; set; }
}
