// Stand-in for the repository server's client API (RenmeNia.API), written from its callers.
using System.Collections.Generic;

namespace RenmeNia.API.client
{
	/// <summary>A node of a tree the server hands out: a value and the sons.</summary>
	public interface IClientTreeNode<T>
	{
		T Value { get; }
		IReadOnlyList<IClientTreeNode<T>> Sons { get; }
		IClientTreeNode<T> Parent { get; }
		IClientTreeNode<T> GetParentNode();
	}
}
