/*
 * Answers whether the current user may write files or create folders at given paths, moves whole
 * directory trees, and wraps small file chores and the standard Windows file dialogs. Write checks
 * read the access rules of a file or of the nearest existing folder and pass them to CanWrite.
 * CanCreateWriteFile decides which of those to ask, and CanMoveTree asks it for every destination
 * path a tree move would produce. RecurseMoveTree runs that check for the whole tree, then moves
 * files folder by folder, recursing into subfolders. RelativePathTo, CountLinesInFile and the
 * dialog helpers stand alone and share no state.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Security;
using System.Security.Principal;
using System.Security.AccessControl;
using System.Windows.Forms;
using System.Collections.Specialized;

namespace ManagedUtils
{
    public static class FileSystemUtils
    {
        /// <summary>
        /// Judged by the file's rules for the current user, inherited and explicit (see CanWrite).
        /// </summary>
        public static Boolean CanWriteToFile(String file)
        {
            // A missing file throws instead of returning false, so callers that may pass paths of
            // files not yet created should go through CanCreateWriteFile.
            if (!File.Exists(file))
            {
                throw new FileNotFoundException("File does not exists" + file);
            }
            FileSecurity fSecurity;
            try
            {
                fSecurity = File.GetAccessControl(file);
            }
            catch (PlatformNotSupportedException)
            {
                // No ACLs under Mono on Unix: the file's write permission decides.
                return (File.GetAttributes(file) & FileAttributes.ReadOnly) == 0;
            }
            // The two true arguments include both explicit and inherited rules. Asking for
            // SecurityIdentifier makes each rule's identity a SID, so CanWrite can compare it with
            // the current user's SID and group SIDs.
            return CanWrite(fSecurity.GetAccessRules(true, true, typeof(SecurityIdentifier)));
        }

        public static Boolean CanWriteToDirectory(String dir)
        {
            if (!Directory.Exists(dir))
            {
                throw new FileNotFoundException("Directory does not exists" + dir);
            }
            DirectorySecurity dSecurity;
            try
            {
                dSecurity = Directory.GetAccessControl(dir);
            }
            catch (PlatformNotSupportedException)
            {
                // Without ACL support only the read-only attribute is consulted, the same fallback
                // as for files.
                return (File.GetAttributes(dir) & FileAttributes.ReadOnly) == 0;
            }
            return CanWrite(dSecurity.GetAccessRules(true, true, typeof(SecurityIdentifier)));
        }

        /// <summary>
        /// Only rules for the current user or one of its groups count: a rule denying any part of
        /// FileSystemRights.Write gives false, else a rule allowing all of it gives true, and no
        /// matching rule gives false.
        /// </summary>
        private static Boolean CanWrite(AuthorizationRuleCollection rules)
        {
            WindowsIdentity user = WindowsIdentity.GetCurrent();
            Boolean allowed = false;
            foreach (FileSystemAccessRule rule in rules)
            {
                // A rule applies when its SID is the user's own or one of the token's group SIDs;
                // rules for any other principal are skipped.
                if (!rule.IdentityReference.Equals(user.User) && !user.Groups.Contains(rule.IdentityReference))
                {
                    continue;
                }
                // A deny rule touching even one write bit ends the scan at once, so a deny wins
                // wherever it sits among the allow rules.
                if (rule.AccessControlType == AccessControlType.Deny && (rule.FileSystemRights & FileSystemRights.Write) != 0)
                {
                    return false;
                }
                // Allow rules are not combined. If one rule grants only WriteData and another
                // grants only AppendData and the attribute rights, allowed stays false.
                if (rule.AccessControlType == AccessControlType.Allow && (rule.FileSystemRights & FileSystemRights.Write) == FileSystemRights.Write)
                {
                    allowed = true;
                }
            }
            return allowed;
        }

        /// <summary>
        /// Returns full paths of all files below directory, depth first: the files of a folder come
        /// before those of its subfolders, and folders with no files add nothing.
        /// </summary>
        public static List<String> RecurseListAllFiles(String directory)
        {
            if (!Directory.Exists(directory))
            {
                throw new FileNotFoundException("Directory does not exists" + directory);
            }
            List<String> list = new List<String>();
            DirectoryInfo di = new DirectoryInfo(directory);
            FileInfo[] files = di.GetFiles();
            foreach (FileInfo file in files)
            {
                list.Add(file.FullName);
            }
            DirectoryInfo[] dirs = di.GetDirectories();
            foreach (DirectoryInfo dir in dirs)
            {
                list.AddRange(RecurseListAllFiles(dir.FullName));
            }
            return list;
        }

        /// <summary>
        /// Climbs the parents until one exists, then judges creatability only by write rights on
        /// that existing ancestor; with no existing ancestor it cannot be created.
        /// </summary>
        public static Boolean RecurseCanCreateDirectory(DirectoryInfo directory)
        {
            // Only a root has no parent. From CanCreateWriteFile the climb steps up to a root only
            // when that root does not exist, such as an absent drive, so the answer is false.
            if (directory.Parent == null)
            {
                return false;
            }
            if (directory.Parent.Exists)
            {
                return CanWriteToDirectory(directory.Parent.FullName);
            }
            // Example: for C:\data\new\deep with only C:\data present, the first call finds
            // C:\data\new missing and recurses. The second call finds C:\data and returns that
            // folder's write check.
            return RecurseCanCreateDirectory(directory.Parent);
        }

        public static Boolean CanCreateWriteFile(String filename)
        {
            // There are three cases. An existing file is judged by its own rules, a new file in an
            // existing folder by that folder's rules, and a new file in a missing folder by its
            // nearest existing ancestor.
            if (File.Exists(filename))
            {
                return CanWriteToFile(filename);
            }
            else
            {
                FileInfo fi = new FileInfo(filename);
                if (Directory.Exists(fi.DirectoryName))
                {
                    return CanWriteToDirectory(fi.DirectoryName);
                }
                else
                {
                    // fi.Directory is the missing parent folder, so the climb starts from that
                    // folder's parent.
                    return RecurseCanCreateDirectory(fi.Directory);
                }
            }
        }

        /// <summary>
        /// With a list, every unwritable destination is collected and the result is whether none
        /// were found. With null, the first unwritable destination returns false.
        /// </summary>
        public static Boolean CanMoveTree(String startDir, String endDir, List<String> forbiddenDestinations)
        {
            if (forbiddenDestinations != null)
            {
                // Clearing makes the list describe only this call, so a reused list carries no
                // earlier entries.
                forbiddenDestinations.Clear();
            }
            List<String> allFiles = RecurseListAllFiles(startDir);
            foreach (String file in allFiles)
            {
                // The destination mirrors the source layout: with startDir C:\a and endDir D:\b,
                // the file C:\a\x\y.txt maps to D:\b\x\y.txt.
                String newPath = file.Replace(startDir, endDir);
                if (!CanCreateWriteFile(newPath))
                {
                    if (forbiddenDestinations != null)
                    {
                        forbiddenDestinations.Add(newPath);
                    }
                    else
                    {
                        return false;
                    }
                }
            }
            if (forbiddenDestinations != null)
            {
                return forbiddenDestinations.Count == 0;
            }
            return true;
        }

        public static Boolean CanMoveTree(String startDir, String endDir)
        {
            return CanMoveTree(startDir, endDir, null);
        }

        /// <summary>
        /// Moves every file under startDir into endDir with the same subfolder layout and
        /// overwrites files already at the destination. The source folders themselves stay in
        /// place.
        /// </summary>
        public static void RecurseMoveTree(String startDir, String endDir)
        {
            if (!Directory.Exists(startDir))
            {
                throw new FileNotFoundException("Start directory does not exists");
            }
            List<String> forbiddenDestinations = new List<String>();
            // The whole tree is checked before anything moves, and the exception message is built
            // from the collected destinations.
            if (!CanMoveTree(startDir, endDir, forbiddenDestinations))
            {
                throw new IOException("Files cannot be created/updated: " + Collections.ArrayToStringGeneric<String>(forbiddenDestinations, ","));
            }
            List<String> allFiles = RecurseListAllFiles(startDir);
            foreach (String file in allFiles)
            {
                String newPath = file.Replace(startDir, endDir);
                if (!CanCreateWriteFile(newPath))
                {
                    throw new IOException("Files cannot be created/updated: " + newPath);
                }
            }
            // endDir is created here, so each recursive call creates its own subfolder before
            // moving files into it.
            if (!Directory.Exists(endDir))
            {
                Directory.CreateDirectory(endDir);
            }

            DirectoryInfo di = new DirectoryInfo(startDir);
            FileInfo[] files = di.GetFiles();
            foreach (FileInfo file in files)
            {
                String fullFileName = file.FullName;
                String newFilePath = Path.Combine(endDir, file.Name);
                // File.Move fails when the target exists, so an existing destination file is
                // deleted first; this is what makes the move overwrite.
                if(File.Exists(newFilePath))
                {
                    File.Delete(newFilePath);
                }
                File.Move(fullFileName, newFilePath);
            }
            DirectoryInfo[] dirs = di.GetDirectories();
            foreach (DirectoryInfo dir in dirs)
            {
                // Each recursion repeats the permission checks for its own subtree before moving
                // that subtree's files.
                RecurseMoveTree(dir.FullName, Path.Combine(endDir, dir.Name));
            }
        }

        /// <summary>
        /// Returns the relative path from one path to another.
        /// </summary>
        /// <param name="fromDirectory">The source path the result should be relative to. This path is always considered to be a directory.</param>
        /// <param name="toPath">The destination path.</param>
        /// <returns>The relative path or <paramref name="toPath"/> if the paths don't share the same root.</returns>
        /// <exception cref="ArgumentNullException">
        /// 	<para><paramref name="fromDirectory"/> is <see langword="null"/>.</para>
        /// 	<para>- or -</para>
        /// 	<para><paramref name="toPath"/> is <see langword="null"/>.</para>
        /// </exception>
        public static string RelativePathTo(string fromDirectory, string toPath)
        {
            if (fromDirectory == null)
                throw new ArgumentNullException("fromDirectory");

            if (toPath == null)
                throw new ArgumentNullException("toPath");

            // Roots are compared only when both paths are absolute; two relative paths go straight
            // to segment matching.
            bool isRooted = Path.IsPathRooted(fromDirectory) && Path.IsPathRooted(toPath);

            if (isRooted)
            {
                // Roots compare case-insensitively, so C:\ and c:\ count as the same drive.
                bool isDifferentRoot = string.Compare(Path.GetPathRoot(fromDirectory), Path.GetPathRoot(toPath), true) != 0;

                if (isDifferentRoot)
                    return toPath;
            }

            StringCollection relativePath = new StringCollection();

            // Only the platform separator splits segments, so on Windows a path written with / is
            // not split at those slashes.
            string[] fromDirectories = fromDirectory.Split(Path.DirectorySeparatorChar);

            string[] toDirectories = toPath.Split(Path.DirectorySeparatorChar);

            int length = Math.Min(fromDirectories.Length, toDirectories.Length);

            // lastCommonRoot holds the index of the last matching segment; -1 means even the first
            // segments differ.
            int lastCommonRoot = -1;

            // find common root
            for (int x = 0; x < length; x++)
            {
                // Example: from C:\a\b to C:\a\c\d.txt splits into [C:, a, b] and [C:, a, c,
                // d.txt]. Segments 0 and 1 match, so lastCommonRoot becomes 1.
                if (string.Compare(fromDirectories[x], toDirectories[x], true) != 0)
                    break;

                lastCommonRoot = x;
            }

            // With no shared first segment, toPath is returned unchanged. Next, one .. is added
            // for each remaining non-empty from segment, so a trailing separator's empty segment
            // adds none. The remaining to segments follow: .. then c and d.txt in the example.
            if (lastCommonRoot == -1)
                return toPath;

            // add relative folders in from path
            for (int x = lastCommonRoot + 1; x < fromDirectories.Length; x++)
                if (fromDirectories[x].Length > 0)
                    relativePath.Add("..");

            // add to folders to path
            for (int x = lastCommonRoot + 1; x < toDirectories.Length; x++)
                relativePath.Add(toDirectories[x]);

            // create relative path
            string[] relativeParts = new string[relativePath.Count];
            relativePath.CopyTo(relativeParts, 0);
            
            // Joining gives ..\c\d.txt for the example; two identical paths leave no parts and
            // give an empty string.
            string newPath = string.Join(Path.DirectorySeparatorChar.ToString(), relativeParts);
            return newPath;
        }

        /// <summary>
        /// Counts lines as StreamReader.ReadLine splits them: an empty file gives 0, and a final
        /// line ending adds no extra line, so "a\nb\n" gives 2.
        /// </summary>
        public static long CountLinesInFile(String f)
        {
            long count = 0;
            using (StreamReader r = new StreamReader(f))
            {
                while (r.ReadLine() != null) { count++; }
            }
            return count;
        }

        /// <summary>
        /// Shows a modal open dialog that accepts only existing files and paths. selectedFiles is
        /// read after the dialog closes, whatever the result, so callers should check the returned
        /// DialogResult before using it.
        /// </summary>
        public static DialogResult OpenFileDialog(out String[] selectedFiles, String title, String defaultPath, String defaultFile, String wildcard, Boolean multiSelect)
        {
            DialogResult dr;
            using(OpenFileDialog ofd = new OpenFileDialog())
            {
                ofd.CheckFileExists = true;
                ofd.CheckPathExists = true;
                ofd.FileName = defaultFile;
                ofd.Filter = wildcard;
                ofd.InitialDirectory = defaultPath;
                ofd.Multiselect = multiSelect;
                ofd.Title = title;
                dr = ofd.ShowDialog();
                selectedFiles = ofd.FileNames;
            }
            return dr;
        }

        /// <summary>
        /// Saving follows the same pattern: the chosen file need not exist but its folder must, and
        /// picking an existing file asks for confirmation before overwriting.
        /// </summary>
        public static DialogResult SaveFileDialog(out String[] selectedFiles, String title, String defaultPath, String defaultFile, String wildcard, Boolean multiSelect)
        {
            DialogResult dr;
            using(SaveFileDialog ofd = new SaveFileDialog())
            {
                ofd.CheckFileExists = false;
                ofd.CheckPathExists = true;
                ofd.FileName = defaultFile;
                ofd.Filter = wildcard;
                ofd.InitialDirectory = defaultPath;
                ofd.OverwritePrompt = true;
                ofd.Title = title;
                dr = ofd.ShowDialog();
                selectedFiles = ofd.FileNames;
            }
            return dr;
        }

        /// <summary>
        /// The folder dialog offers no button for making a new folder. defaultPath is preselected,
        /// and selectedFolder is read back whatever the result.
        /// </summary>
        public static DialogResult OpenFolderDialog(out String selectedFolder, String title, String defaultPath)
        {
            DialogResult dr;
            using (FolderBrowserDialog ofd = new FolderBrowserDialog())
            {
                ofd.ShowNewFolderButton = false;
                ofd.SelectedPath = defaultPath;
                ofd.Description = title;
                dr = ofd.ShowDialog();
                selectedFolder = ofd.SelectedPath;
            }
            return dr;
        }
    }
}
