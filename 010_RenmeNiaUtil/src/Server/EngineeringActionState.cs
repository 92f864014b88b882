namespace RenmeNia.Util.Server;

/// <summary>
/// State of an engineering action run by <see cref="EngineeringActionUtil"/>
/// </summary>
public enum EngineeringActionState
{
    None,
    Run,
    Cancel,
    ErrorLess,
    Error
}
