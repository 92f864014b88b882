/*
 * Request kinds with implicit values 0 (ReopenDocument) to 14 (OpenProcessTable) in declaration
 * order. Inserting a member anywhere except at the end shifts all later values.
 */
namespace RenmeNia.ApplicationFramework.Public
{
    public enum RequestType
    {
        ReopenDocument,
        OpenSpecification,
        ShowInfo,
        OpenModel,
        OpenPreview,
        OpenDocument,
        ComponentDefined,
        InitComponent,
        HandleArguments,
        CloseModel,
        HandleControlFile,
        Check,
        ChangeProperty,
        SaveConfiguration,
        OpenProcessTable,
    }
}
