/*
 * Contract for an object that consumes a Stream passed to HandleStream.
 */
using System.IO;

public interface IRequestHandler
{
    void HandleStream(Stream stream);
}
