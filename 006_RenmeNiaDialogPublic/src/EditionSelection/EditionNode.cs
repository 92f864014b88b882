/*
 * Immutable pair of an edition's display name and its expiry date text, shown as one row of the
 * edition list.
 */
namespace RenmeNia.Dialog.Public.EditionSelection
{
    public class EditionNode
    {
        public EditionNode(string name , string expirationDate)
        {
            ExpirationDate = expirationDate;
            Name = name;
        }

        public virtual string Name { get; private set; }

        public string ExpirationDate { get; private set; }
    }
}
