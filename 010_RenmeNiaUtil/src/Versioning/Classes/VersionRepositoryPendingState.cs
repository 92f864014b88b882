/*
 * Tracks a pending state, error message and pending flag for one version repository. Equality and
 * hash code depend only on the repository. So two instances for the same repository compare equal,
 * and `SetProperties` updates an entry in place without changing its identity.
 */
using System;
using RenmeNia.RestServices.Classes.Agent;

namespace RenmeNia.Util.Versioning.Classes
{
    public class VersionRepositoryPendingState
    {
        public VersionRepository VersRep { get; private set; }
        public RepositoryState State { get; private set; }
        public string ErrorMsg { get; private set; }
        public bool Pending { get; private set; }

        public VersionRepositoryPendingState(VersionRepository versRep, RepositoryState state, string errMsg, bool pending)
        {
            VersRep = versRep;
            SetProperties(state, errMsg, pending);
        }

        public void SetProperties(RepositoryState state, string errMsg, bool pending)
        {
            State = state;
            Pending = pending;
            ErrorMsg = errMsg;
        }

        public override bool Equals(object obj)
        {
            var pendingState = obj as VersionRepositoryPendingState;
            if (pendingState == null)
                return false;

            // State, error and pending flag are ignored here, so entries differing only in those
            // still count as equal.
            return VersRep.Equals(pendingState.VersRep);
        }

        public override int GetHashCode()
        {
            return VersRep.GetHashCode();
        }
    }
}
