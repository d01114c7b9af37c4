using System;
using System.Collections;
using System.Collections.Generic;

namespace GPX
{
    /// <summary>
    /// Container for the version of the GPX
    /// </summary>
    public enum Version
    {
        /// <summary>
        /// The numeric values are fixed at 0 and 1, so code that stores or compares them as
        /// integers keeps working only while these stay unchanged.
        /// </summary>
        Version10 = 0,
        Version11 = 1
    }

    /// <summary>
    /// Contains a general container for a collection of points for gpx
    /// </summary>
    public interface PointCollection : IEnumerable<Point>
    {
        /// <summary>
        /// Number of points in DataStream
        /// </summary>
        Int32 Length { get; }
        /// <summary>
        /// Provides random access to datastream
        /// </summary>
        Point this[Int32 index] { get; }


        /// <summary>
        /// The version of the gpx data
        /// </summary>
        Version Version { get; }
        /// <summary>
        /// Name of the points
        /// </summary>
        String Name { get; set; }
        /// <summary>
        /// Description of the points
        /// </summary>
        String Description { get; set; }

        /// <summary>
        /// Sets a point in the data stream
        /// </summary>
        /// <param name="index">index of point</param>
        /// <param name="p">point</param>
        void Set(Int32 index, Point p);

        /// <summary>
        /// Removes a point from the data stream at the specified index
        /// </summary>
        /// <param name="index">index to remove the point at</param>
        void Remove(Int32 index);
        /// <summary>
        /// Add a point to the end of the data stream
        /// </summary>
        /// <param name="p">point to add</param>
        void Add(Point p);
        /// <summary>
        /// Insert a point before the specified index
        /// </summary>
        /// <param name="index">index to insert before</param>
        /// <param name="p">point to insert</param>
        void Add(Int32 index, Point p);
    }

    /// <summary>
    /// Provides a datastream of points with addition parameters
    /// </summary>
    public interface Track : PointCollection
    {
        /// <summary>
        /// Count of segments in the track
        /// </summary>
        Int32 SegmentCount { get; }
        /// <summary>
        /// index of the segment which is provided for this instance
        /// </summary>
        Int32 CurrentSegment { get; set; }


        /// <summary>
        /// Extensions in the form of KeyValue where Value is represented as a string
        /// </summary>
        /// <example>
        /// 1. string distance = Extensions["distance"]
        /// 2. string temperature = Extensions["atemp"]
        /// </example>
        Dictionary<String, String> Extensions { get; }


    }

    /// <summary>
    /// Provides the points of a route
    /// </summary>
    public interface Route : PointCollection
    {
    }

    /// <summary>
    /// Provides a collection of waypoints
    /// </summary>
    public interface Waypoints : PointCollection
    {
        /// <summary>
        /// Keys are element local names and values are their inner text. Only extension elements
        /// with the "zenrerix" prefix contribute entries, and a later duplicate name overwrites an
        /// earlier one.
        /// </summary>
        Dictionary<String, String> Extensions { get; }
    }

}
