/*
 * Turns the server's layer catalogue XML into LayerInfo objects and picks which of them need
 * downloading. The constructor validates the bytes against an XSD embedded in the assembly and
 * deserializes them into the generated layers classes. It rejects unknown versions, chooses one
 * format per layer and maps geometry, date, size, type, encoding and compression.
 * GetModifiedLayers then matches local layers to this list by case-insensitive UID through
 * FindLayerByName.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Reflection;
using System.IO;
using ManagedUtils;
using System.Xml;
using WebRequests;
using System.Windows.Forms;
using static ManagedUtils.WebOperations;

namespace LayerUpdater
{
	public class LayerUpdateSelector
	{
		List<LayerInfo> m_serverLayers = new List<LayerInfo>();
		const int CURRENT_XML_VERSION = 1;

		public LayerUpdateSelector(byte[] layersXmlData)
		{
			Assembly assem = Assembly.GetExecutingAssembly();

			using (Stream xsdFile = assem.GetManifestResourceStream("LayerUpdater.availableLayers.xsd"))
			{
				using (Stream stream = new MemoryStream(layersXmlData))
				{					
					layers al = new layers();
					try
					{
						al = XmlUtils.DeserializeFromXml<layers>(stream, xsdFile);
					}
					catch (Exception e)
					{
						// The exact type is compared, so an exception derived from XmlException
						// gets the generic message.
						if (e.GetType() == typeof(System.Xml.XmlException))
						{
							throw new InvalidDataException("Server returned invalid data: " + e.Message);
						}
						throw new InvalidDataException("Uknown server error");
					}
					// Only versions above 1 are refused; lower versions are read with the same
					// mapping.
					if (al.version > CURRENT_XML_VERSION)
					{
						throw new InvalidDataException("Unsupported file version" + al.version.ToString());
					}

					foreach (layersLayer layer in al.layer)
					{
						LayerInfo info = new LayerInfo();

						// Lower-case and upper-case names map to the same geometry, and polygon
						// maps to LINESTRING; any other value leaves Geometry at its default.
						switch (layer.geometryType)
						{
							case gtype.area:
							case gtype.AREA:
								info.Geometry = ManagedTypes.GeometryType.AREA;
								break;
							case gtype.polygon:
							case gtype.LINESTRING:
								info.Geometry = ManagedTypes.GeometryType.LINESTRING;
								break;
							case gtype.points:
							case gtype.POINT:
								info.Geometry = ManagedTypes.GeometryType.POINT;
								break;
							case gtype.polygon3d:
							case gtype.POL3D:
								info.Geometry = ManagedTypes.GeometryType.POL3D;
								break;
							default:
								break;
						}
						info.Description = layer.description;
						if (layer.lastModificationTimeSpecified == true)
						{
							info.ModificationDate = layer.lastModificationTime.ToUniversalTime();
						}
						else
						{
							// Without a date the layer gets the default date, which the selector
							// shows as unspecified and GetModifiedLayers finds newer than no local copy.
							info.ModificationDate = new DateTime().ToUniversalTime();
						}
						info.UID = layer.UID;
						layersLayerFormat format = null;
						// A ZIP format is preferred, taking the last one if several are listed;
						// otherwise the first format is used. Example: formats none, zip gives
						// zip.
						foreach (layersLayerFormat f in layer.formats)
						{
							if (f.compression == compressionType.zip)
							{
								format = f;
							}
						}

						if (format == null)
						{
							format = layer.formats[0];
						}

						// Size stays 0 when omitted, which the downloader and the form treat as
						// unknown.
						if (format.sizeSpecified == true)
						{
							info.Size = format.size;
						}
						if (format.typeSpecified == true)
						{
							if (format.type == fileType.csv)
							{
								info.DataType = ManagedTypes.DataType.OGR_CSV;
							}
						}
						// Only this exact name, which is also the generated default, sets
						// Encoding; any other name leaves Encoding null.
						if (format.encoding == "iso-8859-1")
						{
							info.Encoding = Encoding.GetEncoding(format.encoding);
						}
						if (format.compression == compressionType.zip)
						{
							info.Compression = ManagedTypes.CompressionType.ZIP;
						}
						else if (format.compression == compressionType.none)
						{
							info.Compression = ManagedTypes.CompressionType.NONE;
						}
						m_serverLayers.Add(info);
					}
				}
			}
		}

		public List<LayerInfo> ServerLayers
		{
			get
			{
				return m_serverLayers;
			}
		}

		/// <summary>
		/// Finds the layer with the given name.
		/// </summary>
		/// <param name="name">The name.</param>
		/// <returns>Info about the layer or null if it doesn't exist.</returns>
		private LayerInfo FindLayerByName(string name)
		{
			// Returns the first case-insensitive match, so with duplicate UIDs the later entries
			// are never found.
			foreach (LayerInfo info in m_serverLayers)
			{
				if (String.Compare(info.UID, name, true) == 0)
				{
					return info;
				}
			}
			return null;
		}


		/// <summary>
		/// Returns a list with only the modified layers from the
		/// corresponding subset of existingLayers
		/// </summary>
		public List<LayerInfo> GetModifiedLayers(List<ExistingLayersData> existingLayers, bool includeOld)
		{
			List<LayerInfo> updatedLayers = new List<LayerInfo>();

			// Walks the local layers, so server layers without a local counterpart are never
			// returned, and the output follows the order of existingLayers.
			foreach (ExistingLayersData info in existingLayers)
			{
				LayerInfo serverInfo = FindLayerByName(info.UID);
				if (serverInfo != null)
				{
					// includeOld adds every matched layer regardless of dates.
					if (serverInfo.ModificationDate > info.ModificationDate || includeOld)
					{
						updatedLayers.Add(serverInfo);
					}
				}
			}
			return updatedLayers;
		}
	}
}
