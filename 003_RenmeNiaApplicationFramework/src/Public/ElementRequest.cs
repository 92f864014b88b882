/*
 * Base request type that carries a set of elements: the constructor stores a copy of the given
 * set, or null, on top of the request type. CreateShowInfoRequest builds a ShowInfo request
 * through the private creator.
 */
using eLElement = RenmeNia.API.icw2elem.ELElement;

namespace RenmeNia.ApplicationFramework.Public
{
	public class ElementRequest : Request
    {
        protected ElementRequest(RequestType type, RenmeNia.Util.Public.ElementSet elSet)
            : base(type)
		{
            // Null input gives a null ElSet rather than an empty set.
            this.ElSet = (elSet != null ? elSet.Copy() : null);
        }

		private static ElementRequest sCreateShowInfoRequest(RenmeNia.Util.Public.ElementSet elSet)
		{
			return new ElementRequest(RequestType.ShowInfo, elSet);
		}
        public virtual RenmeNia.Util.Public.ElementSet ElSet { get; set; }

        [global::System.CodeDom.Compiler.GeneratedCode("Innovator", "10.1")]
        [global::System.Diagnostics.DebuggerNonUserCode()]
        public static ElementRequest CreateShowInfoRequest(RenmeNia.Util.Public.ElementSet elSet)
        {
            return sCreateShowInfoRequest(elSet);
        }
    }
}
