#region << Using >>

using System.Windows;
using System.Windows.Controls;
using RenmeNia.Nls;
using RenmeNia.Windows.Controls;

#endregion
