/*
 * Collects the data of one inosrv instance: its network address and repository path, process id,
 * start data, isReadOnly and isSSO flags, occupied resources, inactivity settings, queue id,
 * display, user and security identifier fields. The nested HostAddressDTO, OccupiedResourcesDTO
 * and InactivityDTO values are read along with it.
 */
namespace RenmeNia.RestServices.Classes.Agent {

    public class InosrvDTO {

        public HostAddressDTO address { get; set; }
        public RepositoryPathDTO repositoryPath { get; set; }
        public int pid { get; set; }
        public string inoprj { get; set; }
        public string inoprjUUID { get; set; }
        public string startedBy { get; set; }
        public long startedAt { get; set; }
        public bool isReadOnly { get; set; }
        public string inohost { get; set; }
        public OccupiedResourcesDTO occupiedResources{ get; set; }
        public InactivityDTO inactivity { get; set; }
        public int queueId { get; set; }
        public string display { get; set; }
        public string userName { get; set; }
        public string securityIdentifier { get; set; }
        public string adrepositoryUUID { get; set; }
        public bool isSSO { get; set; }
        public bool noLoginAllowed { get; set; }
    }
}
