/*
 * Module-level attribute, excluded from coverage and allowed once per module, that stores the
 * integer version passed to its constructor.
 */
using System.Diagnostics.CodeAnalysis;
namespace System.Runtime.CompilerServices;

[ExcludeFromCodeCoverage]
[AttributeUsage(AttributeTargets.Module, AllowMultiple = false, Inherited = false)]
internal sealed class RefSafetyRulesAttribute : Attribute
{
    public int Version { get; }

    public RefSafetyRulesAttribute(int b)
    {
        this.Version = b;
    }
}
