/*
 * Records the user who set a deletion mark and its at timestamp.
 */
namespace RenmeNia.RestServices.Classes.Agent {

    public class DeletionMarkDTO {
        public string user { get; set; }
        public long at { get; set; }
    }
}
