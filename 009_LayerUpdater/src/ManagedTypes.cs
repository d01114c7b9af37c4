namespace ManagedTypes
{
    /// <summary>
    /// How a layer file is packed on the server.
    /// </summary>
    public enum CompressionType
    {
        NONE,
        ZIP
    }

    /// <summary>
    /// The kind of geometry a layer holds.
    /// </summary>
    public enum GeometryType
    {
        POINT,
        LINESTRING,
        AREA,
        POL3D
    }

    /// <summary>
    /// The format of a layer's data, as read through OGR.
    /// </summary>
    public enum DataType
    {
        OGR_CSV
    }
}
