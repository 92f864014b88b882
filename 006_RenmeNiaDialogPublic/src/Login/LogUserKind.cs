/*
 * User kinds NONE, ADMIN, GUEST and USER; NONE is the default value 0.
 */
namespace RenmeNia.Dialog.Public.Login
{
    public enum LogUserKind
    {
        NONE,
        ADMIN,
        GUEST,
        USER,
    }
}
