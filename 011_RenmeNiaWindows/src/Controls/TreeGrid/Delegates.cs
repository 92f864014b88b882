using System.Collections.Generic;

namespace RenmeNia.Windows.Controls.TreeGrid
{
	//Doesn't take additional data, nor change function to stop.
	public delegate void DelegateAction(ITreeGridNode node);

	//Doesn't take additional data, and possibly stops function.
	public delegate void DelegateActionCancel(ITreeGridNode node, ref bool cancel);

	//Takes additional data, but doesn't stop function.
	public delegate void DelegateAction<T>(ITreeGridNode node, T data, ref bool cancel);



	//Doesn't take additional data, but adds something to a list.
	public delegate void DelegateCollect(ITreeGridNode node, List<ITreeGridNode> list);

	//Takes additional data and adds something to a list.
	public delegate void DelegateCollect<T>(ITreeGridNode node, List<ITreeGridNode> list, T data, ref bool cancel);



	//Doesn't take additional data, so takes the node and returns a yes or no.
	public delegate bool DelegateExists(ITreeGridNode node);

	//Doesn't take additional data, so takes the node and returns a yes or no.
	public delegate bool DelegateIsTrue(ITreeGridNode node);

	//Takes additional data, and possibly stops function.
	public delegate bool DelegateIsTrue<T>(ITreeGridNode node, T data, ref bool cancel);
}
