using System;
using System.Collections.Generic;
using System.Windows;
using RenmeNia;
using RenmeNia.Windows;
using RenmeNia.Util;
using RenmeNia.ApplicationFramework;
using RenmeNia.ApplicationFramework.Public;

namespace RenmeNia.ApplicationFramework.Component.Requests
{
	public class HandleArgumentsRequest : Request
	{
		bool				_Handled;
		List<String>		_Args = new List<String>();

		public
		HandleArgumentsRequest(List<String> args) : base(RequestType.HandleArguments)
		{
			if (args != null)
			{
				Args					= args;
			}
		}

		private static
		HandleArgumentsRequest sCreateHandleArgumentsRequest(List<String> args)
		{
			return new HandleArgumentsRequest(args);
		}

		public virtual
		bool Handled
		{
			get
			{
				
				return _Handled;
			}
			set
			{
				
				_Handled = value;
			}
		}

		public virtual
		List<String> Args
		{
			get
			{
				
				return _Args;
			}
			set
			{
				
				_Args = value;
			}
		}
		#region "InnovatorCSharp"
		[System.CodeDom.Compiler.GeneratedCodeAttribute("Innovator", "10.1")]
		[System.Diagnostics.DebuggerNonUserCodeAttribute()]
		public static HandleArgumentsRequest CreateHandleArgumentsRequest(List<String> args)
		{
			return sCreateHandleArgumentsRequest(args);
		}
		#endregion
	}
}
