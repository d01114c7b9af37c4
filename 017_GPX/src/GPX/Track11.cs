using System;
using System.Collections.Generic;
using gpx11;
using System.Collections;

namespace GPX
{
    /// <summary>
    /// Wraps a deserialized track object and edits it in place, so changes made here are written
    /// out when the object from GetInnerData is saved. Point access and editing always work on the
    /// segment selected by CurrentSegment.
    /// </summary>
    class Track11: Track, PointCollection
    {
        /// <summary>
        /// Inner representation of track
        /// </summary>
        protected gpx11.trkType m_track;

        // current segment
        private int m_currentSegment = new int();

        // constructors
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="track">GPX 1.1 track</param>
        public Track11(gpx11.trkType track, List<GPXFile.Error> errors)
        {
            // optionally fix the track if needed
            if (errors != null)
                Fix(track, errors);

            // The track is stored after Fix has run, so the wrapper only ever sees the cleaned
            // segment array when an error list was supplied.
            m_track = track;
            // Selection starts at the first segment. A track whose segments were all dropped has
            // an empty array, so point access must not be tried until SegmentCount has been
            // checked.
            m_currentSegment = 0;
        }

        // fixing
        /// <summary>
        /// GPX track might not be valid, so we verify it and possibly fix it to at least partially valid.
        /// It happens that there are tracks without points or with less than 2 points, even if uncommon.
        /// </summary>
        /// <param name="track"></param>
        protected void Fix(gpx11.trkType track, List<GPXFile.Error> errors)
        {
            // This holds the segments that survive. It also gives the empty array used when the
            // track has no segments at all.
            List<gpx11.trksegType> corrected = new List<gpx11.trksegType>();

            // A track with no segments is replaced by an empty array rather than left null, so
            // SegmentCount returns 0 instead of failing.
            if (track.trkseg == null)
            {
                errors.Add(GPXFile.Error.EmptyTrack);
                track.trkseg = corrected.ToArray();
                return;
            }

            bool fixNeeded = false;

            // At most every segment survives, so the list never has to grow beyond the original
            // count.
            corrected.Capacity = track.trkseg.Length;
            foreach (gpx11.trksegType n_trkseg in track.trkseg)
            {
                // empty checking
                if (n_trkseg == null ||
                    n_trkseg.trkpt == null)
                {
                    // The error list is never null here, because the constructor only calls Fix
                    // when one was given.
                    if (errors != null)
                        errors.Add(GPXFile.Error.EmptyTrack);
                    // The segment is dropped, and the flag marks that the array must be rebuilt.
                    fixNeeded = true;
                    continue;
                } // at least one checking
                else if (n_trkseg.trkpt.Length < 2)
                {
                    if (errors != null)
                        errors.Add(GPXFile.Error.OneElementTrack);
                    fixNeeded = true;
                    continue;
                }
                // Kept segments stay in their original order, so segment indexes shift down past
                // each dropped one. For example, with segments of 5, 1 and 3 points, the 3-point
                // segment moves from index 2 to index 1.
                corrected.Add(n_trkseg);
            }

            // apply fixes
            if (fixNeeded)
            {
                // The segment array is only replaced when something was dropped. Otherwise the
                // deserialized array is left as it was.
                track.trkseg = corrected.ToArray();
            }
        }

        /// <summary>
        /// Only for saving
        /// </summary>
        /// <returns></returns>
        public gpx11.trkType GetInnerData()
        {
            // This returns the live object, not a copy, so edits made through this wrapper show up
            // in what gets saved.
            return m_track;
        }

        /// <summary>
        /// Name of track (name element).
        /// </summary>
        public string Name
        {
            get
            {
                if (m_track.name != null)
                    return m_track.name;

                return ""; // must be there, no checking here
            }

            set
            {
                m_track.name = value;
            }
        }

        /// <summary>
        /// Description of track (desc element).
        /// </summary>
        public string Description
        {
            get
            {
                if (m_track.desc != null)
                    return m_track.desc;

                return ""; // must be there, no checking here
            }

            set
            {
                m_track.desc = value;
            }
        }

        /// <summary>
        /// Index of track segemnt that is currently selected (default 0)
        /// </summary>
        public int CurrentSegment
        {
            get
            {
                return m_currentSegment;
            }

            set
            {
                // The value is stored unchecked. An index outside 0..SegmentCount-1 only fails
                // later, on the next point access.
                m_currentSegment = value;
            }
        }

        /// <summary>
        /// Number of track segments in this track
        /// </summary>
        public int SegmentCount
        {
            get
            {
                return m_track.trkseg.Length;
            }
        }

        /// <summary>
        /// Number of points in track
        /// </summary>
        public int Length
        {
            get
            {
                return m_track.trkseg[CurrentSegment].trkpt.Length;
            }
        }

        /// <summary>
        /// Method that returns point at particular index
        /// </summary>
        /// <param name="indx">Index</param>
        /// <returns>Point at given index</returns>
        public Point this[int indx]
        {
            get
            {
                // The bounds check runs before any point is read, so a bad index gives this
                // exception rather than an array error.
                if (indx < 0 || indx >= m_track.trkseg[CurrentSegment].trkpt.Length)
                    throw new InvalidOperationException("Index out of bounds");

                // Elevation and coordinates are stored as decimal and converted to double here.
                // Name, description and time are passed through as stored.
                Point p = new Point((double)m_track.trkseg[CurrentSegment].trkpt[indx].lon,
                                            (double)m_track.trkseg[CurrentSegment].trkpt[indx].lat,
                                            (double)m_track.trkseg[CurrentSegment].trkpt[indx].ele,
                                            m_track.trkseg[CurrentSegment].trkpt[indx].name,
                                            m_track.trkseg[CurrentSegment].trkpt[indx].desc,
                                            m_track.trkseg[CurrentSegment].trkpt[indx].time);

                return p;
            }
        }

        #region IEnumerator

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        /// <summary>
        /// Method that returns an enumerator
        /// </summary>
        /// <returns>Enumerator</returns>
        public IEnumerator<Point> GetEnumerator()
        {
            // The length is read again on every pass, so points added or removed during
            // enumeration change how far the loop runs.
            for (int i = 0; i < m_track.trkseg[CurrentSegment].trkpt.Length; i += 1)
            {
                Point p = new Point((double)m_track.trkseg[CurrentSegment].trkpt[i].lon,
                                            (double)m_track.trkseg[CurrentSegment].trkpt[i].lat,
                                            (double)m_track.trkseg[CurrentSegment].trkpt[i].ele,
                                            m_track.trkseg[CurrentSegment].trkpt[i].name,
                                            m_track.trkseg[CurrentSegment].trkpt[i].desc,
                                            m_track.trkseg[CurrentSegment].trkpt[i].time);
                yield return p;
            }
        }

        #endregion
        // methods

        /// <summary>
        /// Changes existing point
        /// </summary>
        /// <param name="indx">On which index</param>
        /// <param name="p">New point</param>
        public void Set(int indx, Point p)
        {
            if (indx < 0 || indx >= m_track.trkseg[CurrentSegment].trkpt.Length)
                throw new InvalidOperationException("Index out of bounds");

            // A fresh point replaces the old one, so its name, description, time and any other
            // fields are lost. Only position and elevation are set.
            m_track.trkseg[CurrentSegment].trkpt[indx] = new gpx11.wptType();
            m_track.trkseg[CurrentSegment].trkpt[indx].lon = (decimal)p.x;
            m_track.trkseg[CurrentSegment].trkpt[indx].lat = (decimal)p.y;
            m_track.trkseg[CurrentSegment].trkpt[indx].ele = (decimal)p.z;
            // Without this flag the serializer leaves out the ele element, even though a value was
            // assigned.
            m_track.trkseg[CurrentSegment].trkpt[indx].eleSpecified = true;

            // no time assignment for now!
        }

        /// <summary>
        /// Removes point on index
        /// </summary>
        /// <param name="index">Index of point that should be removed</param>
        ///
        public void Remove(int index)
        {
            gpx11.wptType[] tmp = m_track.trkseg[CurrentSegment].trkpt;
            // The array is handed over by ref and stored back, because resizing can produce a new
            // array instance.
            Utilities.RemoveElementFromArray(ref tmp, index);
            m_track.trkseg[CurrentSegment].trkpt = tmp;
        }

        /// <summary>
        /// Adds point to end of path
        /// </summary>
        /// <param name="p">Point that should be added</param>
        public void Add(Point p)
        {
            gpx11.wptType[] tmp = m_track.trkseg[CurrentSegment].trkpt;
            // The old length is captured before growing, because it becomes the index of the new
            // last slot.
            int old_size = tmp.Length;
            Utilities.IncreaseArraySize(ref tmp);
            m_track.trkseg[CurrentSegment].trkpt = tmp;

            m_track.trkseg[CurrentSegment].trkpt[old_size] = new gpx11.wptType();
            m_track.trkseg[CurrentSegment].trkpt[old_size].lon = (decimal)p.x;
            m_track.trkseg[CurrentSegment].trkpt[old_size].lat = (decimal)p.y;
            m_track.trkseg[CurrentSegment].trkpt[old_size].ele = (decimal)p.z;
            m_track.trkseg[CurrentSegment].trkpt[old_size].eleSpecified = true;
            m_track.trkseg[CurrentSegment].trkpt[old_size].time = p.Time;
            // Unlike Set and the indexed Add, this overload records time and marks it for output.
            m_track.trkseg[CurrentSegment].trkpt[old_size].timeSpecified = true;
        }

        /// <summary>
        /// Adds point to particular index
        /// </summary>
        /// <param name="index">The index before which the point is added</param>
        /// <param name="p">Point that will be added</param>
        public void Add(int index, Point p)
        {
            gpx11.wptType[] tmp = m_track.trkseg[CurrentSegment].trkpt;
            // The resized array gets a free slot at index, which the lines below fill in.
            Utilities.IncreaseArraySize(ref tmp, index);
            m_track.trkseg[CurrentSegment].trkpt = tmp;

            m_track.trkseg[CurrentSegment].trkpt[index] = new gpx11.wptType();
            m_track.trkseg[CurrentSegment].trkpt[index].lon = (decimal)p.x;
            m_track.trkseg[CurrentSegment].trkpt[index].lat = (decimal)p.y;
            m_track.trkseg[CurrentSegment].trkpt[index].ele = (decimal)p.z;
            m_track.trkseg[CurrentSegment].trkpt[index].eleSpecified = true;
        }

        /// <summary>
        /// GPX 1.1 Version
        /// </summary>
        public GPX.Version Version
        {
            get
            {
                return GPX.Version.Version11;
            }
        }

        /// <summary>
        /// Returns all stored extensions
        /// </summary>
        public Dictionary<string, string> Extensions
        {
            get
            {
                if (m_track.extensions == null)
                {
                    return new Dictionary<string, string>();
                }
                else
                {
                    // Extension elements are turned into a dictionary each time this is read. A
                    // track with no extensions gives an empty dictionary.
                    return Utilities.ParseExtensions(m_track.extensions.Any);
                }
            }
        }
    }
}
