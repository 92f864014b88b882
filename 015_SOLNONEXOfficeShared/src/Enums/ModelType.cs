/*
 * Serializable model kinds: Offline is 0, Inox is 64, and the unnumbered members after it continue
 * from 65 to 72.
 */
using System;

namespace SOLNONEX.Office.Shared.Enums
{
    [Serializable]
    public enum ModelType
    {
        Offline = 0,
        Inox = 64,
        None,
        Unknown,
        Alternative,
        Macro,
        Concept,
        Reflector,
        InnovatorGenericModel,
        Package
    }
}
