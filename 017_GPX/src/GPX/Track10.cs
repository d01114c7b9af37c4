using System;
using System.Collections.Generic;
using gpx10;
using System.Collections;

namespace GPX
{
    /// <summary>
    /// Wraps a deserialized track and edits it in place. Here trkseg holds points directly, so the
    /// whole track is treated as one segment.
    /// </summary>
    class Track10: Track, PointCollection
    {
        /// <summary>
        /// Inner representation of track
        /// </summary>
        protected gpx10.gpxTrk m_track;

        // current segment
        private int m_currentSegment = new int();

        // constructors
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="track">GPX 1.0 track</param>
        public Track10(gpx10.gpxTrk track, List<GPXFile.Error> errors)
        {
            // optionally fix the track if needed
            if (errors != null)
                Fix(track, errors);

            // The track is stored after Fix has run, so only the cleaned point array is seen when
            // an error list was given.
            m_track = track;
            m_currentSegment = 0;
        }

        // fixing
        /// <summary>
        /// GPX track might not be valid, so we verify it and possibly fix it to at least partially valid.
        /// It happens that there are tracks without points, even if uncommon.
        /// </summary>
        /// <param name="track"></param>
        protected void Fix(gpx10.gpxTrk track, List<GPXFile.Error> errors)
        {
            // This collects the non-null points that are kept. Despite the name trkseg, its items
            // are individual points.
            List<gpx10.gpxTrkTrksegTrkpt> corrected = new List<gpxTrkTrksegTrkpt>();

            // A missing point array becomes an empty one, so Length returns 0 instead of failing.
            if (track.trkseg == null)
            {
                errors.Add(GPXFile.Error.EmptyTrack);
                track.trkseg = corrected.ToArray();
                return;
            }

            bool fixNeeded = false;

            // At most every point is kept, so the list never has to grow beyond the original
            // count.
            corrected.Capacity = track.trkseg.Length;
            foreach (gpx10.gpxTrkTrksegTrkpt n_trkseg in track.trkseg)
            {
                // empty checking
                if (n_trkseg == null)
                {
                    // The error list is never null here, because the constructor only calls Fix
                    // when one was given.
                    if (errors != null)
                        errors.Add(GPXFile.Error.EmptyTrack);
                    fixNeeded = true;
                    continue;
                }
                // Only null entries are dropped here. There is no minimum point count, so a track
                // with 0 or 1 point is kept.
                corrected.Add(n_trkseg);
            }

            // apply fixes
            if (fixNeeded)
            {
                // The array is only replaced when an entry was dropped. Otherwise the deserialized
                // array is left as it was.
                track.trkseg = corrected.ToArray();
            }
        }

        /// <summary>
        /// Only for saving
        /// </summary>
        /// <returns></returns>
        public gpx10.gpxTrk GetInnerData()
        {
            // This returns the live object, not a copy, so edits made here reach what gets saved.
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
        /// GPX 1.0 do not have multiple segments in tracks
        /// </summary>
        public int SegmentCount
        {
            get
            {
                return 1;
            }
        }

        /// <summary>
        /// GPX1.0 has only one track segment
        /// </summary>
        public int CurrentSegment
        {
            get
            {
                return m_currentSegment;
            }

            set
            {
                // Any value written is ignored, so the selection always stays at 0.
                m_currentSegment = 0;
            }
        }

        /// <summary>
        /// Number of points in track
        /// </summary>
        public int Length
        {
            get
            {
                return m_track.trkseg.Length;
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
                if (indx < 0 || indx >= m_track.trkseg.Length)
                    throw new InvalidOperationException("Index out of bounds");

                // Coordinates and elevation are stored as decimal and converted to double here.
                Point p = new Point((double)m_track.trkseg[indx].lon,
                                            (double)m_track.trkseg[indx].lat,
                                            (double)m_track.trkseg[indx].ele,
                                            m_track.trkseg[indx].name,
                                            m_track.trkseg[indx].desc,
                                            m_track.trkseg[indx].time);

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
            // The length is read again on every pass, so changes made during enumeration change
            // how far the loop runs.
            for (int i = 0; i < m_track.trkseg.Length; i += 1)
            {
                Point p = new Point((double)m_track.trkseg[i].lon,
                                            (double)m_track.trkseg[i].lat,
                                            (double)m_track.trkseg[i].ele,
                                            m_track.trkseg[i].name,
                                            m_track.trkseg[i].desc,
                                            m_track.trkseg[i].time);
                yield return p;
            }
        }

        #endregion

        // ---------- methods ---------

        /// <summary>
        /// Changes existing point
        /// </summary>
        /// <param name="indx">On which index</param>
        /// <param name="p">New point</param>
        public void Set(int indx, Point p)
        {
            if (indx < 0 || indx >= m_track.trkseg.Length)
                throw new InvalidOperationException("Index out of bounds");

            // A fresh point replaces the old one, so its name, description and time are lost.
            m_track.trkseg[indx] = new gpx10.gpxTrkTrksegTrkpt();
            m_track.trkseg[indx].lon = (decimal)p.x;
            m_track.trkseg[indx].lat = (decimal)p.y;
            m_track.trkseg[indx].ele = (decimal)p.z;
            // Without this flag the serializer leaves out the ele element.
            m_track.trkseg[indx].eleSpecified = true;

            // no time assignment for now!
        }

        /// <summary>
        /// Removes point on index
        /// </summary>
        /// <param name="index">Index of point that should be removed</param>
        ///
        public void Remove(int index)
        {
            gpx10.gpxTrkTrksegTrkpt[] tmp = m_track.trkseg;
            // The array is passed by ref and stored back, because resizing can produce a new
            // array.
            Utilities.RemoveElementFromArray(ref tmp, index);
            m_track.trkseg = tmp;
        }

        /// <summary>
        /// Adds point to end of path
        /// </summary>
        /// <param name="p">Point that should be added</param>
        public void Add(Point p)
        {
            gpx10.gpxTrkTrksegTrkpt[] tmp = m_track.trkseg;
            // The old length becomes the index of the appended slot.
            int old_size = tmp.Length;
            Utilities.IncreaseArraySize(ref tmp);
            m_track.trkseg = tmp;

            m_track.trkseg[old_size] = new gpx10.gpxTrkTrksegTrkpt();
            m_track.trkseg[old_size].lon = (decimal)p.x;
            m_track.trkseg[old_size].lat = (decimal)p.y;
            m_track.trkseg[old_size].ele = (decimal)p.z;
            // No time is set here, unlike the 1.1 append.
            m_track.trkseg[old_size].eleSpecified = true;
        }

        /// <summary>
        /// Adds point to particular index
        /// </summary>
        /// <param name="index">The index before which the point is added</param>
        /// <param name="p">Point that will be added</param>
        public void Add(int index, Point p)
        {
            gpx10.gpxTrkTrksegTrkpt[] tmp = m_track.trkseg;
            // A free slot is opened at index and filled in below.
            Utilities.IncreaseArraySize(ref tmp, index);
            m_track.trkseg = tmp;

            m_track.trkseg[index] = new gpx10.gpxTrkTrksegTrkpt();
            m_track.trkseg[index].lon = (decimal)p.x;
            m_track.trkseg[index].lat = (decimal)p.y;
            m_track.trkseg[index].ele = (decimal)p.z;
            m_track.trkseg[index].eleSpecified = true;
        }


        /// <summary>
        /// GPX 1.0 Version
        /// </summary>
        public GPX.Version Version
        {
            get
            {
                return GPX.Version.Version10;
            }
        }

        /// <summary>
        /// Returns all stored extensions
        /// </summary>
        public Dictionary<string, string> Extensions
        {
            get
            {
                // Extension elements are read directly from the track's Any elements, and no null
                // check is made first.
                return Utilities.ParseExtensions(m_track.Any);
            }
        }
    }
}
