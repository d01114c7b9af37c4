/*
 * Fixed names for a download session: its marker folder, list, error, lock and completion files,
 * the resource XML file and the downloader executable.
 */
namespace ManagedUtils
{
    public class DownloadConstants
    {
        public static string resourcesARS = "ARS.xml";
        public static string sessionFolder = ".downloadSession";
        public static string downloadList = ".downloadList";
        public static string downloadErrors = ".downloadErrors";
        public static string downloadLock = ".downloadLock";
        public static string exeDownloader = "TelviDor.exe";
        public static string completed = ".downloadCompleted";
    }
}
