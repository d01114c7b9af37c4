/*
 * Packs the files of each resource element into a zip archive in an output folder, on a
 * thread-pool thread. BuildFragments queues AsyncBuildFragments, which walks the element list in
 * order and reports to an optional listener: StartFragmentation, then a StartElement and
 * EndElement pair per element, then EndFragmentation. After each new archive is written, its GUID,
 * write time and length are recorded on the element. Elements whose recorded file sizes add up to
 * more than ElementMaxSize are skipped unless DummyZip is set, in which case small text
 * placeholders stand in for the real files and are deleted after zipping.
 */
#region Using directives

using ARS;
using ManagedUtils;
using ResourceManager;
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;

#endregion Using directives

namespace SceneFragmenter
{
    // This interface should be implemented by consumers of the API
    public interface SceneFragmenterListener
    {
        /// <summary>
        /// Receives the full element count, including elements that are later skipped or already
        /// archived.
        /// </summary>
        void StartFragmentation(int count);

        /// <summary>
        /// Whether an element is skipped for size, already has an archive or is archived now,
        /// EndElement follows its StartElement.
        /// </summary>
        void StartElement(ResourceElement element);

        void EndElement();

        /// <summary>
        /// Receives the values passed to ZipperCallback.
        /// </summary>
        void CompressionProgress(int percentage);

        void EndFragmentation();
    }

    public class SceneFragmenter
    {
        private SceneFragmenterListener m_listener;

        /// <summary>
        /// Compared against the sum of ResourceFile.size for an element. The setter rejects
        /// Int32.MaxValue itself, so the default limit can't be set again through this property.
        /// </summary>
        public long ElementMaxSize
        {
            get { return m_elementMaxSize; }
            set
            {
                if (value >= Int32.MaxValue)
                {
                    throw new InvalidDataException("Values greater than Int32.MaxValue are not supported");
                }
                m_elementMaxSize = value;
            }
        }

        private long m_elementMaxSize = Int32.MaxValue;

        private string m_outputFolder;
        private string m_sceneFolder;
        private IList<ResourceElement> m_elementList;

        /// <summary>
        /// Only the output folder's form is checked, not whether it exists, since it is created
        /// later on the worker thread. The listener may be null because every call to it is
        /// guarded.
        /// </summary>
        public SceneFragmenter(IList<ResourceElement> elementList, string sceneFolder, string outputFolder, SceneFragmenterListener listener)
        {
            if (String.IsNullOrEmpty(outputFolder))
            {
                throw new InvalidDataException("Invalid output folder");
            }
            if (!Path.IsPathRooted(outputFolder))
            {
                throw new InvalidDataException("Output folder should be assolute");
            }
            if (!Directory.Exists(sceneFolder))
            {
                throw new InvalidDataException("Invalid scene folder");
            }

            m_listener = listener;
            m_outputFolder = outputFolder;
            m_elementList = elementList;
            m_sceneFolder = sceneFolder;
        }

        /// <summary>
        /// When true, the size limit is ignored and each file is replaced in the archive by a text
        /// placeholder holding its path and length.
        /// </summary>
        public bool DummyZip
        {
            get { return m_dummyZip; }
            set { m_dummyZip = value; }
        }

        public bool Verbose
        {
            get { return m_verbose; }
            set { m_verbose = value; }
        }

        private bool m_dummyZip = false;
        private bool m_verbose = false;

        #region Private methods

        /// <summary>
        /// Forwards a compression percentage to the listener and, when Verbose is set, prints it.
        /// </summary>
        protected void ZipperCallback(int percentage)
        {
            if (m_listener != null)
            {
                m_listener.CompressionProgress(percentage);
            }
            if (m_verbose)
            {
                Console.WriteLine("{0}%", percentage);
            }
        }

        /// <summary>
        /// Returns at once; the caller learns that the work has finished only through the
        /// listener's EndFragmentation.
        /// </summary>
        public void BuildFragments()
        {
            WaitCallback callback = new WaitCallback(AsyncBuildFragments);
            ThreadPool.QueueUserWorkItem(callback, this);
        }

        protected void AsyncBuildFragments(Object state)
        {
            // Ensure our output folder exists
            if (!Directory.Exists(m_outputFolder))
            {
                Directory.CreateDirectory(m_outputFolder);
            }

            if (m_listener != null)
            {
                m_listener.StartFragmentation(m_elementList.Count);
            }

            foreach (ResourceElement element in m_elementList)
            {
                if (m_verbose)
                {
                    Console.WriteLine("Resource: " + element.ParentResource.Description + " Element: " + element.Type);
                }

                if (m_listener != null)
                {
                    m_listener.StartElement(element);
                }

                // Uses the sizes stored on the ResourceFile entries, not the sizes on disk. With
                // files of 600 and 500 and a limit of 1000, the total of 1100 is skipped; a total
                // of exactly 1000 is archived.
                long totalFileSizes = 0;

                List<string> filePaths = new List<string>();
                foreach (ResourceFile file in element.Files)
                {
                    string filePath = Path.Combine(file.Path, file.name);
                    filePath = Path.Combine(m_sceneFolder, filePath);
                    filePaths.Add(filePath);
                    totalFileSizes += file.size;
                }

                if (!m_dummyZip && totalFileSizes > m_elementMaxSize)
                {
                    if (m_verbose)
                    {
                        Console.WriteLine("Skipped");
                    }
                    if (m_listener != null)
                    {
                        m_listener.EndElement();
                    }
                    continue;
                }

                if (m_dummyZip)
                {
                    List<string> newFilePaths = new List<string>();
                    foreach (string filePath in filePaths)
                    {
                        // The placeholder is written beside the source file, so it lands in the
                        // scene folder and needs write access there.
                        string dummyFilePath = filePath + ".dummy";
                        using (StreamWriter outFile = new StreamWriter(dummyFilePath))
                        {
                            outFile.WriteLine("Original file: " + filePath);
                            FileInfo fileInfo = new FileInfo(filePath);
                            outFile.WriteLine("Original file size: " + fileInfo.Length.ToString());
                        }
                        newFilePaths.Add(dummyFilePath);
                    }
                    filePaths = newFilePaths;
                }

                Guid zipGuid;

                // Reusing the stored CompressedUUID gives the element the same zip path on every
                // run, so an element archived before hits the existing-archive check below.
                if (element.HasCompressedUUID)
                {
                    zipGuid = element.CompressedUUID;
                }
                else
                {
                    zipGuid = Guid.NewGuid();
                }

                string zipPath = Path.Combine(m_outputFolder, zipGuid.ToString() + ".zip");

                // An existing archive is left untouched and the element's compressed info is not
                // updated, so the archive found on disk is kept as it is; placeholders just
                // written are deleted.
                if (System.IO.File.Exists(zipPath))
                {
                    // zip already exists
                    if (m_dummyZip)
                    {
                        foreach (String filePath in filePaths)
                        {
                            System.IO.File.Delete(filePath);
                        }
                    }
                    if (m_listener != null)
                    {
                        m_listener.EndElement();
                    }
                    continue;
                }

                // Runs synchronously, so the archive is complete before its file info is read and
                // any placeholders are removed.
                Archive.ZipFiles(filePaths, m_sceneFolder, zipPath);

                if (m_dummyZip)
                {
                    foreach (String filePath in filePaths)
                    {
                        System.IO.File.Delete(filePath);
                    }
                }

                // The write time and length are read from disk after zipping and stored with the
                // GUID through AddCompressedFileInfo.
                FileInfo zipFileInfo = new FileInfo(zipPath);

                element.AddCompressedFileInfo(zipGuid, zipFileInfo.LastWriteTimeUtc, zipFileInfo.Length);

                if (m_verbose)
                {
                    Console.WriteLine(zipPath + "\n");
                }

                if (m_listener != null)
                {
                    m_listener.EndElement();
                }
            }

            // Reached only after the loop has handled every element.
            if (m_listener != null)
            {
                m_listener.EndFragmentation();
            }
        }

        #endregion Private methods
    }
}
