// Stand-in for the repository server's client API (RenmeNia.API), written from its callers.
using System.Collections.Generic;

namespace RenmeNia.API.client
{
	/// <summary>A tree node with a value, its sons and its parent.</summary>
	public class InoClientTreeNode<T> : IClientTreeNode<T>
	{
		public InoClientTreeNode() { }

		public InoClientTreeNode(T value) { Value = value; }

		/// <summary>A node under the parent (none: a root).</summary>
		public InoClientTreeNode(InoClientTreeNode<T> parent, T value) : this(value)
		{
			Parent = parent;
			parent?.Sons.Add(this);
		}

		public T Value { get; set; }
		public InoClientTreeNode<T> Parent { get; private set; }
		public List<InoClientTreeNode<T>> Sons { get; } = new List<InoClientTreeNode<T>>();
		IReadOnlyList<IClientTreeNode<T>> IClientTreeNode<T>.Sons => Sons;
		IClientTreeNode<T> IClientTreeNode<T>.Parent => Parent;
		public IClientTreeNode<T> GetParentNode() => Parent;

		public InoClientTreeNode<T> AddSon(T value)
		{
			var son = new InoClientTreeNode<T>(value) { Parent = this };
			Sons.Add(son);
			return son;
		}

		/// <summary>Walks the tree depth first, this node first.</summary>
		public IEnumerator<IClientTreeNode<T>> Walker()
		{
			var stack = new Stack<InoClientTreeNode<T>>();
			stack.Push(this);
			while (stack.Count > 0)
			{
				var node = stack.Pop();
				yield return node;
				for (int i = node.Sons.Count - 1; i >= 0; i--)
					stack.Push(node.Sons[i]);
			}
		}
	}
}
