/*
 * Declares an internal callback that receives a single integer.
 */
using System.Windows;

namespace RenmeNia.Util.Document.BBCodeImport
{
    internal delegate void IntStackAction(int i);
}
