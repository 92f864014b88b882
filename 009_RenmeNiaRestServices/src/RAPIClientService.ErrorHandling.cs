using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;
using RenmeNia.RestServices.Exceptions.RestApi;
using RestSharp;

namespace RenmeNia.RestServices
{
    public sealed partial class RapiClientService
    {
        /// <summary>
        /// Runs the request and throws for a transport failure or an unsuccessful status. The
        /// message comes from the middleware's or the server's error body where there is one.
        /// A boolean body read as object is handed back as bool, so callers can test "Data is true".
        /// </summary>
        private RestResponse<T> ExecuteWithErrorHandling<T>(RestRequest request, long startTime, string traceText)
        {
            var response = RestClient.Execute<T>(request);
            if (!response.IsSuccessful)
            {
                throw HandleErrorResponse(response, startTime, traceText);
            }

            if (response.Data is JsonElement element && (element.ValueKind == JsonValueKind.True || element.ValueKind == JsonValueKind.False))
            {
                response.Data = (T)(object)element.GetBoolean();
            }
            return response;
        }

        private Exception HandleErrorResponse(RestResponse response, long startTime, string traceText)
        {
            string message;
            if (response.StatusCode == 0)
            {
                // No answer at all: timeout, refused connection, unknown host.
                message = response.ErrorMessage ?? response.ErrorException?.Message;
            }
            else
            {
                message = $"invalid http status code: {response.StatusCode}";
                if (!string.IsNullOrWhiteSpace(response.Content))
                {
                    message += "\ncontent: " + response.Content;
                    try
                    {
                        var middleware = JsonSerializer.Deserialize<MiddlewareException>(response.Content, JsonSerializerOptions);
                        var server = JsonSerializer.Deserialize<ServerException>(response.Content, JsonSerializerOptions);
                        if (middleware?.Messages is { Length: > 0 })
                        {
                            message = string.Join("\n", middleware.Messages);
                        }
                        else if (!string.IsNullOrEmpty(server?.Title))
                        {
                            message = string.Join("\n", new[] { server.Title }.Concat((server.Errors ?? new Dictionary<string, List<string>>()).SelectMany(e => e.Value.Select(v => e.Key + ": " + v))));
                        }
                    }
                    catch
                    {
                        // not one of the known error bodies: the status and content stay
                    }
                }
            }

            Trace(startTime, $"HandleErrorResponse({traceText}) -> {response.StatusCode} :: {message}", true);
            return new Exception(message, response.ErrorException);
        }
    }
}
