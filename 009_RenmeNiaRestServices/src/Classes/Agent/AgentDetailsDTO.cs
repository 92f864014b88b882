/*
 * Describes one agent as a whole: its id, the nested inosrv data, repository state, hosted models,
 * recovery backups, host and process data and a scanning flag. The List import serves the models
 * and recoveryBackups collections.
 */
using System.Collections.Generic;

namespace RenmeNia.RestServices.Classes.Agent {
    public class AgentDetailsDTO {
        public string id { get; set; }
        public InosrvDTO inosrv { get; set; }
        public RepositoryState state { get; set; }
        public List<ADModelDTO> models { get; set; }
        public string msg { get; set; }
        public List<RepositoryBackupDTO> recoveryBackups { get; set; }
        public string hostName { get; set; }
        public string inoHost { get; set; }
        public string inoprj { get; set; }
        public string inoprjUUID { get; set; }
        public string startedBy { get; set; }
        public long startedAt { get; set; }
        public int port { get; set; }
        public int pid { get; set; }
        public bool scanning { get; set; }
    }
}
