/*
 * An exception carrying an HTTP status code, an optional AgentExceptionType and optional extra
 * message text. RemoteClassName pulls a "class: " line out of the message, and IsRemoteClassName
 * compares a name against it. AgentExceptionTypeHelper maps enum names back to values.
 */
using System;
using System.Net;

namespace RenmeNia.RestServices.Exceptions.Agent
{
    [Serializable]
    public class AgentException : Exception
    {
        public HttpStatusCode Code { get; private set; }
        public AgentExceptionType? Type { get; set; }
        public string MessageText { get; private set; }

        /// <summary>
        /// Type and MessageText stay null with this constructor and the inner-exception one. Only
        /// the message constructor sets them.
        /// </summary>
        public AgentException(HttpStatusCode code) : base()
        {
            Code = code;
        }

        public AgentException(HttpStatusCode code, string message, AgentExceptionType? type = null, string messageText = null) : base(message)
        {
            Code = code;
            Type = type;
            MessageText = messageText;
        }

        public AgentException(HttpStatusCode code, string msg, Exception e) : base(msg, e)
        {
            Code = code;
        }

        public string RemoteClassName
        {
            get
            {
                if (this.Message != null)
                {
                    // Only the first line starting with "class: " counts, and it must split on
                    // spaces into exactly two parts, or the result is null. "x\nclass: a.b.C\r\n"
                    // yields "a.b.C"; TrimEnd removes the \r left over from splitting CRLF text on
                    // \n.
                    foreach (var line in this.Message.Split('\n'))
                    {
                        if (line.StartsWith("class: "))
                        {
                            var split = line.Split(' ');
                            if (split.Length != 2)
                                return null;
                            return split[1].TrimEnd('\r');
                        }
                    }
                }
                return null;
            }

        }

        public bool IsRemoteClassName(string className)
        {
            // The message is parsed again on each read. With no class line, only a null argument
            // matches; otherwise the comparison is ordinal and case-sensitive.
            if (RemoteClassName == null)
                return className == null;
            return Object.Equals(RemoteClassName, className);
        }
    }

    public static class AgentExceptionTypeHelper
    {
        private static readonly System.Collections.Generic.Dictionary<string, AgentExceptionType>
            _NameToValue = new System.Collections.Generic.Dictionary<string, AgentExceptionType>();
        static AgentExceptionTypeHelper()
        {
            foreach (AgentExceptionType value in System.Enum.GetValues(typeof(AgentExceptionType)))
            {
                _NameToValue[value.ToString()] = value;
            }
        }

        public static AgentExceptionType? FromName(string name)
        {
            AgentExceptionType value;
            // Lookup is exact and case-sensitive. An unknown name gives null, and a null name
            // makes TryGetValue throw ArgumentNullException.
            if (!_NameToValue.TryGetValue(name, out value))
            {
                return null;
            }
            return value;
        }
    }

}
