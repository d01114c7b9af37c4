/*
 * Holds one point record: longitude, latitude and elevation, plus a timestamp, name, description,
 * icon and a local image link, and formats it as a one-line string.
 */
using System;
using System.Text;

namespace Geometry
{
  public struct PointData
  {
    public double lon;
    public double lat;
    public double elev;
    public DateTime time;
    public String description;
    public String name;
    public String icon;
    public string imageLink;  // local link to image file

    public PointData(string name, string description, double lon, double lat, double elev, DateTime time, String icon, String imageLink)
    {
      this.lon = lon;
      this.lat = lat;
      this.elev = elev;
      this.time = time;
      this.description = description;
      this.name = name;
      this.icon = icon;
      this.imageLink = imageLink;
    }

    /// <summary>
    /// Produces "(lon,lat,elev) name description", for example "(8.5,47.3,400) Summit View";
    /// numbers use the current culture's format, and a null name or description appends nothing.
    /// </summary>
    public override string ToString()
    {
      StringBuilder sb = new StringBuilder();
      sb.Append("(");
      sb.Append(lon);
      sb.Append(",");
      sb.Append(lat);
      sb.Append(",");
      sb.Append(elev);
      sb.Append(")");
      sb.Append(" ");
      sb.Append(name);
      sb.Append(" ");
      sb.Append(description);
      return sb.ToString();
    }
  }
}
