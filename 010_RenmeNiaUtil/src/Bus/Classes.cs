using System.Collections.Generic;

namespace RenmeNia.Util.Bus
{
    /// <summary>
    /// Subjects of the bus messages of the agent, the repository servers and the licence server, and the messages (JSON).
    /// </summary>
    public static class Classes
    {
        public const string SUBJECT_INOAGENT_alive = "inoagent.alive";
        public const string SUBJECT_INOAGENT_started = "inoagent.started";
        public const string SUBJECT_INOAGENT_stoppedPending = "inoagent.stoppedPending";
        public const string SUBJECT_INOAGENT_stopped = "inoagent.stopped";
        public const string SUBJECT_INOAGENT_scanStarted = "inoagent.scanStarted";
        public const string SUBJECT_INOAGENT_scanFinished = "inoagent.scanFinished";
        public const string SUBJECT_INOAGENT_managedModelRenamed = "inoagent.managedModelRenamed";
        public const string SUBJECT_INOSRV_stateChanged = "inosrv.stateChanged";
        public const string SUBJECT_INOSRV_stopped = "inosrv.stopped";
        public const string SUBJECT_INOLSRV_userManagementChanged = "inolsrv.userManagementChanged";

        /// <summary> message of an agent </summary>
        public class InoagentData
        {
            public string hostName;
            public int port;
            public int pid;
        }

        public class InoagentManagedModelRenamed : InoagentData
        {
            public string adModelUUID;
            public string newModelName;
        }

        /// <summary> message of a repository server: its repository and state (a RepositoryState name) </summary>
        public class InosrvData
        {
            public string hostName;
            public int port;
            public string repPath;
            public string state;
        }

        public class InosrvStopped : InosrvData
        {
        }

        /// <summary> a debug message to the programs on the bus </summary>
        public class DebugData
        {
            public string message;
        }

        /// <summary> message to the SVG viewer: the model, the diagram (uuid), a text and the language </summary>
        public class InnoSvgData
        {
            public string repositoryName;
            public string modelName;
            public string uuidOfElement;
            public string message;
            public int locale;
        }
    }
}
