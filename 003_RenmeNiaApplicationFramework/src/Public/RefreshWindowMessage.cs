using System;
using System.CodeDom.Compiler;
using System.Diagnostics;

using RenmeNia.Util.Public;
using RenmeNia.Util;
using RenmeNia.API.icw2meta;

namespace RenmeNia.ApplicationFramework.Public {

	public class RefreshWindowMessage : ElementWindowMessage {
		private RefreshMode _Mode;
		private Object _Data;
		private IMessageHandable _Sender;

		public virtual RefreshMode Mode {
			get { return _Mode;}
			set { _Mode = value;}
		}

		public virtual object Data {
			get { return _Data;}
			set { _Data = value;}
		}

		public virtual IMessageHandable Sender {
			get { return _Sender;}
			set { _Sender = value;}
		}

		protected RefreshWindowMessage( WindowMessageType type, RefreshMode mode, object data, ElementSet elSet, IMessageHandable sender ) : base( type, elSet ) {
			Sender = sender;
			Mode = mode;
			Data = data;
		}

		private static RefreshWindowMessage sCreateRefreshMessage(RefreshMode mode, object data, ElementSet elSet, IMessageHandable sender) {
			return new RefreshWindowMessage( WindowMessageType.Refresh, mode, data, elSet, sender);
		}

		[GeneratedCode("Innovator", "10.1")]
		[DebuggerNonUserCode]
		public static RefreshWindowMessage CreateRefreshMessage(RefreshMode mode, object data, ElementSet elSet, IMessageHandable sender) {
			return sCreateRefreshMessage(mode, data, elSet, sender);
		}
	}
}
