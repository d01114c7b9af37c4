/*
 * Groups a list of PointData under a name and description, along with image names, the RectGeo
 * georeferences for those images, a drawing order, and an optional color, icon and icon scale.
 * Each of the four constructors sets every field. Constructors without image parameters create
 * empty lists and use drawOrder 50. Constructors without the optional parameters use a default
 * Color, an empty icon and scale 1.0.
 */
using System.Collections.Generic;
using System.Drawing;

namespace Geometry
{
  /// <summary>
  /// Because this is a struct holding list references, a copy shares the same lists, so adding
  /// points through one copy also shows in the other.
  /// </summary>
  public struct PointDataSet
  {
    public string name;
    public string description;
    public List<PointData> points;
    public List<string> imageNames;
    public List<RectGeo> georef;
    public int drawOrder;

    // optional fields
    public Color color;
    public string icon;
    public double iconScale;

    public PointDataSet(string name, string description, List<PointData> points)
    {
      this.name = name;
      this.description = description;
      this.points = points;
      // Fresh empty lists let callers add image names and georeferences at once without checking
      // for null.
      this.imageNames = new List<string>();
      this.georef = new List<RectGeo>();
      drawOrder = 50;
      this.color = new Color();
      this.icon = "";
      this.iconScale = 1.0;
    }

    public PointDataSet(string name, string description, List<PointData> points, Color color, string icon, double scale)
    {
      this.name = name;
      this.description = description;
      this.points = points;
      this.imageNames = new List<string>();
      this.georef = new List<RectGeo>();
      drawOrder = 50;
      this.color = color;
      this.icon = icon;
      this.iconScale = scale;
    }

    /// <summary>
    /// The lists passed here are stored as given, not copied, so the caller and the set share them,
    /// and a null argument stays null.
    /// </summary>
    public PointDataSet(string name, string description, List<PointData> points, List<string> imageNames, 
      List<RectGeo> georef, int drawOrder)
    {
      this.name = name;
      this.description = description;
      this.points = points;
      this.imageNames = imageNames;
      this.georef = georef;
      this.drawOrder = drawOrder;
      this.color = new Color();
      this.icon = "";
      this.iconScale = 1.0;
    }

    public PointDataSet(string name, string description, List<PointData> points, List<string> imageNames,
      List<RectGeo> georef, int drawOrder, Color color, string icon, double scale)
    {
      this.name = name;
      this.description = description;
      this.points = points;
      this.imageNames = imageNames;
      this.georef = georef;
      this.drawOrder = drawOrder;
      this.color = color;
      this.icon = icon;
      this.iconScale = scale;
    }

  }
}
