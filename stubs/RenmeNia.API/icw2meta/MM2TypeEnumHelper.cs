// Stand-in for the repository server's client API (RenmeNia.API), written from its callers.
using System;
using System.Collections.Generic;
using System.Linq;
using RenmeNia.API.icw2elem;
using RenmeNia.API.srv;

namespace RenmeNia.API.icw2meta
{
	/// <summary>The member names of the model's enumerations.</summary>
	public static class MM2TypeEnumHelper
	{
		/// <summary>For each enumeration its members (all of them, or those with the given numbers; -1 stands for all).</summary>
		public static List<ARG_EnumMembers> GetEnumMemberNames(SrvContext context, List<K_ENUM> enums, List<int> members) =>
			enums.Select(e => new ARG_EnumMembers
			{
				KEnum = e,
				SeqMember = Members(e).Where(m => members == null || members.Contains(-1) || members.Contains(m.IMember)).ToList(),
			}).ToList();

		private static IEnumerable<ARG_EnumMember> Members(K_ENUM e)
		{
			switch (e)
			{
				case K_ENUM.ENUM_YES_NO:
					return new[] { new ARG_EnumMember(0, "No"), new ARG_EnumMember(1, "Yes") };
				case K_ENUM.K_VATTR:
					return Of(typeof(K_VATTR));
				case K_ENUM.K_VOCL:
				case K_ENUM.ENUM_VOCL:
					return Of(typeof(K_VOCL));
				default:
					return new ARG_EnumMember[0];
			}
		}

		private static IEnumerable<ARG_EnumMember> Of(Type enumType) =>
			Enum.GetValues(enumType).Cast<object>().Select(v => new ARG_EnumMember(Convert.ToInt32(v), Enum.GetName(enumType, v)));
	}

	public class ARG_EnumMembers
	{
		public K_ENUM KEnum { get; set; }
		public List<ARG_EnumMember> SeqMember { get; set; } = new List<ARG_EnumMember>();
	}

	public class ARG_EnumMember
	{
		public ARG_EnumMember(int member, string name) { IMember = member; StrMember = name; }

		public int IMember { get; }
		public string StrMember { get; }
	}
}
