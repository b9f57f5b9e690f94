// Replacement for the synchronous Thrift C# library: holds the namespace Thrift.Collections, which the generated files import and use nothing of.
namespace Thrift.Collections
{
    internal static class Namespace
    {
    }
}
