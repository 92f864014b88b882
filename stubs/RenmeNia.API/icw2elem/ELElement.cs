// Stand-in for the repository server's client API (RenmeNia.API), written from its callers.
using System;
using System.Collections.Generic;
using System.Linq;
using RenmeNia.API.icw2meta;

namespace RenmeNia.API.icw2elem
{
	/// <summary>
	/// An element of a model held in memory: identity, name, owner and owned elements, stereotype,
	/// attribute values and texts. Everything read back is what was stored.
	/// </summary>
	public class ELElement : ELObject
	{
		private static int _nextClientId;

		internal readonly Dictionary<K_VATTR, string> Values = new Dictionary<K_VATTR, string>();
		internal readonly List<ELElement> Owned = new List<ELElement>();
		/// <summary>Values stored under a definition element (text, label, stereotype property or option).</summary>
		internal readonly Dictionary<ELElement, string> DefValues = new Dictionary<ELElement, string>();
		/// <summary>Annotations: author and text (none are written through the API).</summary>
		internal readonly List<KeyValuePair<string, string>> Annotations = new List<KeyValuePair<string, string>>();

		public ELElement()
		{
			ClientId = System.Threading.Interlocked.Increment(ref _nextClientId);
			UUID = Guid.NewGuid().ToString();
		}

		public int ClientId { get; }
		public string UUID { get; internal set; }

		public string Name
		{
			get { Values.TryGetValue(K_VATTR.ELNamedElement_Name, out var v); return v; }
			set { Values[K_VATTR.ELNamedElement_Name] = value; Touch(); }
		}

		public virtual string DisplayName => Name ?? GetType().Name;
		public string DisplayBitmap { get; set; }
		public string Bitmap { get => DisplayBitmap; set => DisplayBitmap = value; }
		public DateTime Created { get; } = DateTime.Now;
		public DateTime Modified { get; private set; } = DateTime.Now;
		public string CreatedBy { get; internal set; }
		public string ModifiedBy { get; private set; }
		internal void Touch()
		{
			Modified = DateTime.Now;
			ModifiedBy = Context?.Login?.LoginId?.DisplayName;
		}

		public ELElement OwnerElement { get; internal set; }
		public MMStereotype Stereotype { get; set; }

		public bool IsContainedInProfile => GetOwnerTransitive<MMXProfile>().Any();

		/// <summary>The classification of the element: its stereotype; a classification without one classifies itself.</summary>
		public MM2Classification MetaClassification => Stereotype ?? this as MM2Classification;

		public Type GetOclClass() => GetType();

		public List<T> GetOwnerTransitive<T>(K_CONTROL_OPTION option = default(K_CONTROL_OPTION)) where T : ELElement
		{
			var result = new List<T>();
			for (var o = OwnerElement; o != null; o = o.OwnerElement)
				if (o is T t)
					result.Add(t);
			return result;
		}

		public List<T> GetOwnedElement<T>() where T : ELElement => Owned.OfType<T>().ToList();

		public IEnumerable<ELElement> OwnedTransitive()
		{
			foreach (var e in Owned)
			{
				yield return e;
				foreach (var d in e.OwnedTransitive())
					yield return d;
			}
		}

		public ARG_ElementCache GetElementCache() => new ARG_ElementCache(this);

		public virtual string GetValue(K_VATTR attr) { Values.TryGetValue(attr, out var v); return v; }
		public void SetValue(K_VATTR attr, string value) { Values[attr] = value; Touch(); }

		/// <summary>The value stored under a definition (a text, label, stereotype property or option).</summary>
		public string GetValue(ELElement definition) { DefValues.TryGetValue(definition, out var v); return v; }
		public void SetValue(ELElement definition, string value) { DefValues[definition] = value; Touch(); }

		public override string ToString() => DisplayName;

		public string DisplayNSName => OwnerElement != null ? OwnerElement.DisplayName + "::" + DisplayName : DisplayName;

		/// <summary>Deletes the element and everything it owns from its model.</summary>
		public void Delete() => Context?.Remove(this);

		/// <summary>The unit a lock is taken on: the element itself where it can be locked, else its nearest owner that can.</summary>
		internal ADLockAble Unit => this as ADLockAble ?? GetOwnerTransitive<ADLockAble>().FirstOrDefault();
		public void LockUnit() => Unit?.Lock();
		public void UnlockUnit() => Unit?.Unlock();

		/// <summary>The elements owned here and below, leaving out the content of profiles.</summary>
		public List<T> GetOwnedElementTransitiveDownExcludeProfiles<T>(K_CONTROL_OPTION option = default(K_CONTROL_OPTION)) where T : ELElement
		{
			var result = new List<T>();
			foreach (var e in Owned)
			{
				if (e is MMXProfile)
					continue;
				if (e is T t)
					result.Add(t);
				result.AddRange(e.GetOwnedElementTransitiveDownExcludeProfiles<T>(option));
			}
			return result;
		}

		public string QualifiedNamespaceName => string.Join("::", GetOwnerTransitive<ELElement>().Select(o => o.DisplayName).Reverse());
	}
}
