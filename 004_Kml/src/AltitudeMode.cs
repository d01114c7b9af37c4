namespace Kml
{
    /// <summary>
    /// Specifies how altitude components are interpreted.
    /// </summary>
    public enum AltitudeMode {
        /// <summary>
        /// The member names are spelt exactly as the KML altitudeMode values.
        /// </summary>
        clampToGround = 0,
        relativeToGround = 1,
        absolute = 2,
    }
}
