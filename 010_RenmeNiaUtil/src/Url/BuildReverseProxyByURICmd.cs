using System;
using RenmeNia.API.srv;
using RenmeNia.Util.Url;

namespace RenmeNia.Util
{
    /// <summary>
    /// The command a jump link runs in the model after the jump: only an insert link (parameter "insert") asks for one.
    /// Building the entry for an insert link is not described anywhere in the program: Execute refuses it.
    /// </summary>
    public class BuildReverseProxyByURICmd
    {
        private const string PARAM_INSERT = "insert";
        private readonly InnoUrl _url;

        public BuildReverseProxyByURICmd(InnoUrl url)
        {
            _url = url;
        }

        /// <summary> true when the link asks to insert into the model rather than only to jump </summary>
        public bool IsInsertUrl()
        {
            return _url?.GetParameter(PARAM_INSERT) != null;
        }

        public void Execute(Model model)
        {
            throw new NotSupportedException("Insert links are not supported: " + _url);
        }
    }
}
