// Stand-in for the repository server's client API (RenmeNia.API), written from its callers.
using System;
using RenmeNia.API.icw2elem;

namespace RenmeNia.API.icw2meta
{
	/// <summary>
	/// The element was changed (or created) by the user within the time span; with checkInterval
	/// false the span is not looked at.
	/// </summary>
	public class ARG_XFindHistoryTerm : ARG_XFindTerm
	{
		public ARG_XFindHistoryTerm(bool checkInterval, DateTime from, DateTime to, bool useCreation, string user) : base(false)
		{
			CheckInterval = checkInterval; From = from; To = to; UseCreation = useCreation; User = user;
		}

		public bool CheckInterval { get; set; }
		public DateTime From { get; set; }
		public DateTime To { get; set; }
		public bool UseCreation { get; set; }
		public string User { get; set; }

		protected override bool Test(ELElement element)
		{
			var time = UseCreation ? element.Created : element.Modified;
			var by = UseCreation ? element.CreatedBy : element.ModifiedBy;
			bool inSpan = !CheckInterval && From == default(DateTime) && To == default(DateTime) || time >= From && (To == default(DateTime) || time <= To);
			return inSpan && (string.IsNullOrEmpty(User) || Wildcard.IsMatch(by, User));
		}
	}
}
