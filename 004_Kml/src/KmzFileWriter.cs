using System;
using Ionic.Zip;

namespace LibKmlCLIWrapper
{
    /// <summary>
    /// Writes a KMZ file: a zip archive of doc.kml and the files it links to. The archive is
    /// written when the writer is disposed.
    /// </summary>
    public class KmzFileWriter : IDisposable
    {
        private readonly string m_path;
        private readonly ZipFile m_zip = new ZipFile();

        public KmzFileWriter(string path)
        {
            m_path = path;
        }

        public void AddFileData(byte[] data, string entryName)
        {
            m_zip.AddEntry(entryName, data);
        }

        /// <summary>
        /// "." puts the file at the archive root.
        /// </summary>
        public void AddFile(string file, string dirInArchive)
        {
            m_zip.AddFile(file, dirInArchive == "." ? "" : dirInArchive);
        }

        public void Dispose()
        {
            m_zip.Save(m_path);
            m_zip.Dispose();
        }
    }
}
