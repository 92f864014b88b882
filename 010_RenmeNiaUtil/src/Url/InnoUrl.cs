using System;
using System.Collections.Generic;
using System.Linq;
using RenmeNia.API.icw2elem;

namespace RenmeNia.Util.Url
{
    /// <summary>
    /// Link to a model or to one of its elements: "inno:&lt;repository&gt;/&lt;model&gt;?uuid=&lt;element&gt;&amp;...".
    /// The parameter "mtype" names the model type (<see cref="K_ADMODEL"/>); without it the model is an Excellence model.
    /// </summary>
    public partial class InnoUrl
    {
        private const string PARAM_UUID = "uuid";
        private const string PARAM_MODEL_TYPE = "mtype";
        private const string MODEL_TYPE_115 = "115";

        private readonly List<KeyValuePair<string, string>> _parameters = new List<KeyValuePair<string, string>>();

        public InnoUrl(string uriString)
            : this(new ExtUri(uriString), false)
        {
        }

        public InnoUrl(Uri uri)
            : this(uri, false)
        {
        }

        /// <summary> with throwOnInvalid, a link that is no inno link throws a UriFormatException </summary>
        public InnoUrl(Uri uri, bool throwOnInvalid)
        {
            var segments = ExtUri.GetPathSegments(uri);
            if (segments.Length == 2)
            {
                Rep = segments[0];
                ModelName = segments[1];
                foreach (var pair in uri.Query.TrimStart('?').Split(new[] { '&' }, StringSplitOptions.RemoveEmptyEntries))
                {
                    var eq = pair.IndexOf('=');
                    var name = Uri.UnescapeDataString(eq < 0 ? pair : pair.Substring(0, eq));
                    var value = eq < 0 ? "" : Uri.UnescapeDataString(pair.Substring(eq + 1));
                    _parameters.Add(new KeyValuePair<string, string>(name, value));
                }
            }
            if (throwOnInvalid && !IsValidInnoUrl)
                throw new UriFormatException(uri?.OriginalString);
        }

        public InnoUrl(string rep, string modelName, K_ADMODEL modelType)
        {
            Rep = rep;
            ModelName = modelName;
            if (modelType != K_ADMODEL.Excellence)
                AddParameter(PARAM_MODEL_TYPE, modelType.ToString());
        }

        /// <summary> link to the element with the given UUID </summary>
        public InnoUrl(string rep, string modelName, string uuid)
        {
            Rep = rep;
            ModelName = modelName;
            if (!string.IsNullOrEmpty(uuid))
                AddParameter(PARAM_UUID, uuid);
        }

        public string Rep { get; private set; }

        public string ModelName { get; private set; }

        /// <summary> UUID of the linked element, null for a link to the model </summary>
        public string Uuid => GetParameter(PARAM_UUID);

        public bool IsValidInnoUrl => !string.IsNullOrEmpty(Rep) && !string.IsNullOrEmpty(ModelName);

        public bool IsModelX => IsValidInnoUrl && (GetParameter(PARAM_MODEL_TYPE) ?? K_ADMODEL.Excellence.ToString()) == K_ADMODEL.Excellence.ToString();

        public bool IsModel115 => IsValidInnoUrl && GetParameter(PARAM_MODEL_TYPE) == MODEL_TYPE_115;

        /// <summary> the value of the first parameter with this name, or null </summary>
        public string GetParameter(string name)
        {
            return _parameters.Where(p => p.Key == name).Select(p => p.Value).FirstOrDefault();
        }

        /// <summary> sets the parameter (replacing an existing one of this name) </summary>
        public void AddParameter(string name, string value)
        {
            _parameters.RemoveAll(p => p.Key == name);
            _parameters.Add(new KeyValuePair<string, string>(name, value));
        }

        public Uri GetUri()
        {
            return new ExtUri(ToString());
        }

        public override string ToString()
        {
            var query = string.Join("&", _parameters.Select(p => Uri.EscapeDataString(p.Key) + "=" + Uri.EscapeDataString(p.Value ?? "")));
            return ExtUri.MakeUrlString(Rep ?? "", ModelName ?? "", query);
        }

        /// <summary> the link, or null when the text is no valid inno link </summary>
        public static InnoUrl Parse(string uriString)
        {
            if (!ExtUri.IsValidLink(uriString))
                return null;
            var url = new InnoUrl(uriString.Trim());
            return url.IsValidInnoUrl ? url : null;
        }

        public static bool CheckValid(string uriString)
        {
            return Parse(uriString) != null;
        }
    }
}
