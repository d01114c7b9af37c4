using System;
using System.Windows.Forms;
using System.Drawing;
using System.Net;
using System.Threading;
using System.IO;
using System.Diagnostics;
using LoggerCLIWrapper;
using ConfigurationCLIWrapper;
using System.ComponentModel;

using Messages;

namespace ManagedUtils.GUI
{
	/// <summary>
	/// The WebViewer is used to show pages from our server and offer downloads right after we have closed down the application
	/// </summary>
    public partial class WebViewer : Form
	{
		public WebViewer(string downloadAndUpdateString, string waitString)
		{
			m_downloadAndUpdateString = downloadAndUpdateString;

			InitializeComponent();

			DisplayText(waitString);
		}

		public void DisplayText(string text)
		{
			const string html = @"<html><head><title>3D RTE</title></head><body><br><br><br>" +
								@"<div style=""text-align: center; font-size:16px; font-family: verdana, georgia; color: #002266""><b>!</b></div></body></html>";
			DisplayHtml(html.Replace("!", text));
		}

		private void DisplayHtml(string html)
		{
			webBrowser.Navigate("about:blank");
	
			// Mono has no browser engine here and never gives a document: the page is then left blank.
			DateTime giveUp = DateTime.Now.AddSeconds(5);
			while (webBrowser.Document == null || webBrowser.Document.Body == null)
			{
				if (DateTime.Now > giveUp) return;
				Application.DoEvents();
			}
			webBrowser.Document.Write(html);
		}

		public void Center()
		{
			// Center form on the primary screen
			Location = new Point(Screen.PrimaryScreen.Bounds.Width/2 - Width/2, Screen.PrimaryScreen.Bounds.Height/2 - Height/2);
		}

		public string URL
		{
			set
			{
				try { webBrowser.Url = m_origin = new Uri(value); }
				catch (Exception) { webBrowser.Url = new Uri("http://www.valnorex.com"); }
			}
		}

        private void webBrowser_FileDownload(object sender, EventArgs e)
		{
			// We only handle exe files, and only from the server whose page the viewer was opened on
			if (!currentUrl.Segments[currentUrl.Segments.Length-1].ToLower().EndsWith(".exe")) return;
			if (m_origin == null || Uri.Compare(currentUrl, m_origin, UriComponents.SchemeAndServer, UriFormat.Unescaped, StringComparison.OrdinalIgnoreCase) != 0) return;

			// Hide and close down the window and the application
			Hide();
			Close();

			// Use the "compiled" url since the "gotten" url is null at this point in the FileDownload event
			DownloadCloseAndStart(currentUrl);
		}

		void webBrowser_Navigating(object sender, WebBrowserNavigatingEventArgs e)
		{
			// We use this to get hold of the url of the exe file, prior to the FileDownload event
			currentUrl = e.Url;
		}

		void webBrowser_Navigated(object sender, WebBrowserNavigatedEventArgs e)
		{
			// We don't need this - Navigating gives us more control
		}

		#region Threads, Downloads, and Starting New Exe...

		private void DummyTask()
		{
			while (downloadClient.IsBusy)
			{
				longTask.ReportProgress(downloadClientProgress);
				Thread.Sleep(1000);
			}
		}

		private void DownloadCloseAndStart(Uri url)
		{
			string filename = Path.Combine(Path.GetTempPath(), url.Segments[url.Segments.Length-1]);

			downloadClient = new WebClient();

			// We need to pass cookies - session handling or the server cannot be sure that the request is valid
			downloadClient.Headers.Add(HttpRequestHeader.Cookie, m_lastCookie);

			downloadClient.DownloadProgressChanged += new DownloadProgressChangedEventHandler(downloadClient_DownloadProgressChanged);
			AsyncCompletedEventArgs downloadResult = null;
			downloadClient.DownloadFileCompleted += delegate(object sender, AsyncCompletedEventArgs e) { downloadResult = e; };
			downloadClient.DownloadFileAsync(url, filename);

			// Long running task that ends when we have finished downloading
			longTask = new LongTask("3D RTE", m_downloadAndUpdateString);
			longTask.TaskDelegate = DummyTask;
			longTask.SupportsCancellation = true;
			longTask.Run();
			longTask.ShowDialog();

			if (!longTask.TaskCompleted || downloadResult == null || downloadResult.Error != null || downloadResult.Cancelled)
			{
				// Cleanup: stop the download so that its file is closed
				downloadClient.CancelAsync();
				while (downloadClient.IsBusy) Thread.Sleep(100);
				try
				{
					if (File.Exists(filename)) File.Delete(filename);
				}
				catch (Exception) {}

				return; // User has cancelled the download, or it failed
			}

			// Let the downloaded application run to update/install etc when the download is completed
			Logger.Trace("WebViewer", "System.Diagnostics.Process.Start(" + filename + ")");
			Process.Start(filename);

			// Exit the application in when the downloaded application starts
			Logger.Trace("WebViewer", "OnExit: exit in WebViewer, DownloadCloseAndStart");
			Logger.ShutDown();
			try
			{
				string watchdogFile = (string)ApplicationParametersI.Value(UserSettingsParams.applicationWatchdogFile);
				if (!string.IsNullOrEmpty(watchdogFile))
				{
					File.Delete(watchdogFile);
				}
			}
			catch(Exception)
			{}

			Environment.Exit(0);
		}

		private void downloadClient_DownloadProgressChanged(object sender, DownloadProgressChangedEventArgs e)
		{
			downloadClientProgress = e.ProgressPercentage;
		}

		#endregion

		private void webBrowser_DocumentCompleted(object sender, WebBrowserDocumentCompletedEventArgs e)
		{
			// We need this to pass cookies - session handling or the server cannot be sure that the request is valid
			m_lastCookie = webBrowser.Document.Cookie;

			// We need to trap clicked links to open them in new browser instances - we need to stay when the request is not an exe file
			HtmlElementCollection elements = webBrowser.Document.Links;
			foreach (HtmlElement element in elements)
			{
				element.AttachEventHandler("onclick", new EventHandler(this.LinkClicked));
			}
		}

		private void LinkClicked(object sender, EventArgs e)
		{
			var element = webBrowser.Document.ActiveElement;
			m_clickedUrl  = element.GetAttribute("href");
		}

		private void webBrowser_NewWindow(object sender, System.ComponentModel.CancelEventArgs e)
		{
			e.Cancel = true;
			// Only web addresses are handed on to the system's browser
			Uri clicked;
			if (Uri.TryCreate(m_clickedUrl, UriKind.Absolute, out clicked) && (clicked.Scheme == Uri.UriSchemeHttp || clicked.Scheme == Uri.UriSchemeHttps))
				Process.Start(clicked.AbsoluteUri);
		}
	}
}
