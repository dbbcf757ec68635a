/*
 * Result storage exposes only a read-only Path string.
 */
namespace PrideZa.Models.Connection.Interfaces;

public interface IConnectionResultStorage
{
    string Path { get; }
}
