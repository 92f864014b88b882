/*
 * Message of type CSCommand that carries a list of change sets together with the command to apply
 * to them.
 */
using System.Collections.Generic;
using RenmeNia.API.icw2meta;
using RenmeNia.ApplicationFramework.Public;

namespace RenmeNia.ApplicationFramework.ContentManager.Messages
{
	public class CSCommandWindowMessage : WindowMessage
	{
		protected CSCommandWindowMessage(RenmeNia.ApplicationFramework.Public.WindowMessageType type, List<RenmeNia.API.icw2meta.ADChangeSet> cs, CSCommand cmds) : base(type, false)
		{
			ChangeSets = cs;
			Command = cmds;
		}

		public List<RenmeNia.API.icw2meta.ADChangeSet> ChangeSets { get; private set; }

		public CSCommand Command  { get; private set; }

		public static CSCommandWindowMessage CreateCSCommandMessage(List<RenmeNia.API.icw2meta.ADChangeSet> cs, CSCommand cmd)
		{
			// The public factory delegates to the private creator, which fixes the message type;
			// the protected constructor lets derived types pass another type.
			return sCreateCSCommandMessage(cs, cmd);
		}

		private static CSCommandWindowMessage sCreateCSCommandMessage(List<RenmeNia.API.icw2meta.ADChangeSet> changeSet, CSCommand cmd)
		{
			return new CSCommandWindowMessage(RenmeNia.ApplicationFramework.Public.WindowMessageType.CSCommand, changeSet, cmd);
		}
	}
}
