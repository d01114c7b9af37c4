/*
 * Adapts the version 1.0 and version 1.1 GPX schema models to the library's Waypoints and Route
 * interfaces, so callers read and edit points as Point values instead of generated serializer
 * classes. Each wrapper keeps the generated object it was built with and edits that object in
 * place, so GetInnerData hands back the same object with every change applied. Reads copy the
 * stored coordinates, elevation, name, description, time and, for waypoints, symbol into a new
 * Point. Writes build a fresh generated point from a Point. Point arrays are resized through the
 * Utilities helpers, and each result is stored back into the wrapped object.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace GPX
{

    /// <summary>
    /// Presents the wpt array of a version 1.1 gpx document as a point collection; the document's
    /// own name and description are kept in its metadata element.
    /// </summary>
    internal class Waypoint11 : Waypoints
    {
		/// <summary>
		/// The wrapped document is shared with whoever passed it in, so every edit made here is
		/// visible through that caller's reference too.
		/// </summary>
		protected gpx11.gpxType m_waypoints;
		 
		public Waypoint11(gpx11.gpxType waypoints)
		{
			m_waypoints = waypoints;
		}

    	/// <summary>
    	/// Returns the wrapped document itself rather than a copy, so it carries every edit made
    	/// through this wrapper.
    	/// </summary>
    	public gpx11.gpxType GetInnerData() 
		{ 
			return m_waypoints; 
		}


		public string Description
		{
			get
			{
				// The getter also creates an empty metadata element when none exists, so merely
				// reading Description or Name adds metadata to the document.
				if(m_waypoints.metadata == null)
				{
					m_waypoints.metadata = new gpx11.metadataType();
				}
				return m_waypoints.metadata.desc;
			}
			set
			{
				// The setter creates the metadata element first when it is missing, so the
				// assigned value always has somewhere to go.
				if(m_waypoints.metadata == null)
				{
					m_waypoints.metadata = new gpx11.metadataType();
				}
				m_waypoints.metadata.desc = value;
			}
		}
		/// <summary>
		/// Uses the same lazy creation of metadata as Description, applied to the metadata name.
		/// </summary>
		public string Name
		{
			get
			{
				if(m_waypoints.metadata == null)
				{
					m_waypoints.metadata = new gpx11.metadataType();
				}
				return m_waypoints.metadata.name;
			}
			set
			{
				if(m_waypoints.metadata == null)
				{
					m_waypoints.metadata = new gpx11.metadataType();
				}
				m_waypoints.metadata.name = value;
			}
		}

        #region PointCollection implementation
        /// <summary>
        /// A document without a wpt array counts as empty instead of throwing.
        /// </summary>
        public int Length
        {
            get
            {
                if (m_waypoints.wpt != null)
                    return m_waypoints.wpt.Length;
                else
                    return 0;
            }
        }

        public Point this[int indx]
        {
            get
            {
                // size stays 0 when the array is missing, so every index is rejected with
                // InvalidOperationException rather than reaching a null array.
                int size = 0;
                if (m_waypoints.wpt != null)
                    size = m_waypoints.wpt.Length;

                if (indx < 0 || indx >= size)
                    throw new System.InvalidOperationException("Index out of bounds");
                // The decimal values are cast to double and copied into a new Point. Changing that
                // Point does not change the document; use Set to write a point back.
                Point p = new Point((double)m_waypoints.wpt[indx].lon, (double)m_waypoints.wpt[indx].lat, (double)m_waypoints.wpt[indx].ele,
                        m_waypoints.wpt[indx].name, m_waypoints.wpt[indx].desc, m_waypoints.wpt[indx].time, m_waypoints.wpt[indx].sym);
                return p;
            }
        }

        #region IEnumerable<Point> Members

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        /// <summary>
        /// Yields one new Point per element, in array order, and yields nothing when the array is
        /// missing. The loop rereads wpt at each step, so an Add or Remove during enumeration
        /// changes what the later steps see.
        /// </summary>
        public IEnumerator<Point> GetEnumerator()
        {
            if (m_waypoints.wpt != null)
            {
                for (int i = 0; i < m_waypoints.wpt.Length; i++)
                {
                    Point p = new Point((double)m_waypoints.wpt[i].lon, (double)m_waypoints.wpt[i].lat, (double)m_waypoints.wpt[i].ele,
                        m_waypoints.wpt[i].name, m_waypoints.wpt[i].desc, m_waypoints.wpt[i].time, m_waypoints.wpt[i].sym);

                    yield return p;
                }
            }
        }

        #endregion


        /// <summary>
        /// Set builds a fresh point, so any field not copied here, such as the extensions of the
        /// old point, is dropped.
        /// </summary>
        public void Set(int indx, Point p)
        {
            // Only existing slots can be replaced; the index must run from 0 to Length minus 1.
            if (indx < 0 || indx >= m_waypoints.wpt.Length)
                throw new System.InvalidOperationException("Index out of bounds");
            m_waypoints.wpt[indx] = new gpx11.wptType();
            m_waypoints.wpt[indx].lon = (decimal)p.x;
            m_waypoints.wpt[indx].lat = (decimal)p.y;
            m_waypoints.wpt[indx].ele = (decimal)p.z;
            m_waypoints.wpt[indx].eleSpecified = true;
            m_waypoints.wpt[indx].sym = p.Symbol;
            m_waypoints.wpt[indx].name = p.Name;
            m_waypoints.wpt[indx].desc = p.Description;
            // A default DateTime means the point has no time, and then the fresh wptType keeps its
            // time fields unset.
            if (p.Time != default(DateTime))
            {
                m_waypoints.wpt[indx].time = p.Time;
                m_waypoints.wpt[indx].timeSpecified = true;
            }
        }

        /// <summary>
        /// The helper works on a local reference passed by ref, and the resulting array is stored
        /// back into wpt afterwards. Without that write-back the document would keep the old array.
        /// </summary>
        public void Remove(int index)
        {
            gpx11.wptType[] newWpts = m_waypoints.wpt;

            Utilities.RemoveElementFromArray<gpx11.wptType>(ref newWpts, index);

            m_waypoints.wpt = newWpts;
        }
        /// <summary>
        /// Appends by delegating to Add(int, Point) with the current length as the position. For
        /// example, with 3 points the new one is placed at index 3.
        /// </summary>
        public void Add(Point p)
        {
            // A missing array is first replaced by an empty one, so the first point goes to index 0.
            if (m_waypoints.wpt == null)
                m_waypoints.wpt = new gpx11.wptType[0];

            gpx11.wptType[] newWpts = m_waypoints.wpt;
            
            int oldLen = newWpts.Length;

            Add(oldLen, p);
        }
        

        /// <summary>
        /// Inserts p at index. The local array is passed by ref together with the position, the
        /// helper's result is stored back into wpt, and only then is the slot at index filled from
        /// p.
        /// </summary>
        public void Add(int index, Point p)
        {
            if (m_waypoints.wpt == null)
                m_waypoints.wpt = new gpx11.wptType[0];

            gpx11.wptType[] newWpts = m_waypoints.wpt;

            Utilities.IncreaseArraySize<gpx11.wptType>(ref newWpts, index);
            
            m_waypoints.wpt = newWpts;

            // The slot is overwritten with a new wptType, so nothing the helper left there
            // survives.
            m_waypoints.wpt[index] = new gpx11.wptType();
            m_waypoints.wpt[index].lon = (decimal)p.x;
            m_waypoints.wpt[index].lat = (decimal)p.y;
            

            // Elevation is stored only when the point has one; otherwise eleSpecified is cleared
            // so ele counts as absent.
            if (p.HasElevation)
            {
                m_waypoints.wpt[index].ele = (decimal)p.z;
                m_waypoints.wpt[index].eleSpecified = true;
            }
            else
            {
                m_waypoints.wpt[index].eleSpecified = false;
            }
            m_waypoints.wpt[index].desc = p.Description;
            m_waypoints.wpt[index].name = p.Name;
            // Time follows the same default-DateTime rule as Set, but here timeSpecified is also
            // cleared explicitly when p has no time.
            if (p.Time != default(DateTime))
            {
                m_waypoints.wpt[index].time = p.Time;
                m_waypoints.wpt[index].timeSpecified = true;
            }
            else
            {
                m_waypoints.wpt[index].timeSpecified = false;
            }
        }

        #endregion


        #region PointCollection implementation
        /// <summary>
        /// Reports which schema version backs this collection.
        /// </summary>
        public Version Version { get { return Version.Version11; } }
        #endregion

        #region Waypoints implementation
        public Dictionary<string, string> Extensions
        {
            // extensions are per-point, so iterate through the list looking for an entry with an extension
            get
            {
                // Merges the parsed extensions of every point that has an extensions element into
                // one dictionary, in array order. A repeated key replaces the earlier value: point
                // 0 with a=1 and point 2 with a=5 give a=5.
                if (m_waypoints.wpt != null && m_waypoints.wpt.Length > 0)
                {
                    Dictionary<string, string> retVal = new Dictionary<string, string>();
                    foreach (gpx11.wptType pt in m_waypoints.wpt)
                    {
                        if (pt.extensions != null)
                        {
                            Dictionary<string, string> newVals = Utilities.ParseExtensions(pt.extensions.Any);
                            foreach (KeyValuePair<string, string> kvp in newVals)
                            {
                                retVal[kvp.Key] = kvp.Value;
                            }
                        }
                    }
                    return retVal;
                }
                // Returned when there is no wpt array or it is empty. Both paths build a new
                // dictionary on each call, so editing the result does not touch the document.
                return new Dictionary<string, string>();
            }
        }
        #endregion
    }

    /// <summary>
    /// Version 1.0 counterpart of Waypoint11. Here the name and description sit directly on the gpx
    /// root, so no element has to be created before they are read or set.
    /// </summary>
    internal class Waypoint10 : Waypoints
    {
		protected gpx10.gpx m_waypoints;
		 
		public Waypoint10(gpx10.gpx waypoints)
		{
			m_waypoints = waypoints;
		}

		/// <summary>
		/// Returns the wrapped root object itself, carrying all edits made through this wrapper.
		/// </summary>
		public gpx10.gpx GetInnerData() 
		{ 
			return m_waypoints; 
		}


		public string Description
		{
			get
			{
				// Returns the stored value as is, so a missing description comes back as null, not
				// as an empty string.
				return m_waypoints.desc;
			}
			set
			{
				m_waypoints.desc = value;
			}
		}
		public string Name
		{
			get
			{
                // Like Description, a missing name is returned as null.
                return m_waypoints.name;
			}
			set
			{
				m_waypoints.name = value;
			}
		}
		#region PointCollection implementation
		public int Length
		{
			get
			{
                // As in the version 1.1 wrapper, a missing wpt array counts as zero points.
                if (m_waypoints.wpt != null)
                    return m_waypoints.wpt.Length;
                else
                    return 0;
			}
		}

		public Point this[int indx]
		{
			get 
			{
                // A missing array leaves size at 0, so any index fails the check below.
                int size = 0;

                if (m_waypoints.wpt != null)
                    size = m_waypoints.wpt.Length;

				if( indx < 0 || indx >= size)
					throw new System.InvalidOperationException("Index out of bounds");
                // Copies the stored values, symbol included, into a new Point that is detached
                // from the document.
                Point p = new Point((double)m_waypoints.wpt[indx].lon, (double)m_waypoints.wpt[indx].lat, (double)m_waypoints.wpt[indx].ele,
                        m_waypoints.wpt[indx].name, m_waypoints.wpt[indx].desc, m_waypoints.wpt[indx].time, m_waypoints.wpt[indx].sym);
                return p;
			}
		}

		#region IEnumerable<Point> Members

		IEnumerator IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}

		/// <summary>
		/// Yields a new Point per element in array order, and yields nothing for a missing array;
		/// wpt is reread at each step.
		/// </summary>
		public IEnumerator<Point> GetEnumerator()
		{
            if (m_waypoints.wpt != null)
            {
                for (int i = 0; i < m_waypoints.wpt.Length; i++)
                {
                    Point p = new Point((double)m_waypoints.wpt[i].lon, (double)m_waypoints.wpt[i].lat, (double)m_waypoints.wpt[i].ele,
                        m_waypoints.wpt[i].name, m_waypoints.wpt[i].desc, m_waypoints.wpt[i].time, m_waypoints.wpt[i].sym);

                    yield return p;
                }
            }
		}

		#endregion


		/// <summary>
		/// Replaces the element with a new gpxWpt built from p, so only the fields copied below are
		/// kept. Time is set only when p has a non-default one.
		/// </summary>
		public void Set(int indx, Point p)
		{   
            if (indx < 0 || indx >= m_waypoints.wpt.Length)
                throw new System.InvalidOperationException("Index out of bounds");
            m_waypoints.wpt[indx] = new gpx10.gpxWpt();
            m_waypoints.wpt[indx].lon = (decimal)p.x;
            m_waypoints.wpt[indx].lat = (decimal)p.y;
            m_waypoints.wpt[indx].ele = (decimal)p.z;
            m_waypoints.wpt[indx].eleSpecified = true;
            m_waypoints.wpt[indx].name = p.Name;
            m_waypoints.wpt[indx].desc = p.Description;
            if (p.Time != default(DateTime))
            {
                m_waypoints.wpt[indx].time = p.Time;
                m_waypoints.wpt[indx].timeSpecified = true;
            }
		}
		
		/// <summary>
		/// The resized array comes back through the ref local and must be stored into wpt, or the
		/// removal would not reach the document.
		/// </summary>
		public void Remove(int index)
		{
            gpx10.gpxWpt[] newWpts = m_waypoints.wpt;

            Utilities.RemoveElementFromArray<gpx10.gpxWpt>(ref newWpts, index);
		
			m_waypoints.wpt = newWpts;
		}
		public void Add(Point p)
		{
            // As in the version 1.1 wrapper, a missing point array starts empty and the new point
            // goes after the last one.
            if (m_waypoints.wpt == null)
                m_waypoints.wpt = new gpx10.gpxWpt[0];
            Add(m_waypoints.wpt.Length, p);
		}

		/// <summary>
		/// Inserts at index after the helper has been given the local array and the position, then
		/// fills the slot with a new gpxWpt. Elevation is written and marked present for every
		/// point, while time is written only when p has one.
		/// </summary>
		public void Add(int index, Point p)
		{
            if (m_waypoints.wpt == null)
                m_waypoints.wpt = new gpx10.gpxWpt[0];
            gpx10.gpxWpt[] newWpts = m_waypoints.wpt;

            Utilities.IncreaseArraySize<gpx10.gpxWpt>(ref newWpts, index);
            m_waypoints.wpt = newWpts;

            m_waypoints.wpt[index] = new gpx10.gpxWpt();
            m_waypoints.wpt[index].lon = (decimal)p.x;
            m_waypoints.wpt[index].lat = (decimal)p.y;
            m_waypoints.wpt[index].ele = (decimal)p.z;
            m_waypoints.wpt[index].eleSpecified = true;
            m_waypoints.wpt[index].name = p.Name;
            m_waypoints.wpt[index].desc = p.Description;
            if (p.Time != default(DateTime))
            {
                m_waypoints.wpt[index].time = p.Time;
                m_waypoints.wpt[index].timeSpecified = true;
            }
		}

		#endregion

		#region PointCollection implementation
		public Version Version { get { return Version.Version10; } }
		#endregion


		#region Waypoints implementation
		/// <summary>
		/// Returns the extensions of the first point whose parsed dictionary is not empty, instead
		/// of a merge. If point 1 has a=1 and point 3 has b=2, only a=1 comes back. Each point's
		/// Any content goes straight to ParseExtensions.
		/// </summary>
		public Dictionary<string, string> Extensions
		{
			// extensions are per-point, so iterate through the list looking for an entry with an extension

			get
			{
				if (m_waypoints.wpt != null && m_waypoints.wpt.Length > 0)
				{
					foreach (gpx10.gpxWpt pt in m_waypoints.wpt)
					{
						Dictionary<string, string> retVal = Utilities.ParseExtensions(pt.Any);
						if (retVal.Count > 0)
						{
							return retVal;
						}
					}
				}
				// Reached when there are no points or none of them yields any extensions; a new
				// empty dictionary is returned each time.
				return new Dictionary<string, string>();
			}
		}
		#endregion
	}

    /// <summary>
    /// Wraps a version 1.1 rte element whose points are wptType values in rtept. Points are read
    /// without a symbol, and the writers copy only coordinates, elevation, name and description.
    /// </summary>
    internal class Route11 : Route
    {
        /// <summary>
        /// The wrapped route is shared with the caller, and all edits go to it directly.
        /// </summary>
        protected gpx11.rteType m_route;

        public Route11(gpx11.rteType route)
        {
            m_route = route;
        }

        public gpx11.rteType GetInnerData()
        {
            return m_route;
        }

        public string Name
        {
            get
            {
                // A missing name is returned as an empty string, unlike the waypoint wrappers,
                // which return null.
                if (m_route.name != null)
                    return m_route.name;
                else
                    return "";
            }
            set
            {
                m_route.name = value;
            }
        }

        public string Description
        {
            get
            {
                // A missing description is likewise turned into an empty string.
                if (m_route.desc != null)
                    return m_route.desc;
                else
                    return "";
            }
            set
            {
                m_route.desc = value;
            }
        }

        public int Length
        {
            get
            {
                // A route without a point array has no points.
                if (m_route.rtept != null)
                    return m_route.rtept.Length;
                else
                    return 0;
            }
        }

        public Point this[int indx]
        {
            get
            {
                if (indx < 0 || indx >= m_route.rtept.Length)
                    throw new System.InvalidOperationException("Index out of bounds");

                // Only six values are passed, so these Points carry time but no symbol.
                Point p = new Point((double)m_route.rtept[indx].lon, (double)m_route.rtept[indx].lat, (double)m_route.rtept[indx].ele, m_route.rtept[indx].name,
                    m_route.rtept[indx].desc, m_route.rtept[indx].time);
                return p;
            }
        }

        #region IEnumerable<Point> Members

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        /// <summary>
        /// Yields a new Point per route point in order, and yields nothing when rtept is missing.
        /// </summary>
        public IEnumerator<Point> GetEnumerator()
        {
            if (m_route.rtept != null)
            {
                for (int i = 0; i < m_route.rtept.Length; i++)
                {
                    Point p = new Point((double)m_route.rtept[i].lon, (double)m_route.rtept[i].lat, (double)m_route.rtept[i].ele, m_route.rtept[i].name,
                    m_route.rtept[i].desc, m_route.rtept[i].time);

                    yield return p;
                }
            }
        }

        #endregion


        /// <summary>
        /// Replaces the element with a new wptType, so any time or other field of the old route
        /// point is dropped, and elevation is marked present.
        /// </summary>
        public void Set(int indx, Point p)
        {
            if (indx < 0 || indx >= m_route.rtept.Length)
                throw new System.InvalidOperationException("Index out of bounds");
            m_route.rtept[indx] = new gpx11.wptType();
            m_route.rtept[indx].lon = (decimal)p.x;
            m_route.rtept[indx].lat = (decimal)p.y;
            m_route.rtept[indx].ele = (decimal)p.z;
            m_route.rtept[indx].eleSpecified = true;
            m_route.rtept[indx].name = p.Name;
            m_route.rtept[indx].desc = p.Description;
        }

        /// <summary>
        /// The array returned by the helper through the ref local is stored back so the route sees
        /// the removal.
        /// </summary>
        public void Remove(int index)
        {
            gpx11.wptType[] newPts = m_route.rtept;

            Utilities.RemoveElementFromArray<gpx11.wptType>(ref newPts, index);
            m_route.rtept = newPts;
        }
        
        /// <summary>
        /// Unlike the waypoint wrappers, appending does not go through Add(int, Point). The
        /// one-argument helper makes room at the end, and the slot at oldLen is filled. For
        /// example, with 2 points the new one lands at index 2.
        /// </summary>
        public void Add(Point p)
        {
            // A missing point array starts empty.
            if (m_route.rtept == null)
                m_route.rtept = new gpx11.wptType[0];
            gpx11.wptType[] newPts = m_route.rtept;
            // oldLen has to be taken before the resize, because it is the index of the new slot
            // afterwards.
            int oldLen = newPts.Length;
            
            Utilities.IncreaseArraySize<gpx11.wptType>(ref newPts);

            m_route.rtept = newPts;

            m_route.rtept[oldLen] = new gpx11.wptType();
            m_route.rtept[oldLen].lon = (decimal)p.x;
            m_route.rtept[oldLen].lat = (decimal)p.y;
            m_route.rtept[oldLen].ele = (decimal)p.z;
            m_route.rtept[oldLen].eleSpecified = true;
            m_route.rtept[oldLen].name = p.Name;
            m_route.rtept[oldLen].desc = p.Description;
        }

        /// <summary>
        /// Inserts at index: the helper receives the local array and the position, the result is
        /// stored back, and then a new wptType built from p fills that slot.
        /// </summary>
        public void Add(int index, Point p)
        {
            if (m_route.rtept == null)
                m_route.rtept = new gpx11.wptType[0];
            gpx11.wptType[] newPts = m_route.rtept;

            Utilities.IncreaseArraySize<gpx11.wptType>(ref newPts, index);
            m_route.rtept = newPts;

            m_route.rtept[index] = new gpx11.wptType();
            m_route.rtept[index].lon = (decimal)p.x;
            m_route.rtept[index].lat = (decimal)p.y;
            m_route.rtept[index].ele = (decimal)p.z;
            m_route.rtept[index].eleSpecified = true;
            m_route.rtept[index].name = p.Name;
            m_route.rtept[index].desc = p.Description;
        }

        #region PointCollection implementation
        /// <summary>
        /// Reports the schema version of this route.
        /// </summary>
        public Version Version { get { return Version.Version11; } }
        #endregion
    }

    /// <summary>
    /// Version 1.0 counterpart of Route11. It stores points as gpxRteRtept elements in the route's
    /// rtept array and follows the same steps member by member.
    /// </summary>
    internal class Route10 : Route
    {
        /// <summary>
        /// The wrapped route element is edited in place and returned by GetInnerData.
        /// </summary>
        protected gpx10.gpxRte m_route;

        public Route10(gpx10.gpxRte route)
        {
            m_route = route;
        }

        public gpx10.gpxRte GetInnerData()
        {
            return m_route;
        }

        public string Description
        {
            get
            {
                // A null description is returned as an empty string.
                if (m_route.desc != null)
                    return m_route.desc;
                else
                    return "";
            }
            set
            {
                m_route.desc = value;
            }
        }


        public string Name
        {
            get
            {
                // A null name is returned as an empty string.
                if (m_route.name != null)
                    return m_route.name;
                else
                    return "";
            }
            set
            {
                m_route.name = value;
            }
        }

        public int Length
        {
            get
            {
                // A route without a point array has no points.
                if (m_route.rtept != null)
                    return m_route.rtept.Length;
                else
                    return 0;
            }
        }

        public Point this[int indx]
        {
            get
            {
                if (indx < 0 || indx >= m_route.rtept.Length)
                    throw new System.InvalidOperationException("Index out of bounds");

                // Builds a detached Point from the stored values, with time and without a symbol.
                Point p = new Point((double)m_route.rtept[indx].lon, (double)m_route.rtept[indx].lat, (double)m_route.rtept[indx].ele, m_route.rtept[indx].name,
                    m_route.rtept[indx].desc, m_route.rtept[indx].time);
                return p;
            }
        }

        #region IEnumerable<Point> Members

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        /// <summary>
        /// Yields a new Point per route point in array order, and nothing when rtept is missing.
        /// </summary>
        public IEnumerator<Point> GetEnumerator()
        {
            if (m_route.rtept != null)
            {
                for (int i = 0; i < m_route.rtept.Length; i++)
                {
                    Point p = new Point((double)m_route.rtept[i].lon, (double)m_route.rtept[i].lat, (double)m_route.rtept[i].ele, m_route.rtept[i].name,
                    m_route.rtept[i].desc, m_route.rtept[i].time);

                    yield return p;
                }
            }
        }

        #endregion


        /// <summary>
        /// Overwrites the slot with a new gpxRteRtept, so fields not copied below, such as time,
        /// are lost.
        /// </summary>
        public void Set(int indx, Point p)
        {
            if (indx < 0 || indx >= m_route.rtept.Length)
                throw new System.InvalidOperationException("Index out of bounds");
            m_route.rtept[indx] = new gpx10.gpxRteRtept();
            m_route.rtept[indx].lon = (decimal)p.x;
            m_route.rtept[indx].lat = (decimal)p.y;
            m_route.rtept[indx].ele = (decimal)p.z;
            m_route.rtept[indx].eleSpecified = true;
            m_route.rtept[indx].name = p.Name;
            m_route.rtept[indx].desc = p.Description;
        }

        /// <summary>
        /// The helper's result comes back through the ref local and is written into rtept.
        /// </summary>
        public void Remove(int index)
        {
            gpx10.gpxRteRtept[] newPts = m_route.rtept;

            Utilities.RemoveElementFromArray<gpx10.gpxRteRtept>(ref newPts, index);
            m_route.rtept = newPts;
        }

        /// <summary>
        /// Appends after the one-argument helper has resized the array, filling the slot at the old
        /// length.
        /// </summary>
        public void Add(Point p)
        {
            // As with version 1.1 routes, a missing point array starts empty.
            if (m_route.rtept == null)
                m_route.rtept = new gpx10.gpxRteRtept[0];
            gpx10.gpxRteRtept[] newPts = m_route.rtept;
            int oldLen = newPts.Length;

            Utilities.IncreaseArraySize<gpx10.gpxRteRtept>(ref newPts);

            m_route.rtept = newPts;

            m_route.rtept[oldLen] = new gpx10.gpxRteRtept();
            m_route.rtept[oldLen].lon = (decimal)p.x;
            m_route.rtept[oldLen].lat = (decimal)p.y;
            m_route.rtept[oldLen].ele = (decimal)p.z;
            m_route.rtept[oldLen].eleSpecified = true;
            m_route.rtept[oldLen].name = p.Name;
            m_route.rtept[oldLen].desc = p.Description;
        }

        /// <summary>
        /// Inserts at index through the helper, stores the array back, then fills the slot from p
        /// with elevation marked present.
        /// </summary>
        public void Add(int index, Point p)
        {
            if (m_route.rtept == null)
                m_route.rtept = new gpx10.gpxRteRtept[0];
            gpx10.gpxRteRtept[] newPts = m_route.rtept;

            Utilities.IncreaseArraySize<gpx10.gpxRteRtept>(ref newPts, index);
            m_route.rtept = newPts;

            m_route.rtept[index] = new gpx10.gpxRteRtept();
            m_route.rtept[index].lon = (decimal)p.x;
            m_route.rtept[index].lat = (decimal)p.y;
            m_route.rtept[index].ele = (decimal)p.z;
            m_route.rtept[index].eleSpecified = true;
            m_route.rtept[index].name = p.Name;
            m_route.rtept[index].desc = p.Description;
        }

        #region PointCollection implementation
        /// <summary>
        /// Reports the schema version of this route.
        /// </summary>
        public Version Version { get { return Version.Version10; } }
        #endregion
    }
}
