namespace RenmeNia.ApplicationFramework.Services;
	
/// <summary>
/// Members are numbered implicitly, so Start is 0 and becomes the default for an unassigned field.
/// </summary>
public enum ServiceAction {
    /// <summary>
    /// Start
    /// </summary>
    Start,

    /// <summary>
    /// End
    /// </summary>
    End,

    /// <summary>
    /// Check
    /// </summary>
    Check
}
