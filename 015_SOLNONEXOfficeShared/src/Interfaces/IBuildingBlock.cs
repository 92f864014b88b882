/*
 * Building block that exposes its content as a stream, plus a name.
 */
using System.IO;

namespace SOLNONEX.Office.Shared.Interfaces
{
    public interface IBuildingBlock
    {
        Stream Content { get; }
        string GetName { get; }
    }
}
