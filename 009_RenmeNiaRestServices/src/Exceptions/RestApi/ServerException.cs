/*
 * Holds an error reply's title, type, status, trace id and per-key error lists.
 */
namespace RenmeNia.RestServices.Exceptions.RestApi
{
    using System.Collections.Generic;

    public class ServerException
    {
        public string Title { get; set; }
        public string Type { get; set; }
        public int Status { get; set; }
        /// <summary>
        /// Starts as an empty dictionary, so it reads as empty rather than null while nothing
        /// assigns it.
        /// </summary>
        public Dictionary<string, List<string>> Errors { get; set; } = new Dictionary<string, List<string>>();
        public string TraceId { get; set; }
    }
}
