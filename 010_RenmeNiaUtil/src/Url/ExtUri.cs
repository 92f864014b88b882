using System;
using System.Linq;
using RenmeNia.Core.Logging;

namespace RenmeNia.Util
{
    /// <summary>
    /// A link as the application handles it: "inno:&lt;repository&gt;/&lt;model&gt;?&lt;parameters&gt;" for model
    /// elements (see <see cref="Url.InnoUrl"/>), or any other absolute URI (file, http, mailto ...).
    /// The model name in an inno link is the alias the hub resolves to the model's locations.
    /// </summary>
    public class ExtUri : Uri
    {
        public const string InnoScheme = "inno";

        public ExtUri(string uriString)
            : base(uriString, UriKind.RelativeOrAbsolute)
        {
        }

        /// <summary> the model name (alias) of an inno link, else null </summary>
        public static string GetAlias(ExtUri uri)
        {
            var segments = GetPathSegments(uri);
            return segments.Length == 2 ? segments[1] : null;
        }

        /// <summary> repository and model of an inno link (unescaped), else an empty array </summary>
        internal static string[] GetPathSegments(Uri uri)
        {
            if (uri == null || !uri.IsAbsoluteUri || uri.Scheme != InnoScheme)
                return new string[0];
            var segments = uri.AbsolutePath.Split('/');
            return segments.Length == 2 && segments.All(s => s.Length > 0) ? segments.Select(Uri.UnescapeDataString).ToArray() : new string[0];
        }

        public static string GetAlias(string uriString)
        {
            return GetAlias(new ExtUri(uriString));
        }

        /// <summary> builds the link of a model; query is appended as given (with or without its '?') </summary>
        public static string MakeUrlString(string repository, string modelName, string query)
        {
            var url = InnoScheme + ":" + Uri.EscapeDataString(repository) + "/" + Uri.EscapeDataString(modelName);
            if (!string.IsNullOrEmpty(query))
                url += query.StartsWith("?") ? query : "?" + query;
            return url;
        }

        /// <summary> true for well-formed absolute links </summary>
        public static bool IsValidLink(string uriString)
        {
            return !string.IsNullOrWhiteSpace(uriString) && IsWellFormedUriString(uriString.Trim(), UriKind.Absolute);
        }

        public static void TracerOut(string text)
        {
            Tracer.Get("ExtUri").Print(text);
        }
    }
}
