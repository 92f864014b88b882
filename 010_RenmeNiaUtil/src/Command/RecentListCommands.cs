/*
 * Provides five shared ExtCommands for the entries of a recent list: open, pin, unpin, remove one
 * entry and remove unpinned entries. Each static property creates its command on first access and
 * returns that same instance afterwards, so every list shares one command object per action. Each
 * command is built from the matching identifier constant and a label from Nls.NlsMenu. Open and
 * both remove commands also get a small icon from a pack resource in the RenmeNia.Util assembly,
 * while pin and unpin have none.
 */
namespace RenmeNia.Util.Command
{
    using System.Windows.Media.Imaging;
    using Public;

    /// <summary> Change commands for the recent lists of ADOxx and MEM </summary>
    public class RecentListCommands
    {
        /// <summary>
        /// Each identifier constant is the name passed to its command's constructor.
        /// </summary>
        public const string MRUEntryOpenIdentifier = "MRUEntryOpen";
        private static ExtCommand _mruEntryOpen;
        public static ExtCommand MRUEntryOpen
        {
            get
            {
                // The first read builds the command and its icon; later reads return the cached
                // instance.
                if (_mruEntryOpen == null)
                {
                    _mruEntryOpen = new ExtCommand(MRUEntryOpenIdentifier, Nls.NlsMenu.Open)
                    {
                        SmallImageSource = new BitmapImage(new System.Uri("pack://application:,,,/RenmeNia.Util;component/Command/Images/Open_16.png"))
                    };
                }
                return _mruEntryOpen;
            }
        }


        public const string MRUEntryPinIdentifier = "MRUEntryPin";
        private static ExtCommand _mruEntryPin;
        public static ExtCommand MRUEntryPin
        {
            get
            {
                if (_mruEntryPin == null)
                {
                    // No image is set here, unlike the Open command.
                    _mruEntryPin = new ExtCommand(MRUEntryPinIdentifier, Nls.NlsMenu.Pin);
                }
                return _mruEntryPin;
            }
        }

        public const string MRUEntryUnpinIdentifier = "MRUEntryUnpin";
        private static ExtCommand _mruEntryUnpin;
        public static ExtCommand MRUEntryUnpin
        {
            get
            {
                if (_mruEntryUnpin == null)
                {
                    _mruEntryUnpin = new ExtCommand(MRUEntryUnpinIdentifier, Nls.NlsMenu.Unpin);
                }
                return _mruEntryUnpin;
            }
        }

        public const string MRUEntryRemoveThisIdentifier = "MRUEntryRemoveThis";
        private static ExtCommand _mruEntryRemoveThis;
        public static ExtCommand MRUEntryRemoveThis
        {
            get
            {
                if (_mruEntryRemoveThis == null)
                {
                    _mruEntryRemoveThis = new ExtCommand(MRUEntryRemoveThisIdentifier, Nls.NlsMenu.RemoveThis)
                    {
                        SmallImageSource = new BitmapImage(new System.Uri("pack://application:,,,/RenmeNia.Util;component/Command/Images/RemoveFromList_16.png"))
                    };
                }
                return _mruEntryRemoveThis;
            }
        }

        public const string MRUEntryRemoveUnpinnedIdentifier = "MRUEntryRemoveUnpinned";
        private static ExtCommand _mruEntryRemoveUnpinned;
        public static ExtCommand MRUEntryRemoveUnpinned
        {
            get
            {
                if (_mruEntryRemoveUnpinned == null)
                {
                    _mruEntryRemoveUnpinned = new ExtCommand(MRUEntryRemoveUnpinnedIdentifier, Nls.NlsMenu.RemoveUnpinned)
                    {
                        SmallImageSource = new BitmapImage(new System.Uri("pack://application:,,,/RenmeNia.Util;component/Command/Images/RemoveAll_16.png"))
                    };
                }
                return _mruEntryRemoveUnpinned;
            }
        }
    }
}
