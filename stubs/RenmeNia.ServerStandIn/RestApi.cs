// Stand-in for the REST-API server's configuration service: configuration files, log, restart and
// the configuration password, all kept in memory.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using RenmeNia.RestServices.Classes.RestApi;

namespace RenmeNia.ServerStandIn
{
    public partial class StandInServer
    {
        public string RestApiPassword { get; set; } = "admin";
        public readonly Dictionary<string, string> RestApiConfigFiles = new Dictionary<string, string> { ["appsettings"] = "{}" };
        public readonly StringBuilder RestApiLog = new StringBuilder();
        public int RestApiRestarts { get; private set; }

        private void CheckPassword(Call call, string name = "pwd")
        {
            if (call.JsonBody.GetProperty(name).GetString() != RestApiPassword)
            {
                RestApiLog.AppendLine($"{call.Path}: wrong password");
                throw new CallException(401, new { messages = new[] { "wrong configuration password" }, source = "config", statusCode = 401 });
            }
            RestApiLog.AppendLine(call.Path);
        }

        private string ConfigType(Call call)
        {
            var type = call.JsonBody.GetProperty("type").GetString();
            if (!RestApiConfigFiles.ContainsKey(type))
            {
                throw new CallException(404, new { title = "Not Found", status = 404, errors = new Dictionary<string, string[]> { ["type"] = new[] { $"no configuration '{type}'" } } });
            }
            return type;
        }

        private void AddRestApiRoutes()
        {
            Route("POST", "/config/GetLogFile", call =>
            {
                CheckPassword(call);
                return RestApiLog.ToString();
            });
            Route("POST", "/config/downloadlogs", call =>
            {
                CheckPassword(call);
                return Convert.ToBase64String(Encoding.UTF8.GetBytes(RestApiLog.ToString()));
            });
            Route("POST", "/config/downloadconfig", call =>
            {
                CheckPassword(call);
                return Convert.ToBase64String(Encoding.UTF8.GetBytes(string.Join("\n", RestApiConfigFiles.Select(f => f.Key + ":\n" + f.Value))));
            });
            Route("POST", "/config/GetConfig", call =>
            {
                CheckPassword(call);
                var type = ConfigType(call);
                return new RestApiConfigurationDTO { filename = type, configData = RestApiConfigFiles[type] };
            });
            Route("POST", "/config/SetConfig", call =>
            {
                CheckPassword(call);
                RestApiConfigFiles[ConfigType(call)] = call.JsonBody.GetProperty("content").GetString();
                return true;
            });
            Route("POST", "/config/RestartServer", call =>
            {
                CheckPassword(call);
                RestApiRestarts++;
                return true;
            });
            Route("POST", "/config/ChangePassword", call =>
            {
                CheckPassword(call, "oldPwd");
                RestApiPassword = call.JsonBody.GetProperty("newPwd").GetString();
                return true;
            });
        }
    }
}
