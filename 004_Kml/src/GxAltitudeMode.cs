/*
 * Enumerates two altitude modes, relative to or clamped to the sea floor.
 */
using System.Xml.Serialization;

namespace Kml
{
  //
  // KML Enums
  //
  public enum GxAltitudeMode
  {
    gx_relativeToSeaFloor,
    gx_clampToSeaFloor,
  }
}
