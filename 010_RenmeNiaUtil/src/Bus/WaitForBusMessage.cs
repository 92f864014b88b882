using System;
using System.Collections.Generic;
using System.Threading;
using RenmeNia.RestServices.Classes.Agent;
using RestSharp;
using static RenmeNia.Util.Bus.Classes;

namespace RenmeNia.Util.Bus
{
    /// <summary>
    /// Waits for the first message of a subject that passes a check, e.g. the state change of a repository after a start request.
    /// Subscribe before the request, so a fast answer is not missed; <see cref="CleanUp"/> ends the subscription.
    /// </summary>
    public class WaitForBusMessage<T> where T : class
    {
        private readonly ManualResetEventSlim _received = new ManualResetEventSlim(false);
        private readonly BusConnection _connection;
        private readonly InoSubscription _subscription;

        /// <summary> waits for a message of any repository </summary>
        public WaitForBusMessage(BusConnection connection, string subject, Func<object, string, List<RepositoryState>, bool> check, List<RepositoryState> states)
            : this(connection, subject, check, null, states)
        {
        }

        /// <summary> key: the repository (path) or model (UUID) the message must be about; null for any </summary>
        public WaitForBusMessage(BusConnection connection, string subject, Func<object, string, List<RepositoryState>, bool> check, string key, List<RepositoryState> states = null)
        {
            _connection = connection;
            _subscription = connection.Subscribe(subject, msg =>
            {
                var message = SimpleJson.DeserializeObject<T>(msg.Data);
                if (message != null && check(message, key, states))
                {
                    Message = message;
                    _received.Set();
                }
            });
        }

        /// <summary> the message that passed the check </summary>
        public T Message { get; private set; }

        /// <summary> true when the message came within the seconds </summary>
        public bool Wait(int seconds)
        {
            return _received.Wait(TimeSpan.FromSeconds(seconds));
        }

        public void CleanUp()
        {
            _connection.Unsubscribe(_subscription);
        }

        public static bool CheckModelRenamed(object message, string adModelUUID, List<RepositoryState> states)
        {
            return message is InoagentManagedModelRenamed renamed && renamed.adModelUUID == adModelUUID;
        }

        /// <summary> the repository has left the given states </summary>
        public static bool CheckRepositoryStatusChangedFrom(object message, string repPath, List<RepositoryState> states)
        {
            return message is InosrvData data && IsRepository(data, repPath) && !states.Contains(GetState(data));
        }

        /// <summary> the repository has reached one of the given states </summary>
        public static bool CheckRepositoryStatusChangedTo(object message, string repPath, List<RepositoryState> states)
        {
            return message is InosrvData data && IsRepository(data, repPath) && states.Contains(GetState(data));
        }

        public static bool CheckRepositoryStopped(object message, string repPath, List<RepositoryState> states)
        {
            return message is InosrvStopped data && IsRepository(data, repPath);
        }

        private static bool IsRepository(InosrvData data, string repPath)
        {
            return repPath == null || string.Equals(data.repPath, repPath, StringComparison.OrdinalIgnoreCase);
        }

        private static RepositoryState GetState(InosrvData data)
        {
            return Enum.TryParse(data.state, out RepositoryState state) ? state : RepositoryState.UNKNOWN;
        }
    }
}
