// Stand-in for the repository server's client API (RenmeNia.API), written from its callers.
using System;
using System.Collections.Generic;
using System.Linq;
using RenmeNia.API.icw2elem;
using RenmeNia.API.srv.excellence;

namespace RenmeNia.API.srv
{
	/// <summary>
	/// A session on a model: the elements it holds in memory, the log-in and the connection.
	/// </summary>
	public class SrvContext
	{
		internal readonly Dictionary<int, ELElement> Elements = new Dictionary<int, ELElement>();

		public SrvConnection Connection { get; internal set; }
		public SrvLogin Login { get; internal set; }
		public bool HasLogin => Login != null;

		public virtual ExcellenceModel AsExcellenceModel => this as ExcellenceModel;

		/// <summary>Takes an element into this session; the owner, where given, gets it as a child.</summary>
		public T Add<T>(T element, ELElement owner = null) where T : ELElement
		{
			if (element.Context == null)
				element.CreatedBy = Login?.LoginId?.DisplayName;
			element.Context = this;
			Elements[element.ClientId] = element;
			if (owner != null)
			{
				element.OwnerElement?.Owned.Remove(element);
				element.OwnerElement = owner;
				owner.Owned.Add(element);
			}
			return element;
		}

		/// <summary>Removes an element and everything it owns.</summary>
		public void Remove(ELElement element)
		{
			foreach (var child in element.Owned.ToList())
				Remove(child);
			element.OwnerElement?.Owned.Remove(element);
			element.OwnerElement = null;
			Elements.Remove(element.ClientId);
		}

		public ELElement FindByUUID(string uuid) => Elements.Values.FirstOrDefault(e => string.Equals(e.UUID, uuid, StringComparison.OrdinalIgnoreCase));
		public ELElement FindByClientId(int clientId) { Elements.TryGetValue(clientId, out var e); return e; }

		/// <summary>Opens and closes a group of changes made as one command; the in-memory repository keeps no undo history, so there is nothing to group.</summary>
		public void BeginCommandSequence(string title, object data) { }
		public void EndCommandSequence() { }
	}
}
