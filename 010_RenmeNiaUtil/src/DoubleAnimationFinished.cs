/*
 * Callbacks taking one finished UIElement or a list of them.
 */
using System.Collections.Generic;
using System.Windows;

namespace RenmeNia.Util
{
   public delegate void DoubleAnimationFinished(UIElement element);

   public delegate void DoubleAnimationFinishedAll(List<UIElement> element);
}
