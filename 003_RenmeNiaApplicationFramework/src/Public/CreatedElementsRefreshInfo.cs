using System.Collections.Generic;

using RenmeNia.API.icw2elem;
using RenmeNia.API.icw2meta;
using RenmeNia.Util.Public;
using RenmeNia.Util.Extensions;

namespace RenmeNia.ApplicationFramework.Public
{
	/// <summary>
	/// A simple structure to describe newly created elements grouped by their owners
	/// this class is used for windows that represent logical elements and can be refreshed
	/// </summary>
	public class CreatedElementsRefreshInfo : CreatedElementsInfo
	{
		private readonly GraphToLogicDictionary GraphToLogicDict = new GraphToLogicDictionary();
		private bool _logicalOwnersCompleted = false;

		/// <summary>
		/// Rebuilds the grouping on logical objects: graphic owners are treated as ownerless, and
		/// each new element is mapped to its logical counterparts.
		/// </summary>
		internal CreatedElementsRefreshInfo(CreatedElementsInfo crtInfo) : base()
		{
			// Fill Dict to get logObjects
			GraphToLogicDict.Complete(crtInfo.NewElements());

			// Add all logical object(if there are some) or the graphic object to the class
			foreach (ADClientAble owner in crtInfo.Owners)
				Add(GraphToLogicDict.IsGraphic(owner) ? null : owner, GraphToLogicDict.GetLogics(crtInfo.NewElements(owner)));

			// Add all logical objects to OwnerLess
			base.Add(null, GraphToLogicDict.GetLogics(crtInfo.NewElements(null)));
		}

		public ElementSet NewLogicalElements()
		{
			return NewElements();
		}

		public ElementSet NewLogicalElements(ADClientAble owner)
		{
			return NewElements(owner);
		}

		/// <summary>
		/// Reading the owners first moves container assignments to their allocation owners, so the
		/// result can hold more owners than were stored at construction.
		/// </summary>
		public override ElementSet Owners
		{
			get
			{
				CompleteLogicalOwners();
				return base.Owners;
			}
		}

		/// <summary>
		/// Looks up the allocation of each ownerless container assignment and regroups the
		/// assignment under it. Assignments with no allocation stay ownerless.
		/// </summary>
		public void CompleteLogicalOwners()
		{
			// The completed flag is checked here but never set, so the server lookup runs again on
			// each call while assignments remain ownerless.
			if (_logicalOwnersCompleted)
				return;

			if (OwnerlessElements.Count == 0)
				return;

			List<ELElement> ContAsgns = new List<ELElement>();
			
			foreach (ADClientAble el in OwnerlessElements)
			{
				if(el is ELContAsgnAble)
					ContAsgns.Add((ELElement)el);
			}

			if (ContAsgns.Count == 0)
				return;

			Dictionary<ELElement, ElementInfoResult> result = ServerUtilities.GetElementViews(Ino.Site.Model, ContAsgns, new K_VW2[] { K_VW2.K_ALLOCATION });

			foreach (var asgnEl in ContAsgns)
			{
				ADClientAble allocEl = result[asgnEl][(long)K_VW2.K_ALLOCATION] as ADClientAble;
				ADClientAble asgnElAsADClient = asgnEl as ADClientAble;
				if (allocEl != null && asgnElAsADClient != null)
				{
					OwnerlessElements.Remove(asgnElAsADClient);
					Add(allocEl, asgnElAsADClient);
				}
			}
		}
	}
}
