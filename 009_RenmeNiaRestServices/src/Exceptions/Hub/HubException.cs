/*
 * An exception carrying an HTTP status code and an optional HubExceptionType.
 * HubExceptionTypeHelper turns an enum name back into its HubExceptionType value, or null.
 */
namespace RenmeNia.RestServices.Exceptions.Hub
{
    using System;
    using System.Net;

    [Serializable]
    public class HubException : Exception
    {
        public HttpStatusCode Code { get; private set; }
        public HubExceptionType? Type { get; set; }

        public HubException(HttpStatusCode code) : base()
        {
            this.Code = code;
        }

        /// <summary>
        /// Type stays null unless this constructor is given one; the other two never set it.
        /// </summary>
        public HubException(HttpStatusCode code, string message, HubExceptionType? type = null) : base(message)
        {
            this.Code = code;
            this.Type = type;
        }

        public HubException(HttpStatusCode code, string msg, Exception e) : base(msg, e)
        {
            this.Code = code;
        }
    }

    public static class HubExceptionTypeHelper
    {
        private static readonly System.Collections.Generic.Dictionary<string, HubExceptionType>
            _NameToValue = new System.Collections.Generic.Dictionary<string, HubExceptionType>();
        static HubExceptionTypeHelper()
        {
            foreach (HubExceptionType value in System.Enum.GetValues(typeof(HubExceptionType)))
            {
                _NameToValue[value.ToString()] = value;
            }
        }

        /// <summary>
        /// Exact, case-sensitive lookup in the table that the static constructor fills once from
        /// each value's ToString name. Unknown names yield null, and a null name throws
        /// ArgumentNullException.
        /// </summary>
        public static HubExceptionType? FromName(string name)
        {
            HubExceptionType value;
            if (!_NameToValue.TryGetValue(name, out value))
            {
                return null;
            }
            return value;
        }
    }
}
