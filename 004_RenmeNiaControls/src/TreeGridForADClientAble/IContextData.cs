using RenmeNia.API.icw2meta;
using RenmeNia.API.srv;

namespace RenmeNia.Controls.TreeGridForADClientAble
{
    /// <summary>
    /// The model and role the tree grid reads its children with.
    /// </summary>
    public interface IContextData
    {
        ADUsrRole Role { get; }
        Model Model { get; }
    }
}
