using System.Collections.Generic;
using RenmeNia.API.client;
using RenmeNia.API.icw2elem;

namespace RenmeNia.Controls.CheckableTreeView
{
    public interface ICheckableInoClientNode<T> : ICheckableNode where T : SrvMarshalAble<T>, new()
    {
        InoClientTreeNode<T> InoNode { get; }
        CheckableInoClientNode<T> CreateChild(InoClientTreeNode<T> inoSub);
    }

    public interface ICheckableInoClientRootNode<T> : ICheckableRootNode, ICheckableInoClientNode<T> where T : SrvMarshalAble<T>, new()
    {
    }

    /// <summary>
    /// The filter of a tree over server tree nodes: which nodes the tree hides, and the tree node
    /// of a value.
    /// </summary>
    public interface ICheckableInoClientNodeFilter<T> : ICheckableNodeFilter where T : SrvMarshalAble<T>, new()
    {
        bool IsNodeFilteredInTree(InoClientTreeNode<T> node);
        InoClientTreeNode<T> GetInoClientTreeNode(T value);
    }

    public interface ICheckableInoClientTreeViewDictionaries<T> where T : SrvMarshalAble<T>, new()
    {
        InoClientTreeNode<T> GetNode(T key);
        HashSet<InoClientTreeNode<T>> GetNodes(ELElement key);
    }

    /// <summary>
    /// A checkable tree view that keeps indexes of its nodes.
    /// </summary>
    public abstract class CheckableTreeViewDictionaries : CheckableTreeView
    {
    }
}
