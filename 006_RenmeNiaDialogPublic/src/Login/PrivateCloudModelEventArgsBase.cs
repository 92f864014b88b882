using System;

namespace RenmeNia.Dialog.Public.Login
{
    /// <summary>
    /// Carries the log model chosen in the private cloud model selector.
    /// </summary>
    public class PrivateCloudModelEventArgsBase : EventArgs
    {
        public LogModel Model { get; set; }
    }
}
