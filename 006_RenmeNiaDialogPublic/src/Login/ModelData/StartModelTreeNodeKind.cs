/*
 * Node kinds for the start model tree, including heading, container, server and special model
 * states.
 */
namespace RenmeNia.Dialog.Public.Login.ModelData
{
    public enum StartModelTreeNodeKind
    {
        Heading,
        Model,
        ModelContainer,
        Container,
        ModelServer,
        InactiveVersionModel,
        LockedModel,
        NoValidRule,
    }
}
