/*
 * Login outcome codes, where None is the zero default and the others run from 1 to 5.
 */
namespace SOLNONEX.Office.Shared.Enums
{
    public enum LoginProblems
    {
        None,
        HostNotFound,
        PortInaccesible,
        RespositoryNotFound,
        PortInvalid,
        HostAndPortInvalid
    }
}
