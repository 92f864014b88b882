/*
 * Carries an error reply's fault text, exception class name, stack trace and numeric status.
 */
using System.Runtime.Serialization;

namespace RenmeNia.RestServices.Classes.Common
{
    [DataContract]
    public class RestApiError
    {
        public string fault { get; set; }
        public string exceptionClass { get; set; }
        public string stackTrace { get; set; }
        public int status { get; set; }
    }
}
