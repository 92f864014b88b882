using System;

namespace RenmeNia.ApplicationFramework.Public
{
	using RenmeNia.API.client;
    using RenmeNia.API.icw2elem;
    using RenmeNia.API.icw2meta;
    using RenmeNia.API.util;
	using RenmeNia.Core.Services;
	using RenmeNia.Nls;
    using RenmeNia.Util.Public;

	/// <summary>
	/// Repräsentiert einen Request, um den Inhalt eine Eigenschaft eines Elementes abzufragen.
	/// </summary>
	public class ChangePropertyRequest : ElementRequest
	{
		#region Member
		private MM2Attribute _Property;
		private K_VATTR _VAttr;
		#endregion
		#region Constructor
		protected ChangePropertyRequest(RequestType type, ElementSet elSet, MM2Attribute property, K_VATTR vattr): base(type, elSet) 
		{
			this.Property = property;
			this.VAttr = vattr;
		}
		#endregion

		#region code generation
		private static ChangePropertyRequest sCreateChangePropertyRequest(
            ElementSet elements,
            MM2Attribute property,
            K_VATTR vattr
		)
		{
            return new ChangePropertyRequest(
                RequestType.ChangeProperty,
                  elements, 
                  property, 
                  vattr
            );
		}

		[System.CodeDom.Compiler.GeneratedCode("Innovator", "10.1")]
		[System.Diagnostics.DebuggerNonUserCode]
		public static ChangePropertyRequest CreateChangePropertyRequest(
            ElementSet elements,
            MM2Attribute property,
            K_VATTR vattr
		)
		{
            return sCreateChangePropertyRequest(elements, property, vattr);
		}

        public static bool Send(
            ADClientAble el,
            MM2Attribute property,
            K_VATTR vattr
        ) {
            if (el == null)
                return false;

            var site = (RenmeNia.ApplicationFramework.ContentManager.Intern.InternalModelDockSite)Ino.Site;

            var request = CreateChangePropertyRequest(new ElementSet(el), property, vattr);

            foreach (var current in site.Components)
            {
                if (!RenmeNia.Util.FrameworkWrapper.FrameworkAccess.IsBuiltinComponent(current))
                {
                  site.SendRequest(current, request);
                  if (request.IsHandled)
                  {
                    Logger.Warning(string.Format(NlsErr.LogAssemblyWarningSuppressedRequest, request.Type, el.GetType(), FrameworkManager.GetIdentifier(current)), true);
                    return true;
                  }
                }
            }
            return false;
        }
		#endregion
		#region Properties
		public virtual MM2Attribute Property
		{
			get { return _Property; }
			set { _Property = value;}
		}

        public virtual K_VATTR VAttr
		{
            get { return _VAttr; }
            set { _VAttr = value; }
		}
		#endregion
	}
}
