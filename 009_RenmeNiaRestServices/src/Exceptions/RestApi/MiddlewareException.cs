/*
 * An immutable error record that is not an Exception subclass. Messages, source, exception text,
 * error id, support message and status code are all fixed by the constructor, because the
 * properties have only getters.
 */
namespace RenmeNia.RestServices.Exceptions.RestApi
{
    public class MiddlewareException
    {
        public MiddlewareException(
            string[] messages,
            string source,
            string exception,
            string errorId,
            string supportMessage,
            int statusCode)
        {
            this.Messages = messages;
            this.Source = source;
            this.Exception = exception;
            this.ErrorId = errorId;
            this.SupportMessage = supportMessage;
            this.StatusCode = statusCode;
        }

        public string[] Messages { get; }
        public string Source { get; }
        public string Exception { get; }
        public string ErrorId { get; }
        public string SupportMessage { get; }
        public int StatusCode { get; }
    }
}
