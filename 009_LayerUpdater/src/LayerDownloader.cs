/*
 * Downloads a list of layers one after another into temporary files while a modal progress form is
 * shown. The constructor sums the declared sizes for the form. Start opens the form after
 * DownloadSingleLayer queues the first request, and RequestTerminated starts each following
 * request, so only one layer is in flight at a time and m_currentDownload and
 * m_currentStreamToWrite describe it. RequestProgress appends received chunks to the current file
 * and relays progress to the form. On cancel or failure the temporary files are deleted, Filename
 * is cleared and a recorded error is rethrown from Start.
 */
using System;
using System.Collections.Generic;
using WebRequests;
using static ManagedUtils.WebOperations;
using LoggerCLIWrapper;
using System.IO;
using System.Windows.Forms;

namespace LayerUpdater
{
	/// <summary>
	/// Contains the logic to download layers from the state server
	/// </summary>
	public class LayerDownloader : AsyncOperationListener
	{
		
		private WebRequests.WebRequests m_requests = new WebRequests.WebRequests();
		private List<LayerInfo> m_layersToDownload;
		/// <summary>
		/// Index of the layer being downloaded; it starts at -1 so the first DownloadSingleLayer
		/// call advances it to 0.
		/// </summary>
		private int m_currentDownload = -1;
		/// <summary>
		/// Layers with an unknown size add zero, so this total can be smaller than the bytes
		/// actually received.
		/// </summary>
		private long m_totalSizeToDownload;
		/// <summary>
		/// Set in Start before the first DownloadSingleLayer call, since that method notifies it.
		/// </summary>
		private LayerDownloaderListener m_listener;
		private Stream m_currentStreamToWrite;
		/// <summary>
		/// Recorded by RequestTerminated and rethrown by Start after the dialog closes; it stays
		/// null on a plain cancel.
		/// </summary>
		private Exception m_error;

		/// <summary>
		/// Initializes a new instance of the <see cref="LayerDownloader"/> class.
		/// </summary>
		/// <param name="layersToDownload">The layers to download.</param>
		public LayerDownloader(List<LayerInfo> layersToDownload)
		{
			m_layersToDownload = layersToDownload;
			foreach (LayerInfo info in layersToDownload)
			{
				m_totalSizeToDownload += info.Size;
			}
		}

		/// <summary>
		/// Starts the operation.
		/// </summary>
		public System.Windows.Forms.DialogResult Start()
		{
			Logger.Trace("LayerDownloader", "Start(), total size = " + m_totalSizeToDownload);
			LayerDownloaderGUI form = new LayerDownloaderGUI(m_totalSizeToDownload);
			m_listener = form;
			// This is false only for an empty list, in which case no form is shown and OK is
			// returned.
			if (DownloadSingleLayer())
			{
				Logger.Trace("LayerDownloader", "DownloadSingleLayer()");
				DialogResult result = form.ShowDialog();
				// A recorded error triggers cleanup whatever result the dialog returned.
				if (result == DialogResult.Cancel || m_error != null)
				{
					if(m_error == null)
					{
						Logger.Trace("LayerDownloader", "user cancel");
					}
					else
					{
						Logger.Trace("LayerDownloader", "download error: "+m_error.Message);
					}
					Logger.Trace("LayerDownloader", "cleanup...");
					// Removes every temporary file created so far, including those of layers that
					// already finished.
					foreach (LayerInfo layer in m_layersToDownload)
					{
						if (layer.Filename != null && layer.Filename.Length != 0)
						{
							if (File.Exists(layer.Filename))
							{
								File.Delete(layer.Filename);
							}
							layer.Filename = null;
						}
					}
					if (m_error != null)
					{
						Logger.Trace("LayerDownloader", "error: " + m_error.Message);
						throw m_error;
					}

					Logger.Trace("LayerDownloader", "ok...");
					return result;
				}
			}
			// Reached after a completed batch or for an empty list; any result other than Cancel,
			// when there is no error, is reported as OK.
			return DialogResult.OK;
		}

		private bool DownloadSingleLayer()
		{
			// Example: with 3 layers, the fourth call raises the index to 3, which equals Count,
			// so the batch is finished; an empty list stops on the first call.
			++m_currentDownload;
			if (m_currentDownload == m_layersToDownload.Count)
			{
				Logger.Trace("LayerDownloader", "DownloadSingleLayer, stop at count = " + m_currentDownload);
				return false;
			}
			// Path.GetTempFileName creates an empty file, which Append mode then opens for writing
			// at its end.
			string tempFileName = Path.GetTempFileName();
			Logger.Trace("LayerDownloader", "DownloadSingleLayer: " + tempFileName);

			m_currentStreamToWrite = new FileStream(tempFileName, FileMode.Append, FileAccess.Write, FileShare.ReadWrite); 

			// Recorded before the request starts so that the cleanup code can find the file even
			// if the download fails.
			m_layersToDownload[m_currentDownload].Filename = tempFileName;
			m_listener.StartSingleDownload(m_layersToDownload[m_currentDownload].UID);
			m_requests.AsyncDownloadLayer(m_layersToDownload[m_currentDownload].UID, (m_layersToDownload[m_currentDownload].Compression == ManagedTypes.CompressionType.ZIP), this);
			return true;
		}

		public void RequestTerminated(Exception error, bool downloadCancelled)
		{
			if (error == null)
			{
				Logger.Trace("LayerDownloader", "RequestTerminated, downloadCancelled = " + downloadCancelled);
			}
			else
			{
				Logger.Trace("LayerDownloader", "RequestTerminated, downloadCancelled = " + downloadCancelled + " error: "+error.Message);
			}
			
			// The file must be closed before it is deleted or its length is read.
			m_currentStreamToWrite.Flush();
			m_currentStreamToWrite.Close();
			m_currentStreamToWrite.Dispose();
			Logger.Trace("LayerDownloader", "RequestTerminated, stream closed");
			// Cancel and error end the whole batch; no further layers are requested.
			if (downloadCancelled || error != null)
			{
				File.Delete(m_layersToDownload[m_currentDownload].Filename);
				m_layersToDownload[m_currentDownload].Filename = null;
				m_listener.EndSingleDownload();
				m_listener.EndMultipleDownload();
				// This is null on a cancel without an error, so Start detects the cancel through
				// the dialog result.
				m_error = error;
				return;
			}
			else
			{
				FileInfo fi = new FileInfo(m_layersToDownload[m_currentDownload].Filename);
				Logger.Trace("LayerDownloader", "filename = " + m_layersToDownload[m_currentDownload].Filename + " | fi.Length = " + fi.Length);
				// A download under 10240 bytes may be a server error reply instead of layer data,
				// so it is parsed as one before being accepted; larger files skip this check.
				if (fi.Length < 10240)
				{
					string message = "";
					bool isErrorMessage = false;

					FileStream fs = new FileStream(m_layersToDownload[m_currentDownload].Filename, FileMode.Open, FileAccess.Read);
					try
					{
						isErrorMessage = WebRequests.WebRequests.TryParseErrorMessage(fs, out message);

					}
					finally
					{
						if (fs != null)
							fs.Dispose();
					}

					Logger.Trace("LayerDownloader", "isAnErrorMessage = " + isErrorMessage);
					if (isErrorMessage)
					{
						File.Delete(m_layersToDownload[m_currentDownload].Filename);
						m_layersToDownload[m_currentDownload].Filename = null;
						// Turned into an exception so that Start deletes all the files and
						// rethrows it once the dialog closes.
						m_error = new InvalidDataException("Server returned error: "+message);
						m_listener.EndSingleDownload();
						m_listener.EndMultipleDownload();
						return;
					}
				}
			}
			
			m_listener.EndSingleDownload();
			if (!DownloadSingleLayer())
			{
				m_listener.EndMultipleDownload();
			}
			Logger.Trace("LayerDownloader", "RequestTerminated(end)");
		}

		public bool RequestProgress(byte[] data, long bytesTotal)
		{
			m_currentStreamToWrite.Write(data, 0, data.Length);
			long total = data.Length;
			// Example: with Size 0 and a 4096-byte chunk, the reported total is 4096.
			if (m_layersToDownload[m_currentDownload].Size > 0)
				total = m_layersToDownload[m_currentDownload].Size;
			
			// The chunk is already written whatever the form answers.
			if (!m_listener.DownloadProgress(data, total))
			{
				return false;
			}
			return true;
		}
	}
}
