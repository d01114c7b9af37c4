/*
 * Receives the per-layer start, chunk progress, per-layer end and batch end.
 */
namespace LayerUpdater
{
    interface LayerDownloaderListener
    {
        void StartSingleDownload(string layerUID);
        bool DownloadProgress(byte[] data, long bytesTotal);
        void EndSingleDownload();
        void EndMultipleDownload();
    }
}
