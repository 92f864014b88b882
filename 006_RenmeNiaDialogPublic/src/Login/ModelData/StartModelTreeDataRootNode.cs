namespace RenmeNia.Dialog.Public.Login.ModelData
{
    /// <summary>
    /// An immutable class as the root of the tree.
    /// </summary>
    internal sealed class StartModelTreeDataRootNode : StartModelTreeData
    {
        #region c'tor
         /// <summary>
        /// Creates this item.
        /// </summary>
        /// <param name="name">The initial value of <see cref="StartModelTreeData.Name"/>.</param>
        public StartModelTreeDataRootNode(string name) : base(StartModelTreeNodeKind.Heading)
        {
            Name = name;
        }
        #endregion
        
        #region Equals
        public override int GetHashCode()
        {
            // Falls back to the Kind hash when Name is null. Kind is always Heading here, so all
            // unnamed roots hash alike and compare equal.
            return Name == null
                       ? Kind.GetHashCode()
                       : Name.GetHashCode();
        }

        public override bool Equals(object obj)
        {
            var other = obj as StartModelTreeDataRootNode;
            if (other == null || obj.GetType() != GetType())
                return false;
            return System.Object.Equals(other.Name, Name);
        }
        #endregion
    }
}
