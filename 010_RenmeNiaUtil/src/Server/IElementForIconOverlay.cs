using RenmeNia.API.icw2elem;

namespace RenmeNia.Util.Server
{
    /// <summary>
    /// An element shown with its icon and the overlays of its access, lock and references (see IconManager.OverlayConverter).
    /// </summary>
    public interface IElementForIconOverlay
    {
        string NodeSymbol { get; }
        bool HasAccess { get; }
        K_LOCKSTATUS KLockStatus { get; }
        bool IsReference { get; set; }
        bool IsMultipleCalled { get; }
        bool IsService { get; }
    }
}
