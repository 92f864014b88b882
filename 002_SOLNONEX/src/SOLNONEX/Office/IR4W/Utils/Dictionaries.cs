/*
 * Enums used across the add-in: ribbon control kinds, XML indexes, session status and model
 * properties. IndexXML numbers its seven members from 1 to 7 explicitly, while the other enums
 * count from 0 in declaration order.
 */
namespace SOLNONEX.Office.IR4W.Utils
{
    public enum RibbonControls
    {
        RibbonButton,
        RibbonComboBox,
        RibbonGallery
    }
    public enum IndexXML
    {
        Name = 1,
        Host = 2,
        Port = 3,
        Repository = 4,
        Model = 5,
        Role = 6,
        ModelType = 7
    }
    /// <summary>
    /// Enumerador para controlar el status de la Session.
    /// </summary>
    public enum SessionStatus
    {
        IsLoggedOut,
        IsLoggedIn
    }
    public enum ModelProperties
    {
        NewTemplate,
        SyncBefore,
        SyncAfter,
        SyncEveryChange,
        Column,
        Refresh,
        RefreshInterval
    }

}
