/*
 * Base for SVG elements that hold children; the GfxElement constructor calls AddChildren on the
 * given parent, so Children fills in creation order.
 */
using System.Collections.Generic;
using System.Windows.Media;

namespace RenmeNia.Util.XpsToSvg
{
  class GfxContainer : GfxElement
  {
    internal List<GfxElement> Children
    {
      get;
      private set;
    }

    internal GfxContainer(Xps2SvgConverter cv,
      GfxContainer parent, MatrixTransform transformation)
      : base(cv, parent, transformation)
    {
      Children = new List<GfxElement>();
    }

    internal void AddChildren(GfxElement el)
    {
      Children.Add(el);
    }
  }
}
