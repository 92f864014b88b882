/*
 * Models an SVG group built from an XPS canvas, with its own transform and opacity, written as a
 * <g> around its children. Create skips canvases that would add nothing: no UUID_ name, no or
 * identity transform, and full opacity. A UUID marks a canvas as a process, and each UUID is
 * claimed once through the converter's shared HandledUUIDs list. Optimize prunes and merges
 * canvases; GetProcessContainer, GetProcesses and MoveProcess find process canvases and move them
 * under a shared container without changing where they draw.
 */
using System.Text;
using System.Linq;
using System.Collections.Generic;
using System.Windows.Media;
using System;

namespace RenmeNia.Util.XpsToSvg
{
  /// <summary>
  /// A container for shapes, images or other containers that can have their
  /// own transformation and opacity.
  /// </summary>
  class GfxCanvas : GfxContainer
  {
    /// <summary>
    /// This is not to be confused with the opacity property of the individual
    /// images, shapes or other containers that may be styled individually.
    /// </summary>
    internal double CanvasOpacity
    {
      get;
      private set;
    }

    internal readonly string uuid;
    readonly List<string> handledUUIDs;

    internal static GfxCanvas Create(Xps2SvgConverter cv, XmlCanvasInfo cvInfo, GfxContainer parent)
    {
      MatrixTransform transformation = cvInfo.RenderTransform;
      if (cvInfo.Name?.StartsWith("UUID_") != true &&
        (transformation == null || transformation.Matrix.IsIdentity) &&
        cvInfo.Opacity >= 1)
        return null;
      return new GfxCanvas(cv, cvInfo, parent);
    }

    internal GfxCanvas(Xps2SvgConverter cv, XmlCanvasInfo cvInfo, GfxContainer parent):
      base(cv,parent,cvInfo.RenderTransform)
    {
      // Assigned before GetUUID runs, because GetUUID reads and extends this shared list.
      handledUUIDs = cv.HandledUUIDs;
      uuid = GetUUID(cvInfo);
      CanvasOpacity = cvInfo.Opacity;
    }

    /// <summary>
    /// The name "UUID_ab_cd" gives "ab-cd"; a UUID already claimed by an earlier canvas gives null,
    /// so only the first canvas built with it becomes a process. Without such a name, the UUID
    /// comes from GetSingleChildInfo's result, recursively.
    /// </summary>
    private string GetUUID(XmlCanvasInfo cvInfo)
    {
      if (cvInfo.Name?.StartsWith("UUID_") == true)
      {
        string uuid = cvInfo.Name.Substring(5).Replace('_', '-');
        if (!handledUUIDs.Contains(uuid))
        {
          handledUUIDs.Add(uuid);
          return uuid;
        }
        return null;
      }
      XmlCanvasInfo childInfo = cvInfo.GetSingleChildInfo();
      if (childInfo != null)
        return GetUUID(childInfo);
      return null;
    }

    internal override void CollectPatterns(List<GfxPattern> patterns)
    {
      foreach (GfxElement child in Children)
        child.CollectPatterns(patterns);
    }

    internal override void Optimize()
    {
      if (Children.Count == 0)
      {
        GfxCanvas parentCanvas = Parent as GfxCanvas;
        if (parentCanvas != null)
        {
          parentCanvas.Children.Remove(this);
          Parent = null;
        }
      }
      // Each pass lifts one child canvas: parent offset (10,5) and child offset (3,2) give (13,7),
      // and the child's children move up. It stops at a process child, any scale or rotation, or
      // opacity below 1.
      while (Children.Count == 1)
      {
        GfxCanvas child = Children[0] as GfxCanvas;
        if (child == null || child.uuid != null ||
          !child.IsTranslation || !IsTranslation ||
          !(child.CanvasOpacity >= 1 && CanvasOpacity >= 1))
          break;
        Matrix mx = TransformationMatrix;
        mx.Translate(child.TransformationMatrix.OffsetX, child.TransformationMatrix.OffsetY);
        TransformationMatrix = mx;
        Children.Clear();
        Children.AddRange(child.Children);
        foreach (GfxElement e in child.Children)
          e.Parent = this;
        child.Parent = null;
        child.Children.Clear();
      } 
      // Iterates a copy because a child's Optimize can remove that child from Children.
      List<GfxElement> curChildren = new List<GfxElement>();
      curChildren.AddRange(Children);
      foreach (GfxElement e in curChildren)
        e.Optimize();
    }

    internal override GfxCanvas GetProcessContainer()
    {
      // A process canvas reports its parent and is not searched further; otherwise the first hit
      // in depth-first order wins.
      if (uuid != null)
        return Parent as GfxCanvas;

      foreach (GfxElement child in Children)
      {
        GfxCanvas childProcessContainer = child.GetProcessContainer();
        if (childProcessContainer != null)
          return childProcessContainer;
      }
      return null;
    }

    internal override void GetProcesses(GfxCanvas cv,
      List<GfxCanvas> ret)
    {
      // Collects process canvases not yet directly under cv, and keeps searching inside them too.
      if (uuid != null && Parent != cv)
        ret.Add(this);

      foreach (GfxElement child in Children)
        child.GetProcesses(cv, ret);
    }

    /// <summary>
    /// Sums the offsets of the canvases from the parent up to processContainer, e.g. (5,0) and
    /// (0,7) give (5,7), then moves this canvas under processContainer with that offset added so it
    /// draws in the same place. Nothing changes if a scale or rotation is met or the canvas parents
    /// run out first.
    /// </summary>
    internal void MoveProcess(GfxCanvas processContainer)
    {
      Matrix translation = new Matrix();
      GfxCanvas thisParentCanvas = Parent as GfxCanvas;
      if (thisParentCanvas == null)
        return;
      do
      {
        if (!thisParentCanvas.IsTranslation)

          // Does not combine with non-translation, so can stop
          return;
        translation.Translate(thisParentCanvas.TransformationMatrix.OffsetX, thisParentCanvas.TransformationMatrix.OffsetY);
        if (!(thisParentCanvas.Parent is GfxCanvas))

          // There was no processContainer shared by two processes,
          // so can stop
          return;

        thisParentCanvas = (GfxCanvas) thisParentCanvas.Parent;
      } while (thisParentCanvas != processContainer);
      TransformationMatrix.Translate(
        translation.OffsetX,
        translation.OffsetY);
      ((GfxCanvas) Parent).Children.Remove(this);
      processContainer.Children.Add(this);
      Parent = processContainer;
    }

    private new bool IsTranslation
    {
      get
      {
        Matrix mx = TransformationMatrix;
        return mx.M11 == 1 && mx.M12 == 0 &&
          mx.M21 == 0 && mx.M22 == 1;
      }
    }

    internal override void Generate(StringBuilder sb)
    {
      sb.Append(string.Format("<g transform=\"{0}\"", SvgMatrix));
      // Opacity is written only when it is not 1, rounded to two decimals, e.g. 0.456 as 0.46.
      if (CanvasOpacity != 1)
        sb.Append(string.Format(" opacity=\"{0}\"",
          GetDouble(CanvasOpacity)));
      sb.AppendLine(">");
      foreach (GfxElement element in Children)
        element.Generate(sb);
      sb.AppendLine("</g >");
    }
  }
}
