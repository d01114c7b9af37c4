/*
 * Reads, checks, edits and writes GPX data in either the 1.0 or the 1.1 schema. One deserialized
 * object graph, m_gpx10 or m_gpx11, holds the data, and Init wraps its tracks and routes in
 * version-specific wrapper objects. The stream constructor validates the input against two
 * embedded XSDs. If that fails, it drops a top-level metadata element, validates again and records
 * a complaint. It then detects the version, deserializes and calls Init. The add and remove
 * methods change the wrapper arrays and the backing arrays at the same index so the two stay
 * aligned. Point is a value type whose == compares only coordinates, and Compare relies on that to
 * match files point by point.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using System.Reflection;

using ManagedUtils;
using Kml;


namespace GPX
{
	/// <summary>
	/// Which graph is non-null decides the branch taken by nearly every member, so a file is meant
	/// to carry exactly one of m_gpx10 and m_gpx11.
	/// </summary>
	public class GPXFile 
	{
		#region structures

		/// <summary>
		/// Index i here wraps index i of the backing trk array. Init turns a null array into a
		/// zero-length one, so callers can read Length without a null check.
		/// </summary>
		protected Track[] m_tracks;
		protected Waypoints m_waypoints;
		protected Route[] m_routes;

		/// <summary>
		/// Version treats a null m_gpx10 as 1.1, and Save writes m_gpx11 whenever m_gpx10 is null.
		/// </summary>
		protected gpx10.gpx m_gpx10;
		protected gpx11.gpxType m_gpx11;

		#endregion

		#region validation

		/// <summary>
		/// Turns the InvalidDataException from Validate into false plus its message. Any other
		/// exception type still propagates to the caller.
		/// </summary>
		public static bool IsValid( Stream input, out string errorMessage )
		{
			try
			{
				Validate( input );
				errorMessage = "";
				return true;
			}
			catch ( InvalidDataException e )
			{
				errorMessage = e.Message;
				return false;
			}
		}

		/// <summary>
		/// Passes the 1.1 and 1.0 schemas, loaded from embedded resources, to the validator
		/// together. A document that fits either of them can pass.
		/// </summary>
		protected static void Validate( Stream input )
		{
			// validate xml data
			Assembly asm = Assembly.GetExecutingAssembly();

			using( Stream schemaStream = asm.GetManifestResourceStream( "GPX.gpx1.1.xsd" ) )
			{
				using( Stream schemaStream2 = asm.GetManifestResourceStream( "GPX.gpx1.0.xsd" ) )
				{
					Stream[] schemas = { schemaStream, schemaStream2 };
					XmlSchemaValidator validator = new XmlSchemaValidator();

					bool success = validator.Validate( input, schemas );

					if( !success )
					{
						StringBuilder sb = new StringBuilder();

						// Puts each validator error on its own line so that all failures appear in
						// one exception message.
						foreach( string s in validator.GetErrors() )
						{
							sb.AppendLine( s );
						}


						// The collected errors are appended straight after the fixed text, with no
						// separator in between.
						throw new InvalidDataException( "Input stream is invalid" + sb.ToString() );
					}
				}
			}
		}

		#endregion


		/// <summary>
		/// Complaints collected while loading. BadMetadata means the input validated once its
		/// metadata was removed, and BadData means it still failed after that. The same list is
		/// passed to every Track10 and Track11 that Init builds.
		/// </summary>
		public enum Error
		{
			BadMetadata,
			EmptyTrack,
			OneElementTrack,
			BadData
		}
		
		protected List<Error> m_errors = new List<Error>();

		/// <summary>
		/// Builds an empty file of the requested version. An unknown version leaves both graphs
		/// null and only records a warning.
		/// </summary>
		public GPXFile( Version version )
		{
			Warnings.ResetWarnings();

			if( version == Version.Version10 )
			{
				m_gpx10 = new gpx10.gpx();
			}
			else if( version == Version.Version11 )
			{
				m_gpx11 = new gpx11.gpxType();
			}
			else
			{
                Warnings.AddWarning("Unknown gpx version");
			}

			// This must run after the graph is created, because the Creator setter writes to
			// whichever graph is non-null.
			Creator = "3D RTE";

			// Init replaces a null trk or rte with zero-length wrapper arrays, so a new file
			// starts with empty Tracks and Routes.
			Init();
		}

		/// <summary>
		/// Wraps each backing track and route in source order, so wrapper and backing indexes line
		/// up. Waypoints get a single wrapper over the whole graph.
		/// </summary>
		protected void Init()
		{
			// parse tracks
			if( m_gpx11 != null ) //1.1
			{
				if( m_gpx11.trk != null )
				{
					m_tracks = new Track[m_gpx11.trk.Length];
					int index = 0;

					foreach( gpx11.trkType track in m_gpx11.trk )
					{
						m_tracks[index] = new Track11( track, m_errors );
						index++;
					}
				}

				m_waypoints = new Waypoint11( m_gpx11 );

				if( m_gpx11.rte != null ) //1.1
				{
					m_routes = new Route11[m_gpx11.rte.Length];
					int index = 0;

					foreach( gpx11.rteType route in m_gpx11.rte )
					{
						m_routes[index] = new Route11( route );
						index++;
					}
				}
			}
			else if( m_gpx10 != null )
			{
				if( m_gpx10.trk != null ) //1.0
				{
					m_tracks = new Track[m_gpx10.trk.Length];
					int index = 0;

					foreach( gpx10.gpxTrk track in m_gpx10.trk )
					{
						m_tracks[index] = new Track10( track, m_errors );
						index++;
					}
				}

				if( m_gpx10.rte != null ) //1.0
				{
					m_routes = new Route[m_gpx10.rte.Length];
					int index = 0;

					foreach( gpx10.gpxRte route in m_gpx10.rte )
					{
						m_routes[index] = new Route10( route );
						index++;
					}
				}

				m_waypoints = new Waypoint10( m_gpx10 );
			}
			else
			{
                Warnings.AddWarning("Unknown gpx version");
			}

			// After these guards Tracks and Routes are never null, which Compare and the Add
			// methods depend on when they read Length.
			if( m_tracks == null )
			{
				m_tracks = new Track[0];
			}

			if( m_routes == null )
			{
				m_routes = new Route[0];
			}
		}

		public GPXFile( Stream input )
		{
			Warnings.ResetWarnings();
			
			string message;
			// The repair path below runs only after the first validation fails. A stream that
			// passes is read as it is.
			if( !IsValid( input, out message ) )
			{
				// try to remove metadata and load it again

				XmlDocument doc = new XmlDocument();
				// With no resolver, loading the document does not fetch external resources such as
				// a referenced DTD.
				doc.XmlResolver = null;
				doc.Load( input );

				XmlElement rootElement = doc.DocumentElement;

				// remove first level 'metadata' tag
				foreach( XmlNode el in rootElement.ChildNodes )
				{
					// Removes only the first child whose full name is metadata. The break ends the
					// loop at once, so ChildNodes is not enumerated further after the removal
					// changes it.
					if( el.Name == "metadata" )
					{
						rootElement.RemoveChild( el );
						break;
					}
				}

				// The edited document is saved to memory and rewound, so the same stream can be
				// validated and then deserialized.
				MemoryStream ms = new MemoryStream();
				doc.Save( ms );
				ms.Flush();
				ms.Position = 0;

				// Loading goes on even when the cleaned copy is still invalid. Only the complaint
				// recorded differs.
				if( !IsValid( ms, out message ) )
				{
					m_errors.Add( Error.BadData );
				}
				else
				{
					m_errors.Add( Error.BadMetadata );
				}

				// From here on the cleaned copy replaces the caller's stream.
				input = ms;
			}

			// GetVersion rewinds the stream in its finally block, so deserialization reads from
			// the start.
			Version version = GetVersion( input );

			if( version == Version.Version10 ) //1.0
			{	
				m_gpx10 = XmlUtils.DeserializeFromXml<gpx10.gpx>( input );
			}
			else if( version == Version.Version11 ) //1.1
			{
				m_gpx11 = XmlUtils.DeserializeFromXml<gpx11.gpxType>( input );
			}	
			else
			{
                Warnings.AddWarning("Unknown gpx version");
			}			

			Init();
		}

		/// <summary>
		/// Returns at the first node named gpx. A version attribute of exactly 1.0 or 1.1 decides.
		/// Otherwise the xmlns value is searched for the substrings 1/1 or 1/0, in that order. For
		/// example, version="2" with an xmlns containing 1/0 gives Version10.
		/// </summary>
		protected Version GetVersion( Stream input )
		{
			XmlReader reader = null;
			
			XmlReaderSettings settings = new XmlReaderSettings();
			try
			{
				reader = XmlReader.Create(input, settings);
			
				while( reader.Read() )
				{
					// Each node is checked by name, whatever its type. Only the first one named
					// gpx is looked at.
					reader.MoveToElement();
	
					if( reader.Name == "gpx")
					{
						string version = reader.GetAttribute( "version" );
						
						if( version == "1.0" )
						{
							return Version.Version10;
						}
						else if( version == "1.1" )
						{
							return Version.Version11;
						}
						else
						{
							string xmlns = reader.GetAttribute( "xmlns" );

							if(xmlns != null && xmlns.Contains("1/1"))
							{
								return Version.Version11;
							}
							else if(xmlns != null && xmlns.Contains("1/0"))
							{
								return Version.Version10;
							}
							else
							{
								// This InvalidDataException passes the XmlException catch below
								// unchanged. Only XML parse errors get wrapped.
								throw new InvalidDataException( "Input stream has an unsupported GPX file version" );
							}
						}
					}
				}

				throw new InvalidDataException( "Input stream has an unsupported GPX file version" );
			}
			catch( XmlException e )
			{
				// allways rethrow an XmlException as an InvalidDataException
				throw new InvalidDataException( "Input stream is invalid", e );
			}
			finally
			{
				reader.Close();

				// reset stream to enable other readers
				input.Seek( 0, SeekOrigin.Begin );
			}
		}

		/// <summary>
		/// Throws on an empty source. When file and source share a version, the raw point objects
		/// are appended to the backing wpt array. Otherwise each Point is added through the
		/// Waypoints wrapper.
		/// </summary>
		public void AddWaypoints( Waypoints w )
		{
			if( w.Length == 0 )
			{
				throw new InvalidDataException( "No waypoints" );
			}

			// The version must match on both sides. A 1.1 source added to a 1.0 file falls through
			// to the point-by-point branch.
			if( m_gpx10 != null && w.Version == Version.Version10 )
			{
				Waypoint10 ww = w as Waypoint10;
				gpx10.gpxWpt[] data = m_gpx10.wpt;

				if( data == null )
				{
					data = new gpx10.gpxWpt[0];
				}

				foreach( gpx10.gpxWpt wpt in ww.GetInnerData().wpt )
				{
					// Each call leaves one new last slot, which the next line fills. Appending n
					// points therefore resizes the array n times.
					Utilities.IncreaseArraySize( ref data );
					data[ data.Length - 1 ] = wpt;
				}

				// Written back because the resize replaced the local array reference.
				m_gpx10.wpt = data;
			}
			else if( m_gpx11 != null && w.Version == Version.Version11 )
			{
				Waypoint11 ww = w as Waypoint11;
				gpx11.wptType[] data = m_gpx11.wpt;

				if( data == null )
				{
					data = new gpx11.wptType[0];
				}

				foreach( gpx11.wptType wpt in ww.GetInnerData().wpt )
				{
					Utilities.IncreaseArraySize( ref data );
					data[ data.Length - 1 ] = wpt;
				}

				m_gpx11.wpt = data;
			}
			else
			{
				foreach( Point p in w )
				{
					this.Waypoints.Add( p );
				}
			}
		}

		public void AddTrack( Track t )
		{
			if( t.Length == 0 )
			{
				throw new InvalidDataException( "No routes" );
			}

			// The slot reserved here is filled in the matching-version branches. The else branch
			// gives it back, because AddTrack() reserves a slot of its own.
			Utilities.IncreaseArraySize( ref m_tracks );

			// Grows the backing array and fills it together with the wrapper slot reserved above,
			// so both arrays keep the same length.
			if( m_gpx10 != null && t.Version == Version.Version10 )
			{
				Track10 tt = t as Track10;
				gpx10.gpxTrk[] data = m_gpx10.trk;

				if( data == null )
				{
					data = new gpx10.gpxTrk[0];
				}

				Utilities.IncreaseArraySize( ref data );

				data[data.Length - 1] = tt.GetInnerData();
				// The caller's wrapper is stored itself, next to the raw data it returned.
				m_tracks[m_tracks.Length - 1] = t;
				m_gpx10.trk = data;
			}
			else if( m_gpx11 != null && t.Version == Version.Version11 )
			{
				Track11 tt = t as Track11;
				gpx11.trkType[] data = m_gpx11.trk;

				if( data == null )
				{
					data = new gpx11.trkType[0];
				}

				Utilities.IncreaseArraySize( ref data );

				data[data.Length - 1] = tt.GetInnerData();
				m_tracks[m_tracks.Length - 1] = t;
				m_gpx11.trk = data;
			}
			else
			{
				// Version mismatch: Tracks[Tracks.Length - 1] is now the fresh empty track from
				// AddTrack(), and the loop copies the source points into it one by one.
				Utilities.RemoveElementFromArray( ref m_tracks, m_tracks.Length - 1 );
				AddTrack();

				foreach( Point p in t )
				{
					Tracks[Tracks.Length - 1].Add( p );
				}
			}
		}

		/// <summary>
		/// Appends an empty track in the file's version. 1.0 starts with an empty trkseg array. 1.1
		/// starts with one empty segment, which gives points a container to go into.
		/// </summary>
		public void AddTrack()
		{
			Utilities.IncreaseArraySize( ref m_tracks );

			if( m_gpx10 != null )
			{
				gpx10.gpxTrk[] data = m_gpx10.trk;

				if( data == null )
				{
					data = new gpx10.gpxTrk[0];
				}

				Utilities.IncreaseArraySize( ref data );

				data[data.Length - 1] = new gpx10.gpxTrk();
				data[data.Length - 1].trkseg = new gpx10.gpxTrkTrksegTrkpt[0];
				// New wrappers get a null error list, so nothing is recorded for tracks built
				// here.
				m_tracks[m_tracks.Length - 1] = new Track10( data[data.Length - 1], null );
				m_gpx10.trk = data;
			}
			else if( m_gpx11 != null )
			{
				gpx11.trkType[] data = m_gpx11.trk;

				if( data == null )
				{
					data = new gpx11.trkType[0];
				}

				Utilities.IncreaseArraySize( ref data );

				data[data.Length - 1] = new gpx11.trkType();
				data[data.Length - 1].trkseg = new gpx11.trksegType[1];
				data[data.Length - 1].trkseg[0] = new gpx11.trksegType();
				data[data.Length - 1].trkseg[0].trkpt = new gpx11.wptType[0];

				m_tracks[m_tracks.Length - 1] = new Track11( data[data.Length - 1], null );
				m_gpx11.trk = data;
			}
			else
			{
                Warnings.AddWarning("Unknown gpx version");
			}
		}

		/// <summary>
		/// Removes the same index from the wrapper array and the backing array, so later indexes
		/// stay paired. Range checking is left to Utilities.RemoveElementFromArray.
		/// </summary>
		public void RemoveTrack( int index )
		{
			Utilities.RemoveElementFromArray( ref m_tracks, index );

			if( m_gpx10 != null )
			{
				gpx10.gpxTrk[] data = m_gpx10.trk;

				Utilities.RemoveElementFromArray( ref data, index );

				m_gpx10.trk = data;
			}
			else if( m_gpx11 != null )
			{
				gpx11.trkType[] data = m_gpx11.trk;

				Utilities.RemoveElementFromArray( ref data, index );

				m_gpx11.trk = data;
			}
			else
			{
                Warnings.AddWarning("Unknown gpx version");
			}
		}


		/// <summary>
		/// Follows the same pattern as AddTrack(Track), giving the reserved slot back in the else
		/// branch.
		/// </summary>
		public void AddRoute( Route r )
		{
			if( r.Length == 0 )
			{
				throw new InvalidDataException( "No routes" );
			}

			Utilities.IncreaseArraySize( ref m_routes );

			if( m_gpx10 != null && r.Version == Version.Version10 )
			{
				Route10 rr = r as Route10;
				gpx10.gpxRte[] data = m_gpx10.rte;

				if( data == null )
				{
					data = new gpx10.gpxRte[0];
				}

				Utilities.IncreaseArraySize( ref data );

				data[data.Length - 1] = rr.GetInnerData();
				m_routes[m_routes.Length - 1] = r;
				m_gpx10.rte = data;
			}
			else if( m_gpx11 != null && r.Version == Version.Version11 )
			{
				Route11 rr = r as Route11;
				gpx11.rteType[] data = m_gpx11.rte;

				if( data == null )
				{
					data = new gpx11.rteType[0];
				}

				Utilities.IncreaseArraySize( ref data );

				data[data.Length - 1] = rr.GetInnerData();
				m_routes[m_routes.Length - 1] = r;
				m_gpx11.rte = data;
			}
			else
			{
				Utilities.RemoveElementFromArray( ref m_routes, m_routes.Length - 1 );
				// Creates an empty route in the file's version, to receive the copied points.
				AddRoute();

				foreach( Point p in r )
				{
					Routes[Routes.Length - 1].Add( p );
				}
			}
		}

		/// <summary>
		/// Appends an empty route with a zero-length point array in the file's version, together
		/// with its wrapper.
		/// </summary>
		public void AddRoute()
		{
			Utilities.IncreaseArraySize( ref m_routes );

			if( m_gpx10 != null )
			{
				gpx10.gpxRte[] data = m_gpx10.rte;

				if( data == null )
				{
					data = new gpx10.gpxRte[0];
				}

				Utilities.IncreaseArraySize( ref data );

				data[data.Length - 1] = new gpx10.gpxRte();
				data[data.Length - 1].rtept = new gpx10.gpxRteRtept[0];
				m_routes[m_routes.Length - 1] = new Route10( data[data.Length - 1] );
				m_gpx10.rte = data;
			}
			else if( m_gpx11 != null )
			{
				gpx11.rteType[] data = m_gpx11.rte;

				if( data == null )
				{
					data = new gpx11.rteType[0];
				}

				Utilities.IncreaseArraySize( ref data );

				data[data.Length - 1] = new gpx11.rteType();
				data[data.Length - 1].rtept = new gpx11.wptType[0];
				m_routes[m_routes.Length - 1] = new Route11( data[data.Length - 1] );
				m_gpx11.rte = data;
			}
			else
			{
                Warnings.AddWarning("Unknown gpx version");
			}
		}
		
		/// <summary>
		/// Keeps the wrapper and backing route arrays aligned, the same way RemoveTrack does.
		/// </summary>
		public void RemoveRoute( int index )
		{
			Utilities.RemoveElementFromArray( ref m_routes, index );

			if( m_gpx10 != null )
			{
				gpx10.gpxRte[] data = m_gpx10.rte;

				Utilities.RemoveElementFromArray( ref data, index );

				m_gpx10.rte = data;
			}
			else if( m_gpx11 != null )
			{
				gpx11.rteType[] data = m_gpx11.rte;

				Utilities.RemoveElementFromArray( ref data, index );

				m_gpx11.rte = data;
			}
			else
			{
                Warnings.AddWarning("Unknown gpx version");
			}
		}

		/// <summary>
		/// Sets the raw waypoint list to null and rebuilds the wrapper from the graph, so Waypoints
		/// reflects the cleared list.
		/// </summary>
		public void RemoveWaypoints()
		{
			if( m_gpx10 != null )
			{
				m_gpx10.wpt = null;
				m_waypoints = new Waypoint10( m_gpx10 );
			}
			else if( m_gpx11 != null )
			{
				m_gpx11.wpt = null;
				m_waypoints = new Waypoint11( m_gpx11 );
			}
			else
			{
                Warnings.AddWarning("Unknown gpx version");
			}
		}

		#region properties

		public Track[] Tracks
		{
			get
			{
				return m_tracks;
			}
		}

		public Waypoints Waypoints
		{
			get
			{
				return m_waypoints;
			}
		}

		public Route[] Routes
		{
			get
			{
				return m_routes;
			}
		}

		#endregion

		#region GPX 1.0
		
		
		/// <summary>
		/// A null creator reads as "". In both versions it sits on the root element rather than in
		/// metadata.
		/// </summary>
		public string Creator
		{
			get
			{
				if( m_gpx10 != null )
				{
					if( m_gpx10.creator == null )
					{
						return "";
					}

					return m_gpx10.creator;
				}
				else if( m_gpx11 != null )
				{
					if( m_gpx11.creator == null )
					{
						return "";
					}

					return m_gpx11.creator;
				}
				else
				{
                    Warnings.AddWarning("Unknown gpx version");
				}

				return "";
			}

			set
			{
				if( m_gpx10 != null )
				{
					m_gpx10.creator = value;
				}
				else if( m_gpx11 != null )
				{
					m_gpx11.creator = value;
				}
				else
				{
                    Warnings.AddWarning("Unknown gpx version");
				}
			}
		}

		/// <summary>
		/// 1.0 keeps the name on the root. 1.1 keeps it in metadata, which the setter creates when
		/// it is missing.
		/// </summary>
		public string Name
		{
			get
			{
				if( m_gpx10 != null )
				{
					if( m_gpx10.name == null )
					{
						return "";
					}

					return m_gpx10.name;
				}
				else if( m_gpx11 != null )
				{
					if( m_gpx11.metadata == null || 
					    m_gpx11.metadata.name == null )
					{
						return "";
					}

					return m_gpx11.metadata.name;
				}
				else
				{
                    Warnings.AddWarning("Unknown gpx version");
				}

				return "";
			}
			
			set
			{
				if( m_gpx10 != null )
				{	
					m_gpx10.name = value;
				}
				else if( m_gpx11 != null )
				{
					if( m_gpx11.metadata == null )
					{
						m_gpx11.metadata = new gpx11.metadataType();
					}
					
					m_gpx11.metadata.name = value;
				}
				else
				{
                    Warnings.AddWarning("Unknown gpx version");
				}
			}
		}

		public string Description
		{
			get
			{
				if( m_gpx10 != null )
				{
					if( m_gpx10.desc == null )
					{
						return "";
					}

					return m_gpx10.desc;
				}
				else if( m_gpx11 != null )
				{
					if( m_gpx11.metadata == null || 
					    m_gpx11.metadata.desc == null )
					{
						return "";
					}

					return m_gpx11.metadata.desc;
				}
				else
				{
                    Warnings.AddWarning("Unknown gpx version");
				}

				return "";
			}
			
			set
			{
				if( m_gpx10 != null )
				{
					m_gpx10.desc = value;
				}
				else if( m_gpx11 != null )
				{
					if( m_gpx11.metadata == null )
					{
						m_gpx11.metadata = new gpx11.metadataType();
					}

					m_gpx11.metadata.desc = value;
				}
				else
				{
                    Warnings.AddWarning("Unknown gpx version");
				}
			}
		}
		
		/// <summary>
		/// In 1.1 the author is a person element, and this property reads and writes only its name.
		/// The setter creates the metadata and the person on demand.
		/// </summary>
		public string Author
		{
			get
			{
				if( m_gpx10 != null )
				{
					if( m_gpx10.author == null )
					{
						return "";
					}

					return m_gpx10.author;
				}
				else if( m_gpx11 != null )
				{
					if( m_gpx11.metadata == null || 
					    m_gpx11.metadata.author == null )
					{
						return "";
					}

					return m_gpx11.metadata.author.name;
				}
				else
				{
                    Warnings.AddWarning("Unknown gpx version");
				}

				return "";
			}
			
			set
			{
				if( m_gpx10 != null )
				{
					m_gpx10.author = value;
				}
				else if( m_gpx11 != null )
				{
					if( m_gpx11.metadata == null )
					{
						m_gpx11.metadata = new gpx11.metadataType();
					}

					if( m_gpx11.metadata.author == null )
					{
						m_gpx11.metadata.author = new gpx11.personType();
					}

					m_gpx11.metadata.author.name = value;
				}
				else
				{
                    Warnings.AddWarning("Unknown gpx version");
				}
			}
		}

		/// <summary>
		/// A file with no time, or 1.1 without metadata, reads as default(DateTime). The setter
		/// marks timeSpecified, so the XML serializer writes the value.
		/// </summary>
		public DateTime Time
		{
			get
			{
				if( m_gpx10 != null )
				{
					return m_gpx10.time;
				}
				else if( m_gpx11 != null )
				{
					if( m_gpx11.metadata != null )
					{
						return m_gpx11.metadata.time;
					}					
					else
					{
						return new DateTime();
					}
				}
				else
				{
                    Warnings.AddWarning("Unknown gpx version");
				}

				return new DateTime();
			}
			
			set
			{
				if( m_gpx10 != null )
				{
					m_gpx10.time = value;
					m_gpx10.timeSpecified = true;
				}
				else if( m_gpx11 != null )
				{
					if( m_gpx11.metadata == null )
					{
						m_gpx11.metadata = new gpx11.metadataType();
					}

					m_gpx11.metadata.time = value;
					m_gpx11.metadata.timeSpecified = true;
				}
				else
				{
                    Warnings.AddWarning("Unknown gpx version");
				}
			}
		}

		/// <summary>
		/// A file with neither graph also reports Version11.
		/// </summary>
		public Version Version
		{
			get
			{
				if( m_gpx10 != null )
				{
					return Version.Version10;
				}
				else
				{
					return Version.Version11;
				}
			}
		}

		/// <summary>
		/// Checks the cheap header fields and counts first, then the points of waypoints, tracks
		/// and routes, pairing them by index. Points match on x, y and z alone, so two tracks that
		/// differ only in timestamps or names compare equal.
		/// </summary>
		public static bool Compare( GPXFile f1, GPXFile f2 )
		{
			if( f1.Version != f2.Version )
			{
				return false;
			}

			if( f1.Author != f2.Author )
			{
				return false;
			}

			if( f1.Creator != f2.Creator )
			{
				return false;
			}
			
			if( f1.Description != f2.Description )
			{
				return false;
			}
			
			if( f1.Name != f2.Name )
			{
				return false;
			}
			
			if( f1.Time != f2.Time )
			{
				return false;
			}

			if( f1.Tracks.Length != f2.Tracks.Length )
			{
				return false;
			}

			if( f1.Routes.Length != f2.Routes.Length )
			{
				return false;
			}

			if( f1.Waypoints.Length != f2.Waypoints.Length )
			{
				return false;
			}
			
			
			List<Point> zzz1 = ExtractAllPoints( f1.Waypoints );
			List<Point> zzz2 = ExtractAllPoints( f2.Waypoints );
						
			if( !ComparePoints( zzz1, zzz2 ) )
			{
				return false;
			}
			
			for( int i = 0; i < f1.Tracks.Length; ++i )
			{
				// A length mismatch returns early, before both point lists are built.
				if( f1.Tracks[i].Length != f2.Tracks[i].Length )
				{
					return false;
				}
				
				List<Point> list1 = ExtractAllPoints( f1.Tracks[i] );
				List<Point> list2 = ExtractAllPoints( f2.Tracks[i] );
				
				if( !ComparePoints( list1, list2 ) )
				{
					return false;
				}
			}

			for( int i = 0; i < f1.Routes.Length; ++i )
			{
				if( f1.Routes[i].Length != f2.Routes[i].Length )
				{
					return false;
				}
				
				List<Point> list1 = ExtractAllPoints( f1.Routes[i] );
				List<Point> list2 = ExtractAllPoints( f2.Routes[i] );
				if( !ComparePoints( list1, list2 ) )
				{
					return false;
				}
			}
			
			return true;
		}

		/// <summary>
		/// Order matters: [A, B] and [B, A] differ. Each pair uses Point's ==.
		/// </summary>
		protected static bool ComparePoints( List<Point> points1, List<Point> points2 )
		{			
			// check for maximum size
			if( points1.Count != points2.Count )
			{
				return false;
			}
			
			// check the point values
			for( int i = 0; i < points1.Count; ++i )
			{
				if( points1[i] != points2[i] )
				{
					return false;
				}
			}
			
			return true;
		}

		/// <summary>
		/// Reads the enumeration into a list so that ComparePoints can index it and check Count.
		/// </summary>
		protected static List<Point> ExtractAllPoints( IEnumerable<Point> collection )
		{
			List<Point> list = new List<Point>();
			
			foreach( Point p in collection )
			{
				list.Add( p );
			}
			
			return list;
		}

		/// <summary>
		/// Anything that is not a GPXFile is unequal. Everything else is compared by content
		/// through Compare.
		/// </summary>
		public override bool Equals( object obj )
		{
			if( obj == null )
			{
				return false;
			}
			
			GPXFile f = obj as GPXFile;
			
			if( f == null )
			{
				return false;
			}
			
			return Compare( this, f );
		}

		public bool Equals( GPXFile p )
		{
			if( p == null )
			{
				return false;
			}
			
			return Compare( this, p );
		}

		/// <summary>
		/// The hash comes from the version and the name, which equal files share.
		/// </summary>
		public override int GetHashCode()
		{
			return Version.GetHashCode() ^ Name.GetHashCode();
		}

		/// <summary>
		/// Serializes the graph that is set. A file with neither graph passes m_gpx11 as null.
		/// </summary>
		public void Save( Stream output )
		{
			if( m_gpx10 != null )
			{
				XmlUtils.SerializeToXml( output, m_gpx10 );
			}
			else
			{
				XmlUtils.SerializeToXml( output, m_gpx11 );
			}
		}

		/// <summary>
		/// 1.1 prefers the first metadata link and falls back to the author's link. Unlike the
		/// other getters, 1.0 returns url as it is, so a null can pass through.
		/// </summary>
		public string Link
		{
			get
			{
				if( m_gpx10 != null )
				{
					return m_gpx10.url;
				}
				else if( m_gpx11 != null )
				{
					if( m_gpx11.metadata != null &&
					    m_gpx11.metadata.link != null &&
					    m_gpx11.metadata.link.Length > 0 )
					{
						return m_gpx11.metadata.link[0].href;
					}
					else if( m_gpx11.metadata != null && 
					         m_gpx11.metadata.author != null &&
					         m_gpx11.metadata.author.link != null )
					{
						return m_gpx11.metadata.author.link.href;
					}
				}
				else
				{
                    Warnings.AddWarning("Unknown gpx version");
					return "";
				}

				return "";
			}

			set
			{
				if( m_gpx10 != null )
				{
					m_gpx10.url = value;
				}
				else if( m_gpx11 != null )
				{
					if( m_gpx11.metadata == null )
					{
						m_gpx11.metadata = new gpx11.metadataType();
					}

					// The first metadata link takes the value. Without a metadata link, an author
					// link is overwritten, or else a new metadata link is created.
					if( m_gpx11.metadata.link == null )
					{
						if( m_gpx11.metadata.author != null &&
						    m_gpx11.metadata.author.link != null )
						{
							m_gpx11.metadata.author.link.href = value;
						}
						else
						{
							m_gpx11.metadata.link = new gpx11.linkType[ 1 ];
							m_gpx11.metadata.link[0] = new gpx11.linkType();
							m_gpx11.metadata.link[0].href = value;
						}
					}
					else
					{
						m_gpx11.metadata.link[0].href = value;
					}
				}
				else
				{
                    Warnings.AddWarning("Unknown gpx version");
				}
			}
		}

		/// <summary>
		/// ToArray returns a new array each time, so changing it does not touch the recorded list.
		/// </summary>
		public Error[] Complaints
		{
			get
			{	
				return m_errors.ToArray();
			}
		}

		#endregion

		#region GPX 1.1
		
		/// <summary>
		/// Acts only on the last track, so at least one track must exist. Existing key/value pairs
		/// are read back, the key is set, and one wrapper element is rebuilt with a child per key.
		/// For example, {a:1} plus ("b","2") gives children a and b.
		/// </summary>
		public void AddTrackExtension( string key, string value )
		{
			Dictionary<string, string> dict = new Dictionary<string, string>();

			if( m_gpx10 != null )
			{
				dict = Utilities.ParseExtensions( m_gpx10.trk[ m_gpx10.trk.Length - 1 ].Any );
			}
			else if( m_gpx11 != null )
			{
				if( m_gpx11.trk[ m_gpx11.trk.Length - 1 ].extensions != null )
				{
					dict = Utilities.ParseExtensions( m_gpx11.trk[ m_gpx11.trk.Length - 1 ].extensions.Any );
				}
			}
				
			// Assigning through the indexer replaces an existing key's value instead of adding a
			// second entry.
			dict[ key ] = value;

			string xml = "<zenrerix:TrackExtension xmlns:zenrerix=\"http://www.routebuilder.example\">";

			foreach( string k in dict.Keys )
			{
				// The key becomes an element name, so it must form a valid XML name. Otherwise
				// LoadXml below throws.
				xml += "<zenrerix:" + XmlUtils.XmlEscape( k );
				xml += ">";
				xml += XmlUtils.XmlEscape( dict[ k ] );
				xml += "</zenrerix:" + XmlUtils.XmlEscape( k );
				xml += ">";
			}

			xml += "</zenrerix:TrackExtension>";

			XmlDocument doc = new XmlDocument();
			doc.LoadXml( xml );
			
			List<XmlElement> list = new List<XmlElement>();
			// The indexer looks up the root element by its qualified, prefixed name.
			list.Add( doc[ "zenrerix:TrackExtension" ] );

			if( m_gpx10 != null )
			{
				m_gpx10.trk[ m_gpx10.trk.Length - 1 ].Any = list.ToArray();
			}
			else if( m_gpx11 != null )
			{
				// A new extensions object replaces the old one, so the rebuilt element is the only
				// content left.
				m_gpx11.trk[ m_gpx11.trk.Length - 1 ].extensions = new gpx11.extensionsType();
				m_gpx11.trk[ m_gpx11.trk.Length - 1 ].extensions.Any = list.ToArray();
			}
		}

		/// <summary>
		/// Same steps as AddTrackExtension, applied to the last waypoint. The wpt array must hold
		/// at least one entry.
		/// </summary>
		public void AddWaypointExtension( string key, string value )
		{
			Dictionary<string, string> dict = new Dictionary<string, string>();

			if( m_gpx10 != null )
			{
				dict = Utilities.ParseExtensions( m_gpx10.wpt[ m_gpx10.wpt.Length - 1 ].Any );
			}
			else if( m_gpx11 != null )
			{
				if( m_gpx11.wpt[ m_gpx11.wpt.Length - 1 ].extensions != null )
				{
					dict = Utilities.ParseExtensions( m_gpx11.wpt[ m_gpx11.wpt.Length - 1 ].extensions.Any );
				}
			}
				
			dict[ key ] = value;

			string xml = "<zenrerix:WaypointExtension xmlns:zenrerix=\"http://www.routebuilder.example\">";

			foreach( string k in dict.Keys )
			{
				xml += "<zenrerix:" + XmlUtils.XmlEscape( k );
				xml += ">";
				xml += XmlUtils.XmlEscape( dict[ k ] );
				xml += "</zenrerix:" + XmlUtils.XmlEscape( k );
				xml += ">";
			}

			xml += "</zenrerix:WaypointExtension>";

			XmlDocument doc = new XmlDocument();
			doc.LoadXml( xml );
			
			List<XmlElement> list = new List<XmlElement>();
			list.Add( doc[ "zenrerix:WaypointExtension" ] );

			if( m_gpx10 != null )
			{
				m_gpx10.wpt[ m_gpx10.wpt.Length - 1 ].Any = list.ToArray();
			}
			else if( m_gpx11 != null )
			{
				m_gpx11.wpt[ m_gpx11.wpt.Length - 1 ].extensions = new gpx11.extensionsType();
				m_gpx11.wpt[ m_gpx11.wpt.Length - 1 ].extensions.Any = list.ToArray();
			}

		}
		
		#endregion
	} // class

	/// <summary>
	/// A coordinate with optional name, description, symbol and time. Constructors without z set z
	/// to 0 and HasElevation to false, and those with z set HasElevation to true.
	/// </summary>
	public struct Point
	{
		private double m_x;
		private double m_y;
		private double m_z;

		private string m_name;
		private string m_description;
		private string m_symbol;

		private DateTime m_time;

		/// <summary>
		/// Tells whether z holds a real elevation or the 0 that the two-coordinate constructors
		/// fill in.
		/// </summary>
		private bool m_hasElevation;
		
		public Point( double x, double y, DateTime time )
		{
			m_x = x;
			m_y = y;
			m_z = 0;
			
			m_name = "";
			m_description = "";
			
			m_time = time;
			
			m_hasElevation = false;
			m_symbol = "";
		}
		
		public Point( double x, double y, double z, DateTime time )
		{
			m_x = x;
			m_y = y;
			m_z = z;
			
			m_name = "";
			m_description = "";
			
			m_time = time;
			
			m_hasElevation = true;
			m_symbol = "";
		}
		
		public Point( double x, double y, string name, string description, DateTime time )
		{
			m_x = x;
			m_y = y;
			m_z = 0;
			
			// A null name or description becomes "", but the symbol argument of the seven-argument
			// constructor is stored as given.
			if( name == null )
			{
				m_name = "";
			}
			else
			{
				m_name = name;
			}
			
			if( description == null )
			{
				m_description = "";
			}
			else
			{
				m_description = description;
			}
			
			m_time = time;
			
			m_hasElevation = false;
			m_symbol = "";
		}
		
		public Point( double x, double y, double z, string name, string description, DateTime time )
		{
			m_x = x;
			m_y = y;
			m_z = z;
			
			if( name == null )
			{
				m_name = "";
			}
			else
			{
				m_name = name;
			}
			
			if( description == null )
			{
				m_description = "";
			}
			else
			{
				m_description = description;
			}
			
			m_time = time;
			
			m_hasElevation = true;
			m_symbol = "";
		}
		
		public Point( double x, double y, double z, string name, string description, DateTime time, string symbol )
		{
			m_x = x;
			m_y = y;
			m_z = z;
			
			if( name == null )
			{
				m_name = "";
			}
			else
			{
				m_name = name;
			}
			
			if( description == null )
			{
				m_description = "";
			}
			else
			{
				m_description = description;
			}
			
			m_time = time;
			
			m_hasElevation = true;
			m_symbol = symbol;
		}
		
		public double x
		{
			get
			{
				return m_x;
			}
			
			set
			{
				m_x = value;
			}
		}

		public double y
		{
			get
			{
				return m_y;
			}
			
			set
			{
				m_y = value;
			}
		}

		public double z
		{
			get
			{
				return m_z;
			}
			
			set
			{
				m_z = value;
			}
		}

		public bool HasElevation
		{
			get
			{
				return m_hasElevation;
			}
			
			set
			{
				m_hasElevation = value;
			}
		}

		public string Name
		{
			get
			{
				return m_name;
			}
			
			set
			{
				m_name = value;
			}
		}

		public string Description
		{
			get
			{
				return m_description;
			}
			
			set
			{
				m_description = value;
			}
		}
		
		public string Symbol
		{
			get
			{
				return m_symbol;
			}
			
			set
			{
				m_symbol = value;
			}
		}

		/// <summary>
		/// Defined as the negation of ==, so the two operators always agree.
		/// </summary>
		public static bool operator != ( Point c1, Point c2 )
		{
			if( c1 == c2 )
			{
				return false;
			}
			
			return true;
		}

		/// <summary>
		/// Exact double comparison of x, y and z only. Name, description, symbol, time and the
		/// elevation flag are ignored. Because NaN != NaN, a point with a NaN coordinate never
		/// equals another point, itself included.
		/// </summary>
		public static bool operator == ( Point c1, Point c2 )
		{
			if( c1.m_x != c2.m_x )
			{
				return false;
			}
			
			if( c1.m_y != c2.m_y )
			{
				return false;
			}
			
			if( c1.m_z != c2.m_z )
			{
				return false;
			}
			
			return true;
		}

		/// <summary>
		/// Read-only here. The time can only be set through a constructor.
		/// </summary>
		public DateTime Time
		{
			get
			{
				return m_time;
			}
		}
		
		/// <summary>
		/// Equals and GetHashCode use the ValueType defaults, which take every field into account,
		/// not only the three coordinates that == compares.
		/// </summary>
		public override bool Equals( object obj )
		{
			return base.Equals( obj );
		}
		
		public override int GetHashCode()
		{
			return base.GetHashCode();
		}
	}
}
