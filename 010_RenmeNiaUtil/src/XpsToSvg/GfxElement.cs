/*
 * Base of the SVG element tree built from XPS content: each element keeps its converter, its
 * parent and a 2D affine matrix, and adds itself to the parent's Children when built. The virtual
 * CollectPatterns, Generate, Optimize, GetProcessContainer and GetProcesses do nothing here and
 * are overridden by subclasses such as GfxCanvas and GfxImage. SvgMatrix and GetDouble turn
 * numbers into invariant-culture text rounded to two decimals.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using System.Windows.Media;

namespace RenmeNia.Util.XpsToSvg
{
  class GfxElement
  {
    internal GfxContainer Parent
    {
      get;
      set;
    }

    protected Xps2SvgConverter Converter
    {
      get;
      private set;
    }

    /// <summary>
    /// SCALE is a const, so it is usable here although declared below; the text is "0.75".
    /// </summary>
    protected readonly string SCALESTRING = SCALE.ToString(CultureInfo.InvariantCulture);
    protected const double SCALE = 0.75;

    /// <summary>
    /// A field rather than a property so its members can be changed in place, as
    /// ScaleTransformation, TranslateTransformation and MoveProcess do; a property would return a
    /// copy of the struct.
    /// </summary>
    internal Matrix TransformationMatrix;

    internal GfxElement(Xps2SvgConverter cv, GfxContainer parent, MatrixTransform transformation)
    {
      Converter = cv;

      if (parent != null)
      {
        Parent = parent;
        parent.AddChildren(this);
      }
      TransformationMatrix = transformation == null ? new Matrix(1, 0, 0, 1, 0, 0) : transformation.Matrix;
    }

    protected bool IsTransformation
    {
      get
      {
        return !TransformationMatrix.IsIdentity;
      }
    }

    internal bool IsTranslation
    {
      get
      {
        Matrix mx = TransformationMatrix;
        return mx.M11 == 1 && mx.M12 == 0 &&
          mx.M21 == 0 && mx.M22 == 1;
      }
    }

    protected void ScaleTransformation(double factorX, double factorY)
    {
      // Scales the first row by factorX and the second by factorY; the offsets are untouched.
      TransformationMatrix.M11 *= factorX;
      TransformationMatrix.M12 *= factorX;
      TransformationMatrix.M21 *= factorY;
      TransformationMatrix.M22 *= factorY;
    }

    internal void TranslateTransformation(double offsetX, double offsetY)
    {
      TransformationMatrix.OffsetX += offsetX;
      TransformationMatrix.OffsetY += offsetY;
    }

    protected string SvgMatrix
    {
      get
      {
        // Only the offsets are scaled by SCALE: offset (100, 40.333) gives 75 and 30.25.
        return string.Format("matrix({0},{1},{2},{3},{4},{5})",
          GetDouble(TransformationMatrix.M11),
          GetDouble(TransformationMatrix.M12),
          GetDouble(TransformationMatrix.M21),
          GetDouble(TransformationMatrix.M22),
          GetDouble(Math.Round(TransformationMatrix.OffsetX * SCALE, 2)),
          GetDouble(Math.Round(TransformationMatrix.OffsetY * SCALE, 2)));
      }
    }

    internal virtual void CollectPatterns(List<GfxPattern> patterns)
    {
    }

    internal virtual void Generate(StringBuilder sb)
    {
    }

    internal virtual void Optimize()
    {
    }

    internal virtual GfxCanvas GetProcessContainer()
    {
      return null;
    }

    internal virtual void GetProcesses(GfxCanvas cv, List<GfxCanvas> ret)
    {
    }

    internal static string GetDouble(double d, int digits = 2)
    {
      return Math.Round(d, digits).ToString(CultureInfo.InvariantCulture);
    }

    internal bool IsProcess
    {
      get
      {
        return this is GfxCanvas && ((GfxCanvas)this).uuid != null;
      }
    }

    internal bool IsFilledFrame
    {
      get
      {
        if (!(this is GfxCanvas))
          return false;

        GfxCanvas thisFrame = (GfxCanvas)this;
        // && binds tighter than ||, so this is true for exactly one GfxPath child or exactly two.
        return thisFrame.Children.Count == 2 &&
          thisFrame.Children[0] is GfxPath &&
          thisFrame.Children[1] is GfxPath ||
          thisFrame.Children.Count == 1 &&
          thisFrame.Children[0] is GfxPath;
      }
    }
  }
}
