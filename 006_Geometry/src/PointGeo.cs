/*
 * Holds a longitude, latitude and elevation triple and prints it as "(lon,lat,elev)", for example
 * "(8.5,47.3,400)", using the current culture's number format.
 */
using System.Text;

namespace Geometry
{
  public struct PointGeo
  {
    public double lon;
    public double lat;
    public double elev;

    public PointGeo(double lon, double lat, double elev)
    {
      this.lon = lon;
      this.lat = lat;
      this.elev = elev;
    }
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
      return sb.ToString();
    }
  }
}
