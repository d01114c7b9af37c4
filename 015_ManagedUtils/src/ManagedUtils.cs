/*
 * Zips a folder tree or a single file and unpacks archives with the DotNetZip library (Ionic.Zip),
 * and also provides a StringWriter that reports a chosen encoding. ZipFolder lists the tree with
 * GenerateFileList, which also marks empty folders, and hands the list to ZipFiles. ZipSingleFile
 * passes a one-file list rooted at the file's folder. ZipFiles validates every input before
 * creating the archive, and UnZipFile checks every entry's target path before extracting any.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.Text;
using System.IO;
using ConfigurationCLIWrapper;
using Ionic.Zip;

namespace ManagedUtils
{
    /// <summary>
    /// StringWriter normally reports UTF-16. Reporting the given encoding instead lets writers that
    /// read this property, such as an XmlWriter writing its declaration, name that encoding. The
    /// text itself still goes into the StringBuilder as .NET strings.
    /// </summary>
    public class EncodedStringWriter : StringWriter
    {
        private Encoding _Encoding;

        public EncodedStringWriter(StringBuilder sb, Encoding enc) : base(sb)
        {
            _Encoding = enc;
        }

        public override Encoding Encoding
        {
            get
            {
                return _Encoding;
            }
        }
    }


    public class Archive
    {
        #region Private Methods

        /// <summary>
        /// Files come before subfolders at each level. A folder with neither files nor subfolders
        /// is added as its path plus "/", a marker that ZipFiles turns into an empty archive
        /// folder. weAreInTopDirectory stays true only when the folder has no files.
        /// </summary>
        static IList<string> GenerateFileList(string directory)
        {
            IList<string> filesList = new List<string>();
            Boolean weAreInTopDirectory = true;
            foreach (string file in Directory.GetFiles(directory)) // add the files in the directory
            {
                filesList.Add(file);
                weAreInTopDirectory = false;
            }

            if (weAreInTopDirectory && Directory.GetDirectories(directory).Length == 0)
            {
                filesList.Add(directory + "/");
            }

            foreach (string dir in Directory.GetDirectories(directory)) // add each of the directories in this directory
            {
                foreach (string file in GenerateFileList(dir)) // recursive call to get the files in the child directories
                {
                    filesList.Add(file);
                }
            }
            return filesList;
        }

        /// <summary>
        /// Resolves the entry against the base and compares prefixes with a separator appended to
        /// both, ignoring case. Base C:\out rejects C:\out2\x, and ../x.txt resolving to C:\x.txt
        /// fails. An entry resolving to the base itself passes.
        /// </summary>
        static Boolean IsEntryInsideFolder(String baseFullPath, String entryName)
        {
            char[] separators = new char[] { Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar };
            String root = baseFullPath.TrimEnd(separators) + Path.DirectorySeparatorChar;
            String target = Path.GetFullPath(Path.Combine(baseFullPath, entryName));
            return (target.TrimEnd(separators) + Path.DirectorySeparatorChar).StartsWith(root, StringComparison.OrdinalIgnoreCase);
        }

        #endregion

        #region Public Methods

        public static List<String> UnZipFile(String file, String outputFolder)
        {
            List<String> extractedFiles = new List<String>();
            using (ZipFile zip = ZipFile.Read(file))
            {
                // Every entry is checked before the second loop extracts anything, so one entry
                // that points outside the output folder aborts the whole unzip with nothing
                // written.
                String baseFullPath = Path.GetFullPath(String.IsNullOrEmpty(outputFolder) ? "." : outputFolder);
                foreach (ZipEntry zipFiles in zip)
                {
                    if (!IsEntryInsideFolder(baseFullPath, zipFiles.FileName))
                    {
                        throw new System.IO.InvalidDataException("Archive entry is outside of the output folder: " + zipFiles.FileName);
                    }
                }
                foreach (ZipEntry zipFiles in zip)
                {
                    // The returned list holds entry names as stored in the archive, not full
                    // output paths.
                    extractedFiles.Add(zipFiles.FileName);
                    zipFiles.Extract(outputFolder, ExtractExistingFileAction.OverwriteSilently);
                }
            }
            return extractedFiles;
        }

        public static void ZipFiles(IList<string> fileList, String relativePath, String outputFile)
        {
            // Normalizing to backslashes with a trailing backslash lets GetDirectoryName strip
            // just that separator: C:/in becomes C:\in\, and inputFolderPath becomes C:\in.
            relativePath = relativePath.Replace('/', '\\');
            if (!relativePath.EndsWith("\\"))
            {
                relativePath += "\\";
            }
            String inputFolderPath = System.IO.Path.GetDirectoryName(relativePath);
            long totalSize = 0;
            if (!Directory.Exists(relativePath))
            {
                throw new FileNotFoundException("Unexisting input base directory");
            }
            // A first pass validates every input so nothing is written on bad input. Existing
            // empty-folder markers are skipped, and files must exist and sit under
            // inputFolderPath. Separators are appended before comparing, so C:\input2 is not taken
            // for C:\in.
            foreach (String input in fileList)
            {
                if (input.EndsWith("/") && Directory.Exists(input))
                {
                    continue;   // an empty folder, listed by GenerateFileList
                }
                if (!File.Exists(input))
                {
                    throw new FileNotFoundException("Unexisting input file");
                }
                String inputDirectory = System.IO.Path.GetDirectoryName(input);
                
                if (!(inputDirectory + Path.DirectorySeparatorChar).StartsWith(inputFolderPath + Path.DirectorySeparatorChar))
                {
                    throw new System.IO.InvalidDataException("File is not rooted to relative path input param: " + input + " | relative: " + relativePath);
                }
                System.IO.FileInfo fi = new System.IO.FileInfo(input);
                totalSize += fi.Length;
            }
            // The summed size of all files must stay below Int32.MaxValue bytes.
            if (totalSize >= Int32.MaxValue)
            {
                throw new System.IO.InvalidDataException("Unsupported file sets of more than 2Gb");
            }
            using (ZipFile zip = new ZipFile())
            {
                foreach (String input in fileList)
                {
                    String inputDirectory = System.IO.Path.GetDirectoryName(input);
                    String localPath = "";
                    // localPath is the file's folder relative to the base: C:\in\sub\x.txt gets
                    // sub, while a file directly in C:\in gets an empty path and lands at the
                    // archive root.
                    if (inputDirectory.ToLower() == inputFolderPath.ToLower())
                    {
                        localPath = "";
                    }
                    else if (inputDirectory.Length > inputFolderPath.Length)
                    {
                        localPath = inputDirectory.Substring(inputFolderPath.Length + 1);   //Avoid leading path separator
                    }
                    // For a marker such as C:\in\empty/, GetDirectoryName yields C:\in\empty, so
                    // the folder empty is added by name; a marker for the base folder itself adds
                    // nothing.
                    if (input.EndsWith("/"))
                    {
                        if (localPath.Length != 0)
                        {
                            zip.AddDirectoryByName(localPath);
                        }
                        continue;
                    }
                    zip.AddFile(input, localPath);                        
                }
                zip.Save(outputFile);
            }
        }

        public static void ZipFolder(String inputFolderPath, String outputFile)
        {
            IList<string> fileList = GenerateFileList(inputFolderPath); // Generate list of files to be zipped
            ZipFiles(fileList, inputFolderPath, outputFile);
        }

        public static void ZipSingleFile(String inputFile, String outputFile)
        {
            IList<string> fileList = new List<string>();
            fileList.Add(inputFile);
            FileInfo fi = new FileInfo(inputFile);
            // Rooting the list at the file's own folder stores the file at the archive root.
            ZipFiles(fileList, fi.DirectoryName, outputFile);
        }

        #endregion
        
    }
    
}
