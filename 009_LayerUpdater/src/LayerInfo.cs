using System;
using System.Text;

namespace LayerUpdater
{
	/// <summary>
	/// Contains info about a given layer. This is all the additional info it needed besides
	/// the layer itself in Phoenix.
	/// </summary>
	public class LayerInfo
	{
        /// <summary>
        /// The internal/unique name of this layer.
        /// </summary>
        private string m_UID;

        /// <summary>
        /// The description of this layer, which is expected to be shown in the user's language.
        /// </summary>
        private string m_description;

        /// <summary>
        /// The temporary filename where this layer was downloaded.
        /// </summary>
        private string m_downloadedFilename;

        /// <summary>
		/// The date and time of last modification of this layer.
		/// </summary>
		private DateTime m_modificationDate;

		/// <summary>
		/// Size of this layer, in bytes. Optional, can be zero.
		/// </summary>
		private long m_size;

		/// <summary>
		/// The compression scheme used.
		/// </summary>
		private ManagedTypes.CompressionType m_compression;

		/// <summary>
		/// The geometry type of this layer, it it is a vector layer.
		/// </summary>
		private ManagedTypes.GeometryType m_geometry;

		/// <summary>
		/// The data type used
		/// </summary>
		private ManagedTypes.DataType m_dataType;

		/// <summary>
		/// Text encoding of the originating file.
		/// </summary>
		private Encoding m_encoding;

		/// <summary>
		/// Remove the layers locally that weren't downloaded.
		/// </summary>
		private bool m_keepData;

		#region properties
		
		/// <summary>
		/// LayerUpdateSelector does not copy the keepData attribute here, so this stays false
		/// unless a caller sets it.
		/// </summary>
		public bool KeepData
		{
			get
			{
				return m_keepData;
			}
			set
			{
				m_keepData = value;
			}
		}
		public ManagedTypes.CompressionType Compression
		{
			get
			{
				return m_compression;
			}
			set
			{
				m_compression = value;
			}
		}

		public ManagedTypes.GeometryType Geometry
		{
			get
			{
				return m_geometry;
			}
			set
			{
				m_geometry = value;
			}
		}

		public ManagedTypes.DataType DataType
		{
			get
			{
				return m_dataType;
			}
			set
			{
				m_dataType = value;
			}
		}

		/// <summary>
		/// Null unless the chosen format's encoding was iso-8859-1.
		/// </summary>
		public Encoding Encoding
		{
			get
			{
				return m_encoding;
			}
			set
			{
				m_encoding = value;
			}
		}


		/// <summary>
		/// Gets or sets the UID.
		/// </summary>
		/// <value>The UID.</value>
		public string UID
		{
			get
			{
				return m_UID;
			}
			set
			{
				m_UID = value;
			}
		}

		/// <summary>
		/// Gets or sets the description.
		/// </summary>
		/// <value>The description.</value>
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

		/// <summary>
		/// Gets or sets the filename.
		/// </summary>
		/// <value>The filename.</value>
		public string Filename
		{
			// Holds the temporary file path set by LayerDownloader. It is null before download and
			// after a failed or cancelled run.
			get
			{
				return m_downloadedFilename;
			}
			set
			{
				m_downloadedFilename = value;
			}
		}

		/// <summary>
		/// Gets or sets the size.
		/// </summary>
		/// <value>The size.</value>
		public long Size
		{
			// Zero means unknown. The selector form shows it as unspecified, and LayerDownloader
			// uses the chunk length for progress.
			get
			{
				return m_size;
			}
			set
			{
				m_size = value;
			}
		}

		/// <summary>
		/// Gets or sets the modification date.
		/// </summary>
		/// <value>The modification date.</value>
		public DateTime ModificationDate
		{
			// Stored in UTC by LayerUpdateSelector and compared directly with local dates in
			// GetModifiedLayers.
			get
			{
				return m_modificationDate;
			}
			set
			{
				m_modificationDate = value;
			}
		}

		/// <summary>
		/// Name and date of the layer
		/// </summary>
		public override string ToString()
		{
			// For example, UID roads, description Roads and size 0 give "roads, Roads, 0, "
			// followed by the date.
			StringBuilder sb = new StringBuilder();
			sb.Append(this.UID);
			sb.Append(", ");
			sb.Append(this.Description);
			sb.Append(", ");
			sb.Append(this.Size);
			sb.Append(", ");
			sb.Append(this.ModificationDate);
			return sb.ToString();
		}
		#endregion
		
	}
}
