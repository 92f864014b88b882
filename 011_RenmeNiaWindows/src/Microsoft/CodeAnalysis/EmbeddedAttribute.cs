/*
 * Marker attribute with no members, excluded from code coverage. It may be applied once to a
 * class, delegate, enum, interface, module or struct.
 */
using System.Diagnostics.CodeAnalysis;
namespace Microsoft.CodeAnalysis;

[ExcludeFromCodeCoverage]
[System.AttributeUsage(System.AttributeTargets.Class |
    System.AttributeTargets.Delegate |
    System.AttributeTargets.Enum |
    System.AttributeTargets.Interface |
    System.AttributeTargets.Module |
    System.AttributeTargets.Struct, AllowMultiple = false)]
internal sealed class EmbeddedAttribute : System.Attribute
{
}
