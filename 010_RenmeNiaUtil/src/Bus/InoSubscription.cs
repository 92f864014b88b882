using System.Threading.Tasks;
using NATS.Client.Core;

namespace RenmeNia.Util.Bus
{
    /// <summary>
    /// A subscription of a <see cref="BusConnection"/>; <see cref="Close"/> ends it.
    /// </summary>
    public class InoSubscription
    {
        private readonly INatsSub<string> _sub;
        private readonly Task _reader;

        internal InoSubscription(string subject, INatsSub<string> sub, Task reader)
        {
            _sub = sub;
            _reader = reader;
        }

        public void Close()
        {
            _sub.UnsubscribeAsync().AsTask().Wait();
            _reader.Wait(1000);
        }
    }
}
