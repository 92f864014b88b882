/*
 * Wraps the agent's REST endpoints for repositories, managed models, quotas, logs and
 * configuration in typed calls on the RestClient inherited from RestClientService. Nearly every
 * public method follows one pattern. It records the start ticks, builds a trace line and builds a
 * JsonRestRequest with a resource template, headers, URL segments and query parameters. It then
 * hands the request to ExecuteWithErrorHandling, which applies the registry default timeout, turns
 * agent fault bodies and bad status codes into exceptions, and returns the typed response. The
 * caller unwraps Data, reading a missing body as false or null, and traces the elapsed time; the
 * three download methods skip that helper and read a raw stream, and all tracing goes through one
 * lazily created static Tracer.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.Json;
using RenmeNia.Core.Logging;
using RenmeNia.Core.Registry;
using RenmeNia.RestServices.Classes.Agent;
using RenmeNia.RestServices.Classes.Common;
using RenmeNia.RestServices.Exceptions.Agent;
using RestSharp;

namespace RenmeNia.RestServices
{
    /// <summary>
    /// Instances hold only the registry timeout; host, port, language, BaseUrl and RestClient come
    /// from the base class, and every public method builds a fresh request, so calls share no
    /// per-request state.
    /// </summary>
    public sealed class AgentClientService : RestClientService
	{
		/// <summary>
		/// Default request timeout in milliseconds, read once at construction; zero or a negative
		/// value means requests that set no Timeout of their own get none from
		/// ExecuteWithErrorHandling.
		/// </summary>
		private readonly int _requestTimeout;
		/// <summary>
		/// Backing field for the Tracer property; being static, one tracer serves every instance.
		/// </summary>
		private static Tracer _tracer;

		public AgentClientService(string hostName, int port, string language = null) : base(hostName, port, language)
		{
			var text = $"AgentClientService({BaseUrl})";
			// Read only here, so a later registry change reaches only instances created
			// afterwards.
			_requestTimeout = RegMan.CurrentVersion.GetIntValue(RegistryEntry.AgentClientRequestTimeout);
			// The timeout is added to the construction trace only when set, e.g. 30000 gives
			// "AgentClientService(<url>)  request.Timeout=30000 ms".
			if (_requestTimeout != 0)
			{
				text += $"  request.Timeout={_requestTimeout} ms";
			}
			Trace(text);

			// Web defaults give camelCase property names and case-insensitive matching; the
			// converter writes enums as camelCase strings and, through its true argument, still
			// accepts integer enum values.
			JsonSerializerOptions = new JsonSerializerOptions(JsonSerializerDefaults.Web);
			JsonSerializerOptions.Converters.Add(new System.Text.Json.Serialization.JsonStringEnumConverter(
				JsonNamingPolicy.CamelCase, true));
		}

		/// <summary>
		/// The model id fills the {id} segment and the new name travels as the "name" query
		/// parameter. False comes back both when the agent answers false and when no RetBoolean
		/// body arrives, while failures surface as exceptions from ExecuteWithErrorHandling.
		/// </summary>
		public bool RenameModel(string token, string adModelUuid, string newModelName)
		{
			// Ticks are taken before the request is built so the closing trace covers the whole
			// call, including the round trip.
			var startTime = DateTime.Now.Ticks;
			var traceText = $"RenameModel({BaseUrl}) => JsonRestRequest(/managedmodel/{adModelUuid}/renamemanagedmodel?name={newModelName}, PUT)";

			var request = new JsonRestRequest("/managedmodel/{id}/renamemanagedmodel", Method.Put);
			// The token is concatenated as given; a null token sends "Bearer " with nothing after
			// it.
			request.AddHeader("Authorization", "Bearer " + token);
			request.AddHeader("Accept-Language", Language);
			request.AddUrlSegment("id", adModelUuid);
			request.AddQueryParameter("name", newModelName);

			var response = ExecuteWithErrorHandling<RetBoolean>(request, startTime, traceText);
			var result = response.Data != null && response.Data.value;

			Trace(startTime, $"{traceText} -> {result}");

			return result;
		}

		/// <summary>
		/// Posts the relative path as the JSON body {"path": ...} with no Authorization header.
		/// Passing OK and Created selects the status-list overload, so either status counts as
		/// success and any other raises an exception; the new id is RetId.value, or null when the
		/// body is empty.
		/// </summary>
		public string CreateRepository(string relRepPath)
		{
			var startTime = DateTime.Now.Ticks;
			var traceText = $"CreateRepository({BaseUrl}, {relRepPath}) => JsonRestRequest(/repositories, POST)";

			var request = new JsonRestRequest("/repositories", Method.Post);
			request.AddHeader("Accept-Language", Language);
			var jsonBody = new { path = relRepPath };
			request.AddJsonBody(jsonBody);
			var response = ExecuteWithErrorHandling<RetId>(request, startTime, traceText,
				HttpStatusCode.OK, HttpStatusCode.Created);
			var result = response.Data?.value;

			Trace(startTime, traceText + " -> " + result);

			return result;
		}

		/// <summary>
		/// Sends no body; the agent's answer arrives wrapped in RetString and is returned as is, or
		/// null when absent.
		/// </summary>
		public string CreateVersionRepository(string token)
		{
			var startTime = DateTime.Now.Ticks;
			var traceText = $"CreateVersionRepository({BaseUrl}) => JsonRestRequest(/repositories/version, POST)";

			var request = new JsonRestRequest("/repositories/version", Method.Post);
			request.AddHeader("Authorization", "Bearer " + token);
			request.AddHeader("Accept-Language", Language);
			var response = ExecuteWithErrorHandling<RetString>(request, startTime, traceText);
			var result = response.Data?.value;

			Trace(startTime, traceText + " -> " + result);

			return result;
		}

		/// <summary>
		/// The RetBoolean value is the result; an empty body reads as false.
		/// </summary>
		public bool StartRepository(string token, string repId)
		{
			var startTime = DateTime.Now.Ticks;
			var traceText = $"StartRepository({BaseUrl}) => JsonRestRequest(/repositories/{repId}/start, PUT)";

			var request = new JsonRestRequest("/repositories/{id}/start", Method.Put);
			request.AddHeader("Authorization", "Bearer " + token);
			request.AddHeader("Accept-Language", Language);
			request.AddUrlSegment("id", repId);
			var response = ExecuteWithErrorHandling<RetBoolean>(request, startTime, traceText);
			var result = response.Data != null && response.Data.value;

			Trace(startTime, $"{traceText} -> {result}");

			return result;
		}

		/// <summary>
		/// Shorthand for SetStartReadOnlyRepository with both readOnly and startServer true, so it
		/// shares that method's resource and trace text.
		/// </summary>
		public bool StartRepositoryReadOnly(string token, string repId)
		{
			return SetStartReadOnlyRepository(token, repId, true, true);
		}

		/// <summary>
		/// Mirrors StartRepository on the /stop resource, with the same false-on-empty-body rule.
		/// </summary>
		public bool StopRepository(string token, string repId)
		{
			var startTime = DateTime.Now.Ticks;
			var traceText = $"StopRepository({BaseUrl}) => JsonRestRequest(/repositories/{repId}/stop, PUT)";

			var request = new JsonRestRequest("/repositories/{id}/stop", Method.Put);
			request.AddHeader("Authorization", "Bearer " + token);
			request.AddHeader("Accept-Language", Language);
			request.AddUrlSegment("id", repId);
			var response = ExecuteWithErrorHandling<RetBoolean>(request, startTime, traceText);
			var result = response.Data != null && response.Data.value;

			Trace(startTime, $"{traceText} -> {result}");

			return result;
		}

		/// <summary>
		/// Both flags travel as query strings built by bool.ToString, which yields "True" or
		/// "False" with a capital first letter.
		/// </summary>
		public bool SetStartReadOnlyRepository(string token, string repId, bool readOnly, bool startServer)
		{
			var startTime = DateTime.Now.Ticks;
			var traceText = $"StartRepository({BaseUrl}) => JsonRestRequest(/repositories/{repId}/setstartreadonly, PUT)";

			var request = new JsonRestRequest("/repositories/{id}/setstartreadonly", Method.Put);
			request.AddHeader("Authorization", "Bearer " + token);
			request.AddHeader("Accept-Language", Language);
			request.AddUrlSegment("id", repId);
			request.AddQueryParameter("readOnly", readOnly.ToString());
			request.AddQueryParameter("startServer", startServer.ToString());
			var response = ExecuteWithErrorHandling<RetBoolean>(request, startTime, traceText);
			var result = response.Data != null && response.Data.value;

			Trace(startTime, $"{traceText} -> {result}");

			return result;
		}

		/// <summary>
		/// The flag is sent as markDeletion; clearing the mark uses the same PUT with "False".
		/// </summary>
		public bool SetDeletionMark(string token, string repId, bool deletionMark)
		{
			var startTime = DateTime.Now.Ticks;
			var traceText = $"SetDeletionMark({BaseUrl}) => JsonRestRequest(/repositories/{repId}/setmarkdeletion, PUT)";

			var request = new JsonRestRequest("/repositories/{id}/setmarkdeletion", Method.Put);
			request.AddHeader("Authorization", "Bearer " + token);
			request.AddHeader("Accept-Language", Language);
			request.AddUrlSegment("id", repId);
			request.AddQueryParameter("markDeletion", deletionMark.ToString());
			var response = ExecuteWithErrorHandling<RetBoolean>(request, startTime, traceText);
			var result = response.Data != null && response.Data.value;

			Trace(startTime, $"{traceText} -> {result}");

			return result;
		}

		/// <summary>
		/// Name and description go as query parameters rather than in a body, so RestSharp encodes
		/// them into the URL.
		/// </summary>
		public bool SetNameAndDescription(string token, string repId, string name, string descr)
		{
			var startTime = DateTime.Now.Ticks;
			var traceText = $"SetBackupName({BaseUrl}) => JsonRestRequest(/repositories/{repId}/setnameanddescr, PUT)";

			var request = new JsonRestRequest("/repositories/{id}/setnameanddescr", Method.Put);
			request.AddHeader("Authorization", "Bearer " + token);
			request.AddHeader("Accept-Language", Language);
			request.AddUrlSegment("id", repId);
			request.AddQueryParameter("name", name);
			request.AddQueryParameter("descr", descr);
			var response = ExecuteWithErrorHandling<RetBoolean>(request, startTime, traceText);
			var result = response.Data != null && response.Data.value;

			Trace(startTime, $"{traceText} -> {result}");

			return result;
		}

		/// <summary>
		/// The timeLimitUser argument is sent under the plural name timeLimitUsers; both integers
		/// are passed unchanged and their unit is left to the agent.
		/// </summary>
		public bool SetInactivity(string token, string repId, bool logoutUsers, int timeLimitUser,
			int timeLimitRepository)
		{
			var startTime = DateTime.Now.Ticks;
			var traceText =
				$"SetInactivity({BaseUrl}) => JsonRestRequest(/repositories/{repId}/setinactivity, PUT)";

			var request = new JsonRestRequest("/repositories/{id}/setinactivity", Method.Put);
			request.AddHeader("Authorization", "Bearer " + token);
			request.AddHeader("Accept-Language", Language);
			request.AddUrlSegment("id", repId);
			request.AddQueryParameter("logoutUsers", logoutUsers.ToString());
			request.AddQueryParameter("timeLimitUsers", timeLimitUser.ToString());
			request.AddQueryParameter("timeLimitRepository", timeLimitRepository.ToString());
			var response = ExecuteWithErrorHandling<RetBoolean>(request, startTime, traceText);
			var result = response.Data != null && response.Data.value;

			Trace(startTime, $"{traceText} -> {result}");

			return result;
		}

		/// <summary>
		/// No token is sent. The agent's JSON array comes back as List&lt;string&gt;; null is
		/// returned when the body is empty, and the trace then shows 0.
		/// </summary>
		public List<string> ScanForRepositories()
		{
			var startTime = DateTime.Now.Ticks;
			var traceText = $"ScanForRepositories({BaseUrl}) => JsonRestRequest(/repositories/scan, GET)";

			var request = new JsonRestRequest("/repositories/scan", Method.Get);
			request.AddHeader("Accept-Language", Language);

			var response = ExecuteWithErrorHandling<List<string>>(request, startTime, traceText);
			var result = response.Data;

			Trace(startTime, $"{traceText} -> {result?.Count ?? 0}");

			return result;
		}

		/// <summary>
		/// The quota goes in a JSON body under quotaFileCache. Unlike the other setters, the
		/// closing trace prints the requested quota rather than the result.
		/// </summary>
		public bool SetQuotas(string token, int? quota)
		{
			var startTime = DateTime.Now.Ticks;
			var traceText = $"SetQuotas({BaseUrl}) => JsonRestRequest(/agent/quotas, PUT)";

			var request = new JsonRestRequest("/agent/quotas", Method.Put);
			request.AddHeader("Authorization", "Bearer " + token);
			request.AddHeader("Accept-Language", Language);
			var jsonBody = new { quotaFileCache = quota };
			request.AddJsonBody(jsonBody);
			var response = ExecuteWithErrorHandling<RetBoolean>(request, startTime, traceText);
			var result = response.Data != null && response.Data.value;

			Trace(startTime, $"{traceText} -> {quota}");

			return result;
		}

		/// <summary>
		/// onlyModelVersions is fixed to "true", so this method cannot ask for the other scope.
		/// </summary>
		public bool StopAllRepositories(string token)
		{
			var startTime = DateTime.Now.Ticks;
			var traceText = $"StopAllRepositories({BaseUrl}) => JsonRestRequest(/repositories/stoplocalrunning, PUT)";

			var request = new JsonRestRequest("/repositories/stoplocalrunning", Method.Put);
			request.AddHeader("Authorization", "Bearer " + token);
			request.AddHeader("Accept-Language", Language);
			request.AddQueryParameter("onlyModelVersions", "true");
			var response = ExecuteWithErrorHandling<RetBoolean>(request, startTime, traceText);
			var result = response.Data != null && response.Data.value;

			Trace(startTime, $"{traceText} -> {result}");

			return result;
		}

		/// <summary>
		/// Same pattern as StartRepository on the /recover resource; the boolean answer is the
		/// result.
		/// </summary>
		public bool RecoverRepository(string token, string repId)
		{
			var startTime = DateTime.Now.Ticks;
			var traceText = $"RecoverRepository({BaseUrl}) => JsonRestRequest(/repositories/{repId}/recover, PUT)";

			var request = new JsonRestRequest("/repositories/{id}/recover", Method.Put);
			request.AddHeader("Authorization", "Bearer " + token);
			request.AddHeader("Accept-Language", Language);
			request.AddUrlSegment("id", repId);
			var response = ExecuteWithErrorHandling<RetBoolean>(request, startTime, traceText);
			var result = response.Data != null && response.Data.value;

			Trace(startTime, $"{traceText} -> {result}");

			return result;
		}

		/// <summary>
		/// Uses HTTP DELETE on the repository resource itself; the trace lists the id among its
		/// arguments and shows a dot in place of the path segment.
		/// </summary>
		public bool DeleteRepository(string token, string repId)
		{
			var startTime = DateTime.Now.Ticks;
			var traceText = $"DeleteRepository({BaseUrl}, {repId}) => JsonRestRequest(/repositories/., DELETE)";

			var request = new JsonRestRequest("/repositories/{id}", Method.Delete);
			request.AddHeader("Authorization", "Bearer " + token);
			request.AddHeader("Accept-Language", Language);
			request.AddUrlSegment("id", repId);
			var response = ExecuteWithErrorHandling<RetBoolean>(request, startTime, traceText);
			var result = response.Data != null && response.Data.value;

			Trace(startTime, $"{traceText} -> {result}");

			return result;
		}

		/// <summary>
		/// The {id} segment here holds a backup id, not a repository id, on the
		/// /backup/{id}/replace resource.
		/// </summary>
		public bool BackupReplace(string token, string backupId)
		{
			var startTime = DateTime.Now.Ticks;
			var traceText = $"DeleteRepository({BaseUrl}) => JsonRestRequest(/backup/{backupId}/replace, PUT)";

			var request = new JsonRestRequest("/backup/{id}/replace", Method.Put);
			request.AddHeader("Authorization", "Bearer " + token);
			request.AddHeader("Accept-Language", Language);
			request.AddUrlSegment("id", backupId);
			var response = ExecuteWithErrorHandling<RetBoolean>(request, startTime, traceText);
			var result = response.Data != null && response.Data.value;

			Trace(startTime, $"{traceText} -> {result}");

			return result;
		}

		/// <summary>
		/// Uploads the local file at fileName as the multipart field fileData. The caller's timeout
		/// is in milliseconds and is set before ExecuteWithErrorHandling, so it overrides the
		/// registry default; e.g. 90000 ms shows as "90 sec" in the trace through integer division.
		/// </summary>
		public bool ReplaceRepository(string token, string repId, string fileName, int timeout)
		{
			var startTime = DateTime.Now.Ticks;
			var traceText = $"ReplaceRepository({BaseUrl}) => JsonRestRequest(/repositories/{repId}/replace, PUT, {fileName}, {timeout / 1000} sec)";

			var request = new JsonRestRequest("/repositories/{id}/replace", Method.Put);
			request.AddHeader("Authorization", "Bearer " + token);
			request.AddHeader("Accept-Language", Language);
			request.AddUrlSegment("id", repId);
			request.AddFile("fileData", fileName);
			request.Timeout = TimeSpan.FromMilliseconds(timeout); //upload could last a long time           
			var response = ExecuteWithErrorHandling<RetBoolean>(request, startTime, traceText);
			var result = response.Data != null && response.Data.value;

			Trace(startTime, $"{traceText}) -> {result}");

			return result;
		}

		/// <summary>
		/// isRequired is sent as "True" or "False" through bool.ToString.
		/// </summary>
		public bool SetRepositoryShutdownRequiresEnvironmentRight(string token, string repId, bool isRequired)
		{
			var startTime = DateTime.Now.Ticks;
			var traceText =
				$"SetRepositoryShutdownRequiresEnvironmentRight({BaseUrl},{isRequired}) => JsonRestRequest(/repositories/{repId}/shutdownrequiresenvironmentright, PUT)";

			var request = new JsonRestRequest("/repositories/{id}/shutdownrequiresenvironmentright", Method.Put);
			request.AddHeader("Authorization", "Bearer " + token);
			request.AddHeader("Accept-Language", Language);
			request.AddUrlSegment("id", repId);
			request.AddQueryParameter("isRequired", isRequired.ToString());

			var response = ExecuteWithErrorHandling<RetBoolean>(request, startTime, traceText);
			var result = response.Data != null && response.Data.value;

			Trace(startTime, $"{traceText}) -> {result}");

			return result;
		}

		/// <summary>
		/// Deletes by recovery id with HTTP DELETE on /recoverybackup/{id}; the trace shows the id
		/// among its arguments.
		/// </summary>
		public bool DeleteRecoveryBackup(string token, string recoveryId)
		{
			var startTime = DateTime.Now.Ticks;
			var traceText = $"DeleteRecoveryBackup({BaseUrl}, {recoveryId}) => JsonRestRequest(/recoverybackup/., DELETE)";

			var request = new JsonRestRequest("/recoverybackup/{id}", Method.Delete);
			request.AddHeader("Authorization", "Bearer " + token);
			request.AddHeader("Accept-Language", Language);
			request.AddUrlSegment("id", recoveryId);
			var response = ExecuteWithErrorHandling<RetBoolean>(request, startTime, traceText);
			var result = response.Data != null && response.Data.value;

			Trace(startTime, $"{traceText} -> {result}");

			return result;
		}

		/// <summary>
		/// Streams the backup into a new temporary file and returns its path; nothing here deletes
		/// that file, so the caller must. Because RestClient.DownloadStream is called directly,
		/// neither the registry default timeout nor the fault parsing of ExecuteWithErrorHandling
		/// applies.
		/// </summary>
		public string DownloadRecoveryBackup(string token, string recoveryId, int timeout)
		{
			var startTime = DateTime.Now.Ticks;
			var traceText =
				$"DownloadRecoveryBackup({BaseUrl}) => JsonRestRequest(/recoverybackup/{recoveryId}/download, GET, {timeout / 1000} sec)";

			var request = new JsonRestRequest("/recoverybackup/{id}/download", Method.Get);
			request.AddHeader("Authorization", "Bearer " + token);
			request.AddHeader("Accept-Language", Language);
			request.AddHeader("Accept", "application/octet-stream");
			request.AddUrlSegment("id", recoveryId);
			request.Timeout = TimeSpan.FromMilliseconds(timeout); //the download could last a long time

			// GetTempFileName already creates an empty file on disk, so a file exists even if the
			// download yields nothing.
			var fileName = Path.GetTempFileName();

			var responseStream = RestClient.DownloadStream(request);
			using (var fileStream = File.Create(fileName))
			{
				// When DownloadStream returns null, the file stays empty and its path is still
				// returned.
				responseStream?.CopyTo(fileStream);

				// Size is truncated to whole kilobytes, e.g. 1500 bytes shows as 1.
				Trace(startTime, $"{traceText} -> {fileStream.Length / 1024} KBytes");

				return fileName;
			}
		}

		/// <summary>
		/// Sent without a token; only the hostName of the answer reaches the trace.
		/// </summary>
		public AgentDetailsDTO GetAgentDetails()
		{
			var startTime = DateTime.Now.Ticks;
			var traceText = $"GetAgentDetails({BaseUrl}) -> JsonRestRequest(/agent/details, GET)";

			var request = new JsonRestRequest("/agent/details", Method.Get);
			request.AddHeader("Accept-Language", Language);
			var response = ExecuteWithErrorHandling<AgentDetailsDTO>(request, startTime, traceText);
			var result = response.Data;

			Trace(startTime, $"{traceText} -> {result?.hostName}");

			return result;
		}

		/// <summary>
		/// Sent without a token; the trace shows only the request line, not the returned values.
		/// </summary>
		public SystemInfoStaticDTO GetSystemInfoStatic()
		{
			var startTime = DateTime.Now.Ticks;
			var traceText = $"GetSystemInfoStatic({BaseUrl}) -> JsonRestRequest(/agent/systeminfo/static, GET)";

			var request = new JsonRestRequest("/agent/systeminfo/static", Method.Get);
			request.AddHeader("Accept-Language", Language);

			var response = ExecuteWithErrorHandling<SystemInfoStaticDTO>(request, startTime, traceText);
			var result = response.Data;

			Trace(startTime, traceText ?? "");

			return result;
		}

		/// <summary>
		/// Same shape as GetSystemInfoStatic on the /dynamic resource.
		/// </summary>
		public SystemInfoDynamicDTO GetSystemInfoDynamic()
		{
			var startTime = DateTime.Now.Ticks;
			var traceText = $"GetSystemInfoDynamic({BaseUrl}) -> JsonRestRequest(/agent/systeminfo/dynamic, GET)";

			var request = new JsonRestRequest("/agent/systeminfo/dynamic", Method.Get);
			request.AddHeader("Accept-Language", Language);

			var response = ExecuteWithErrorHandling<SystemInfoDynamicDTO>(request, startTime, traceText);
			var result = response.Data;

			Trace(startTime, traceText ?? "");

			return result;
		}

		/// <summary>
		/// Reads the quotas from the same /agent/quotas resource that SetQuotas writes with PUT;
		/// the trace shows minimumAvailableMemoryForServerStart.
		/// </summary>
		public QuotasDTO GetQuotas()
		{
			var startTime = DateTime.Now.Ticks;
			var traceText = $"GetQuotas({BaseUrl}) -> JsonRestRequest(/agent/quotas, GET)";

			var request = new JsonRestRequest("/agent/quotas", Method.Get);
			request.AddHeader("Accept-Language", Language);

			var response = ExecuteWithErrorHandling<QuotasDTO>(request, startTime, traceText);
			var result = response.Data;

			Trace(startTime, $"{traceText} -> {result?.minimumAvailableMemoryForServerStart}");

			return result;
		}

		/// <summary>
		/// Sent without a token; the trace lists the version and backup expressions and templates
		/// of the result.
		/// </summary>
		public ManagedModelNameConstraintsDTO GetModelNameContraints(string modelId)
		{
			var startTime = DateTime.Now.Ticks;
			var traceText =
				$"GetModelNameContraints({BaseUrl}) -> JsonRestRequest(/managedmodel/{modelId}/nameconstraints, GET)";

			var request = new JsonRestRequest("/managedmodel/{id}/nameconstraints", Method.Get);
			request.AddHeader("Accept-Language", Language);
			request.AddUrlSegment("id", modelId);
			var response = ExecuteWithErrorHandling<ManagedModelNameConstraintsDTO>(request, startTime, traceText);
			var result = response.Data;

			Trace(startTime, $"{traceText} -> {result?.ExpressionForVersion}, {result?.TemplateForVersion}, {result?.ExpressionForBackup}, {result?.TemplateForBackup}");

			return result;
		}

		/// <summary>
		/// dto is read while the trace text is built, so a null dto throws NullReferenceException
		/// before any request is sent. The whole DTO becomes the JSON body, and the token goes in
		/// the bearer header.
		/// </summary>
		public bool SetModelNameContraints(string token, string modelId, ManagedModelNameConstraintsDTO dto)
		{
			var startTime = DateTime.Now.Ticks;
			var traceText =
				$"SetModelNameContraints({BaseUrl}) -> JsonRestRequest(/managedmodel/{modelId}/nameconstraints, PUT) ->  {dto.ExpressionForVersion}, {dto.TemplateForVersion}, {dto.ExpressionForBackup}, {dto.TemplateForBackup}";

			var request = new JsonRestRequest("/managedmodel/{id}/nameconstraints", Method.Put);
			request.AddHeader("Accept-Language", Language);
			request.AddHeader("Authorization", "Bearer " + token);
			request.AddUrlSegment("id", modelId);
			request.AddJsonBody(dto);
			var response = ExecuteWithErrorHandling<RetBoolean>(request, startTime, traceText);
			var result = response.Data != null && response.Data.value;

			Trace(startTime, traceText ?? "");

			return result;
		}

		public ManagedModelQuotasDTO GetVersionModelQuotas(string modelId)
		{
			var startTime = DateTime.Now.Ticks;
			var traceText = $"GetVersionModelQuotas({BaseUrl}) -> JsonRestRequest(/managedmodel/{modelId}/quotas, GET)";

			var request = new JsonRestRequest("/managedmodel/{id}/quotas", Method.Get);
			request.AddHeader("Accept-Language", Language);
			request.AddUrlSegment("id", modelId);
			var response = ExecuteWithErrorHandling<ManagedModelQuotasDTO>(request, startTime, traceText);
			var result = response.Data;

			Trace(startTime, $"{traceText} -> {result?.mainMemory}, {result?.diskSpace}");

			return result;
		}

		/// <summary>
		/// dto must not be null for the same reason. This request carries the Authorization header.
		/// </summary>
		public bool SetVersionModelQuotas(string token, string modelId, ManagedModelQuotasDTO dto)
		{
			var startTime = DateTime.Now.Ticks;
			var traceText =
				$"SetVersionModelQuotas({BaseUrl}) -> JsonRestRequest(/managedmodel/{modelId}/quotas, PUT) -> {dto.mainMemory}, {dto.diskSpace}";

			var request = new JsonRestRequest("/managedmodel/{id}/quotas", Method.Put);
			request.AddHeader("Accept-Language", Language);
			request.AddHeader("Authorization", "Bearer " + token);
			request.AddUrlSegment("id", modelId);
			request.AddJsonBody(dto);
			var response = ExecuteWithErrorHandling<RetBoolean>(request, startTime, traceText);
			var result = response.Data != null && response.Data.value;
			Trace(startTime, traceText ?? "");

			return result;
		}

		/// <summary>
		/// No id parameter is sent, so the agent's full list is returned; null when the body is
		/// empty.
		/// </summary>
		public List<RepositoryDetailsDTO> GetRepositoryDetails()
		{
			var startTime = DateTime.Now.Ticks;
			var traceText = $"GetRepositoryDetails({BaseUrl}) => JsonRestRequest(/repositories/details, GET)";

			var request = new JsonRestRequest("/repositories/details", Method.Get);
			request.AddHeader("Accept-Language", Language);
			var response = ExecuteWithErrorHandling<List<RepositoryDetailsDTO>>(request, startTime, traceText);
			var result = response.Data;

			Trace(startTime, $"{traceText} -> {result?.Count ?? 0}");

			return result;
		}

		/// <summary>
		/// Same resource as the parameterless overload, narrowed by the id query parameter; the
		/// answer is still a list.
		/// </summary>
		public List<RepositoryDetailsDTO> GetRepositoryDetails(string repId)
		{
			var startTime = DateTime.Now.Ticks;
			var traceText = $"GetRepositoryDetails({BaseUrl}, {repId}) => JsonRestRequest(/repositories/details, GET)";

			var request = new JsonRestRequest("/repositories/details", Method.Get);
			request.AddHeader("Accept-Language", Language);
			request.AddQueryParameter("id", repId);
			var response = ExecuteWithErrorHandling<List<RepositoryDetailsDTO>>(request, startTime, traceText);
			var result = response.Data;

			Trace(startTime, $"{traceText} -> {result?.Count ?? 0}");

			return result;
		}

		/// <summary>
		/// Queries /repositories/details with the model id as the id query parameter, so it returns
		/// the same DTO list shape as GetRepositoryDetails.
		/// </summary>
		public List<RepositoryDetailsDTO> GetModelDetails(string modelId)
		{
			var startTime = DateTime.Now.Ticks;
			var traceText = $"GetModelDetails({BaseUrl}, {modelId}) => JsonRestRequest(/repositories/modeldetails, GET)";

			var request = new JsonRestRequest("/repositories/details", Method.Get);
			request.AddHeader("Accept-Language", Language);
			request.AddQueryParameter("id", modelId);

			var response = ExecuteWithErrorHandling<List<RepositoryDetailsDTO>>(request, startTime, traceText);
			var result = response.Data;

			Trace(startTime, $"{traceText} -> {result?.Count ?? 0}");

			return result;
		}

		/// <summary>
		/// The relative path is sent as the id query parameter. Only exactly one match yields an
		/// id; no match, several matches or an empty body all return null.
		/// </summary>
		public string GetRepositoryId(string relRepPath)
		{
			var startTime = DateTime.Now.Ticks;
			var traceText = $"GetRepositoryID({BaseUrl}, {relRepPath}) => JsonRestRequest(/repositories/ids, GET)";

			var request = new JsonRestRequest("/repositories/ids", Method.Get);
			request.AddHeader("Accept-Language", Language);
			request.AddQueryParameter("id", relRepPath);
			var response = ExecuteWithErrorHandling<List<RepositoryIdAndPathDTO>>(request, startTime, traceText);
			var result = response.Data is { Count: 1 } ? response.Data[0].Id : null;

			Trace(startTime, traceText + " -> " + result);

			return result;
		}

		/// <summary>
		/// The log arrives as a string inside RetString; the explicit timeout overrides the
		/// registry default, and the trace shows the character count.
		/// </summary>
		public string GetLogFile(int timeout)
		{
			var startTime = DateTime.Now.Ticks;
			var traceText =
				$"GetLogFile({BaseUrl}) => JsonRestRequest(/agent/logfile, GET, {timeout / 1000} sec))";

			var request = new JsonRestRequest("/agent/logfile", Method.Get);
			request.AddHeader("Accept-Language", Language);
			request.Timeout = TimeSpan.FromMilliseconds(timeout); //retrieving log file could last a long time
			var response = ExecuteWithErrorHandling<RetString>(request, startTime, traceText);
			var result = response.Data?.value;

			Trace(startTime, $"{traceText} -> {result?.Length ?? 0}");

			return result;
		}

		/// <summary>
		/// Retrieves log data from the server through a download stream
		/// </summary>
		public byte[] GetLogData(int timeout)
		{
			var startTime = DateTime.Now.Ticks;
			var traceText =
				$"GetLogData({BaseUrl}) => JsonRestRequest(/agent/log/download, GET, {timeout / 1000} sec)";

			var request = new JsonRestRequest("/agent/log/download", Method.Get);
			request.AddHeader("Accept-Language", Language);
			request.AddHeader("Accept", "application/octet-stream");
			request.Timeout = TimeSpan.FromMilliseconds(timeout); //retrieving log file could last a long time

			// DownloadStream is used directly, so the registry timeout and fault parsing do not
			// apply; a null stream leaves the empty array as the result rather than null.
			var responseStream = RestClient.DownloadStream(request);
			var data = Array.Empty<byte>();

			if (responseStream != null)
			{
				using (var memoryStream = new MemoryStream())
				{
					responseStream.CopyTo(memoryStream);
					data = memoryStream.ToArray();
					
					Trace(startTime, $"{traceText} -> {data.Length / 1024} KBytes");
				}
			}
			else
			{
				Trace(startTime, $"{traceText} -> 0 KBytes");
			}

			return data;
		}

		/// <summary>
		/// Retrieves configuration data from the server through a download stream
		/// </summary>
		public byte[] GetConfigData(int timeout)
		{
			var startTime = DateTime.Now.Ticks;
			var traceText =
				$"GetConfigData({BaseUrl}) => JsonRestRequest(/agent/configuration/download, GET, {timeout / 1000} sec)";

			var request = new JsonRestRequest("/agent/configuration/download", Method.Get);
			request.AddHeader("Accept-Language", Language);
			request.AddHeader("Accept", "application/octet-stream");
			request.Timeout = TimeSpan.FromMilliseconds(timeout); //retrieving configuration could last a long time

			// Same stream handling as GetLogData: a null stream returns an empty array, and sizes
			// are traced in whole kilobytes.
			var responseStream = RestClient.DownloadStream(request);
			var data = Array.Empty<byte>();

			if (responseStream != null)
			{
				using (var memoryStream = new MemoryStream())
				{
					responseStream.CopyTo(memoryStream);
					data = memoryStream.ToArray();

					Trace(startTime, $"{traceText} -> {data.Length / 1024} KBytes");
				}
			}
			else
			{
				Trace(startTime, $"{traceText} -> 0 KBytes");
			}

			return data;
		}

		/// <summary>
		/// Like GetLogFile but for one repository; the id fills the {id} segment and the caller's
		/// timeout overrides the registry default.
		/// </summary>
		public string GetRepositoryLogFile(string repId, int timeout)
		{
			var startTime = DateTime.Now.Ticks;
			var traceText =
				$"GetRepositoryLogFile({BaseUrl}) => JsonRestRequest(/repositories/{repId}/logfile, GET, {timeout / 1000} sec))";

			var request = new JsonRestRequest("/repositories/{id}/logfile", Method.Get);
			request.AddHeader("Accept-Language", Language);
			request.AddUrlSegment("id", repId);
			request.Timeout = TimeSpan.FromMilliseconds(timeout); //retrieving log file could last a long time
			var response = ExecuteWithErrorHandling<RetString>(request, startTime, traceText);
			var result = response.Data?.value;

			Trace(startTime, $"{traceText} -> {result?.Length ?? 0}");

			return result;
		}
		#region helper

		/// <summary>
		/// Status-list overload: the predicate flags an error whenever the status code is not in
		/// successCodes, and unlike the default check it does not look at ErrorException. Calls
		/// that pass no codes bind to the other overload, since C# prefers a method applicable in
		/// normal form over a params expansion.
		/// </summary>
		private RestResponse<T> ExecuteWithErrorHandling<T>(RestRequest request, long startTime, string traceText,
			params HttpStatusCode[] successCodes) where T : new()
		{
			return ExecuteWithErrorHandling<T>(request, startTime, traceText,
				response => !successCodes.Contains(response.StatusCode));
		}

		private RestResponse<T> ExecuteWithErrorHandling<T>(RestRequest request, long startTime, string traceText,
			Func<RestResponse<T>, bool> isErrorFunc = null) where T : new()
		{
			// Fills in a timeout only when the request has none and the registry value is
			// positive; ReplaceRepository keeps its own timeout, while RenameModel gets the
			// registry value.
			if (request.Timeout == null && _requestTimeout > 0)
			{
                request.Timeout = TimeSpan.FromMilliseconds(_requestTimeout);
			}

			var response = RestClient.Execute<T>(request);
			var extraInfo = new StringBuilder();

			// Builds context for fault messages: the resource template, then each non-null
			// parameter whose name appears as a {name} placeholder after the first character. For
			// "/repositories/{id}/start" with id "r1" this yields the template line and "id: r1";
			// query parameters such as "name" never match.
			if (!string.IsNullOrEmpty(request.Resource))
			{
				extraInfo.AppendLine(request.Resource);
				foreach (var param in request.Parameters)
				{
					if (param.Value != null && request.Resource.IndexOf("{" + param.Name + "}", StringComparison.Ordinal) > 0)
					{
						extraInfo.Append(param.Name);
						extraInfo.Append(": ");
						extraInfo.AppendLine(param.Value.ToString());
					}
				}
			}

			// The body is checked for an agent fault before the status code, so a fault body
			// raises AgentException with its parsed type and message text even when the status is
			// 200.
			var message = DeserializeError(response.Content, extraInfo.ToString(), out var excType, out var messageText);
			if (!string.IsNullOrEmpty(message))
			{
				throw new AgentException(response.StatusCode, message, excType, messageText);
			}

			// With a predicate, only the predicate decides. Without one, a transport error or any
			// status other than 200 counts as failure, so endpoints answering 201 need the
			// predicate form.
			if (isErrorFunc != null)
			{
				if (isErrorFunc(response))
				{
					throw HandleErrorResponse(response, startTime, traceText);
				}
			}
			else if (response.ErrorException != null || response.StatusCode != HttpStatusCode.OK)
			{
				throw HandleErrorResponse(response, startTime, traceText);
			}

			return response;
		}

		/// <summary>
		/// Builds, but does not throw, the exception for a failed response; callers throw what it
		/// returns.
		/// </summary>
		private Exception HandleErrorResponse(RestResponse response, long startTime, string traceText)
		{
			string message;

			// A non-blank ErrorMessage takes precedence over the body and becomes a plain
			// Exception rather than AgentException; only this branch traces the elapsed time.
			if (!string.IsNullOrWhiteSpace(response.ErrorMessage))
			{
				message = response.ErrorMessage;
				Trace(startTime, $"HandleErrorResponse({traceText}) -> {response.StatusCode} :: {message}", true);

				return new Exception(message);
			}

			message = $"invalid http status code: {response.StatusCode}";

			// The raw body is appended to the message. Only 500 responses get further parsing; 400
			// and other codes keep the status-and-content text.
			if (!string.IsNullOrWhiteSpace(response.Content))
			{
				message += "\ncontent: " + response.Content;
				var code = response.StatusCode;
				switch (code)
				{
					case HttpStatusCode.BadRequest:
						break;
					case HttpStatusCode.InternalServerError:
						try
						{
							var jsonErrorResponse =
								JsonSerializer.Deserialize<RestApiError>(response.Content);
							if (jsonErrorResponse != null)
							{
								// The fault is cut after its first colon, skipping the colon and
								// one more character: in "Error: disk full" the colon sits at 5,
								// so the message becomes "disk full". No colon, or a colon at
								// position 0, keeps the earlier text, and any exception here, such
								// as a null fault, is swallowed with the same effect.
								var start = jsonErrorResponse.fault.IndexOf(':');
								if (start > 0)
								{
									message = jsonErrorResponse.fault.Substring(start + 2);
								}
							}
						}
						catch
						{
							// ignored
						}

						break;
				}
			}

			Trace($"HandleErrorResponse({traceText}) -> {response.StatusCode} :: {message}", true);

			return new AgentException(response.StatusCode, message);
		}

		/// <summary>
		/// Returns a multi-line description when the body is a JSON object with a non-empty
		/// "fault", otherwise null; any parse error also yields null. The fault value is itself
		/// parsed as JSON. When its "type" maps to an AgentExceptionType, excType and messageText
		/// are filled and the type, class, message and cause chain are reported; otherwise the
		/// root's raw fault, exceptionClass, status and stackTrace are. The text starts with
		/// "InoAgent", then the request context, then these details.
		/// </summary>
		private static string DeserializeError(string content, string extraInfo, out AgentExceptionType? excType,
			out string messageText)
		{
			// Lambdas cannot assign out parameters, so results are gathered in these locals and
			// copied to excType and messageText after the fault callback has run.
			AgentExceptionType? tempExcType = null;
			excType = null;
			string tempMessageText = null;
			messageText = string.Empty;

			try
			{
				// Only bodies whose first character is '{' are examined; arrays, plain text and
				// bodies with leading whitespace count as no fault.
				if (string.IsNullOrEmpty(content) || content[0] != '{')
				{
					return null;
				}

				var root = (JsonObject) SimpleJson.DeserializeObject(content);

				var result = new StringBuilder();
				var isHandled = false;

				var hasFault = Helper(root, "fault", message =>
				{
					try
					{
						var json = (JsonObject) SimpleJson.DeserializeObject(message);
						Helper(json, "type", typeValue =>
						{
							var t = AgentExceptionTypeHelper.FromName(typeValue);
							if (t != null)
							{
								tempExcType = t;
								isHandled = true;
							}
						});

						// A missing or unknown "type" leaves isHandled false, so only the raw root
						// fields are reported below.
						if (isHandled)
						{
							ExtractMessageInfo(json);
						}
					}
					catch
					{
						// A fault string that is not a JSON object fails in the parse or the cast;
						// catching it here falls back to reporting the raw root fields.
						isHandled = false;
					}
				});
				excType = tempExcType;

				if (tempMessageText != null)
				{
					messageText = tempMessageText;
				}

				// Helper runs its callback only for a non-empty fault, so here no fault was found
				// and the caller goes on to the status checks.
				if (!hasFault)
				{
					return null;
				}

				if (!string.IsNullOrEmpty(extraInfo))
				{
					result.Insert(0, extraInfo + "\n");
				}

				// Inserting at index 0 after the context puts "InoAgent" first and the context
				// second, ahead of the details gathered during the callback.
				result.Insert(0, "InoAgent\n");

				if (!isHandled)
				{
					ExtractRawInfo(root, "fault");
					ExtractRawInfo(root, "exceptionClass");
					ExtractRawInfo(root, "status");
					ExtractRawInfo(root, "stackTrace");
				}

				return result.ToString();

				// Reports the type, class and message of one fault level and recurses into a
				// nested "cause" object under a "cause:" line; messageText ends up as the string
				// message of the deepest level that has one, since each level overwrites it.
				void ExtractMessageInfo(JsonObject json)
				{
					ExtractRawInfo(json, "type");
					ExtractRawInfo(json, "class");
					ExtractRawInfo(json, "message");

					json.TryGetValue("message", out var messageObject);
					if (messageObject is string messageString)
					{
						tempMessageText = messageString;
					}

					json.TryGetValue("cause", out var causeObject);
					if (causeObject is JsonObject cause)
					{
						result.AppendLine("cause:");
						ExtractMessageInfo(cause);
					}
				}

				// Adds a "key: value" line only when Helper finds a non-empty value; absent keys
				// add nothing.
				void ExtractRawInfo(JsonObject source, string key)
				{
					Helper(source, key, value =>
					{
						result.Append(key);
						result.Append(": ");
						result.AppendLine(value);
					});
				}
			}
			catch
			{
				return null;
			}
		}

		// ReSharper disable once InconsistentNaming
		public class JsonSimpleHelper
		{
			private const string INDENT_STRING = "    ";

			/// <summary>
			/// Outside strings, an opening bracket starts a new line one level deeper, a closing
			/// bracket returns one level, a comma breaks the line at the current level and a colon
			/// gains a space; {"a":1} becomes "{", then "    \"a\": 1", then "}". Existing
			/// whitespace is copied unchanged, and a surplus closing bracket drives indent below
			/// zero, where Enumerable.Range throws ArgumentOutOfRangeException.
			/// </summary>
			public static string FormatJson(string str)
			{
				var indent = 0;
				var quoted = false;
				var sb = new StringBuilder();
				for (var i = 0; i < str.Length; i++)
				{
					var ch = str[i];
					switch (ch)
					{
						case '{':
						case '[':
							sb.Append(ch);
							if (!quoted)
							{
								sb.AppendLine();
								foreach (var unused in Enumerable.Range(0, ++indent))
								{
									sb.Append(INDENT_STRING);
								}
							}

							break;
						case '}':
						case ']':
							if (!quoted)
							{
								sb.AppendLine();
								foreach (var unused in Enumerable.Range(0, --indent))
								{
									sb.Append(INDENT_STRING);
								}
							}

							sb.Append(ch);
							break;
						case '"':
							sb.Append(ch);
							bool escaped = false;
							// Counts the backslashes directly before the quote: an odd run means
							// the quote is escaped and does not toggle string state, so \" stays
							// inside a string while \\" ends it.
							var index = i;
							while (index > 0 && str[--index] == '\\')
								escaped = !escaped;
							if (!escaped)
								quoted = !quoted;
							break;
						case ',':
							sb.Append(ch);
							if (!quoted)
							{
								sb.AppendLine();
								foreach (var unused in Enumerable.Range(0, indent))
								{
									sb.Append(INDENT_STRING);
								}
							}

							break;
						case ':':
							sb.Append(ch);
							if (!quoted)
								sb.Append(" ");
							break;
						default:
							sb.Append(ch);
							break;
					}
				}

				return sb.ToString();
			}
		}
		#endregion

		#region private
		/// <summary>
		/// Created on first use and cached in the static field; a debug level of 99 switches the
		/// tracer name to "Agent".
		/// </summary>
		private static Tracer Tracer => _tracer ?? (_tracer =
			Tracer.Get(RegMan.DebugLevel == 99 ? "Agent" : "AgentClientService"));
		private static void Trace(string msg, bool withStack = false)
		{
			Tracer.Print(msg, withStack);
		}
		/// <summary>
		/// Called after each request with the ticks taken at its start, passing them to PrintTime
		/// along with the message.
		/// </summary>
		private static void Trace(long startTime, string msg, bool withStack = false)
		{
			Tracer.PrintTime(startTime, msg, withStack);
		}
		/// <summary>
		/// Calls func with the value's string form only when the key exists and its value is
		/// non-null with non-empty text. The return value tells whether func ran, which
		/// DeserializeError uses to decide that a fault exists.
		/// </summary>
		internal static bool Helper(JsonObject root, string key, Action<string> func)
		{
			root.TryGetValue(key, out var value);
			if (value == null)
				return false;

			var text = value.ToString();
			if (!string.IsNullOrEmpty(text))
			{
				func(text);
				return true;
			}

			return false;
		}
		#endregion
	}
}
