/*
 * Holds the left, top, right and bottom edge values of a rectangle, which PointDataSet uses as
 * image georeferences.
 */
using System.Text;

namespace Geometry
{
  public struct RectGeo
  {
    public double left;
    public double top;
    public double right;
    public double bottom;

    public RectGeo(double left, double top, double right, double bottom)
    {
      this.left = left;
      this.top = top;
      this.right = right;
      this.bottom = bottom;
    }
    /// <summary>
    /// Prints the edges space-separated without brackets, for example "8 48 9 47" for left 8, top
    /// 48, right 9 and bottom 47.
    /// </summary>
    public override string ToString()
    {
      StringBuilder sb = new StringBuilder();
      sb.Append(left);
      sb.Append(" ");
      sb.Append(top);
      sb.Append(" ");
      sb.Append(right);
      sb.Append(" ");
      sb.Append(bottom);
      return sb.ToString();
    }
  }
}
