/*
 * Purposes a namespace selection can serve, such as opening diagrams, selecting elements or
 * values, choosing containers, and picking database or package targets.
 */
namespace RenmeNia.Dialog.Public.NamespaceSelection
{
    public enum NamespacePurpose
    {
        OpenDiagram,
        SelectElement,
        PropertyValue,
        ContainerForCreate,
        ContainerFromList,
        RequirementForCreate,
        AddToDiagram,
        TemplateBindingActualParameter,
        ViewsForAttributes,
        ViewComplete,
        TargetDBModel,
        TargetDBSchema,
        TargetPackage,
    }
}
