/*
 * Holds agent settings read from JSON: the host name, the inoexe, inoprj and inohost values, log
 * and database paths, an integer start lag for inosrv, and whether inosrv runs as a service.
 * SystemInfoStaticDTO exposes several of them.
 */
using RenmeNia.RestServices.Exceptions.Agent;
using System.Text.Json.Serialization;

namespace RenmeNia.RestServices.Classes.Agent {
    public class OptionInfoDTO {
        public string hostname { get; set; }
        public string inoexe { get; set; }
        public string inoprj { get; set; }
        public string inohost { get; set; }
        public int inosrvStartLag { get; set; }
        public string logdir { get; set; }
        public string dbpath { get; set; }
        public bool inosrvAsService { get; set; }
    }
}
