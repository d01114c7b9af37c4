using System;
using System.IO;
using System.Collections.Generic;
using System.Threading;
using LoggerCLIWrapper;
using ResourceManager;
using ManagedUtils;
using ResourceSelector;
using System.Windows.Forms;

using WebRequests;
using CLIWrappers;
using ConfigurationCLIWrapper;
using LayerUpdater.Properties;

namespace LayerUpdater
{
    public class Resources
    {
        /// <summary>
        /// Loads a local and a remote ARS
        /// </summary>
        /// <param name="local">Locally imported ARS</param>
        /// <param name="remote">Server ARS</param>
        public static void Load(out ResourceManager.ResourceManager local, out ResourceManager.ResourceManager remote)
        {
            // LegacyImport fills the local resource manager from resources already present on
            // disk.
            local = new ResourceManager.ResourceManager();
            local.LegacyImport();
            
            byte[] downloadedARS = null;
            if (File.Exists(ManagedUtils.DownloadSession.ARSFilename))
            {
                downloadedARS = ManagedUtils.DownloadSession.ReadARS();
            }

            // Without a stored server list there is nothing to compare against, so a missing or
            // empty file is treated as an error.
            if (downloadedARS == null || downloadedARS.Length == 0)
            {
                throw new Exception("Remote ARS not found");
            }
            
            MemoryStream m = new MemoryStream(downloadedARS);
            remote = new ResourceManager.ResourceManager();
            remote.Load(m);
        }

        /// <summary>
        /// Shows a local ARS
        /// </summary>
        /// <param name="local">Locally imported ARS</param>
        /// <param name="remote">Server ARS</param>
        /// <param name="mode">Mode in which the Resource Selector should be initiated</param>
        public static DialogResult ShowLocal(ResourceManager.ResourceManager local, ResourceManager.ResourceManager remote,                 
            ResourceSelectorForm.ResourceSelectionEnvironment mode)
        {
            IList<Resource> localRes = local.QueryResources();
            // Local resources with no compatible counterpart on the server are removed before
            // display, so the selector shows only resources that can still be transferred.
            foreach (Resource localResource in localRes)
            {
                if (!Resource.ContainsCompatible(remote.QueryResources(), localResource))
                {
                    localResource.Remove();
                }
            }
            ResourceSelectorForm rsf = new ResourceSelectorForm(local, mode);
            return rsf.ShowDialog();
        }
    }

    /// <summary>
    /// This class introduces complete resource downloading functionallity.
    /// It not only provides functionallity to
    /// select, access and verify resources but also to download them.
    /// </summary>
    public class LayerUpdater
    {
        /// <summary>
        /// Gets list with all outdated layers which needs to be downloaded and updated
        /// </summary>
        /// <param name="existingLayers">list of all existing layers</param>
        /// <param name="includeOld">true to include old layers into search; false to exclude old layers</param>
        public List<LayerInfo> GetLayerInfo(List<ExistingLayersData> existingLayers, bool includeOld)
        {
            WebRequests.WebRequests webRequestsObj = new WebRequests.WebRequests();
            byte[] upDatedBuffer = webRequestsObj.GetAvailableLayers();
            LayerUpdateSelector layerUpdater = new LayerUpdateSelector(upDatedBuffer);
            return layerUpdater.GetModifiedLayers(existingLayers, includeOld);
        }

        /// <summary>
        /// Starts workflow to show all updated layers in UI window and let user select
        /// what to download. In this scenario, the application blocks while downloading
        /// </summary>
        /// <param name="existingLayers">list of all existing layers</param>
        /// <param name="hideMosaicButton">value to hide mosaic layers</param>
        /// <returns>List with all layers to download or empty list if cancel button pressed</returns>
        public List<LayerInfo> InteractiveUpdateLayers(List<ExistingLayersData> existingLayers, bool hideMosaicButton)
        {
            Logger.Trace("LayerUpdater", "InteractiveUpdateLayers, existingLayers.Count = " + existingLayers.Count
                        + " hideMosaicButton = " + hideMosaicButton);

            List<LayerInfo> modifiedLayerList = GetLayerInfo(existingLayers, false);

            // If nothing is newer, the user is told so, and the search is repeated with old layers
            // included so the selector still has entries.
            if (modifiedLayerList.Count == 0)
            {
                MessageBox.Show(Messages.Messages.Instance.Get(511));
                modifiedLayerList = GetLayerInfo(existingLayers, true);
            }

            LayerUpdateSelectorGUI luf = new LayerUpdateSelectorGUI(modifiedLayerList, hideMosaicButton);
            luf.Show();

            // The downloader also runs when the selection is empty, for example after the selector
            // was cancelled.
            LayerDownloader downloader = new LayerDownloader(luf.SelectedLayers);
            DialogResult result = downloader.Start();
            // On Cancel an empty list is returned, even though some layers may already have been
            // downloaded.
            if (result == DialogResult.Cancel)
            {
                return new List<LayerInfo>();
            }
            return luf.SelectedLayers;
        }

        /// <summary>
        /// Download existing layers in background.
        /// </summary>
        /// <param name="existingLayers">List of existing layers to download</param>
        /// <returns>list of layer uids that was downloaded</returns>
        public List<LayerInfo> BackgroundUpdateLayers(List<ExistingLayersData> existingLayers)
        {
            Logger.Trace("LayerUpdater", "BackgroundUpdateLayers()");

            List<LayerInfo> updates = GetLayerInfo(existingLayers, false);

            LayerDownloader downloader = new LayerDownloader(updates);
            DialogResult result = downloader.Start();
            if (result == DialogResult.Cancel)
            {
                return new List<LayerInfo>();
            }
            return updates;
        }

        /// <summary>
        /// Download all available layers from server, even the ones that is not downloaded
        /// </summary>
        /// <returns>list of layer uids that was downloaded</returns>
        public List<LayerInfo> DownloadAllLayers()
        {
            Logger.Trace("LayerUpdater", "DownloadAllLayers()");

            WebRequests.WebRequests webRequestsObj = new WebRequests.WebRequests();
            byte[] upDatedBuffer = webRequestsObj.GetAvailableLayers();
            LayerUpdateSelector layerUpdater = new LayerUpdateSelector(upDatedBuffer);
            // This takes every layer the server lists, without comparing against existing layers.
            List<LayerInfo> updates = layerUpdater.ServerLayers;

            LayerDownloader downloader = new LayerDownloader(updates);
            DialogResult result = downloader.Start();
            if (result == DialogResult.Cancel)
            {
                return new List<LayerInfo>();
            }
            return updates;
        }
        /// <summary>
        /// Download a layer from server, even if it has not been downloaded
        /// </summary>
        /// <param name="existingLayers">List of layers to download</param>
        /// <returns>list of layer uids that was downloaded</returns>
        public List<LayerInfo> DownloadLayers(List<ExistingLayersData> existingLayers)
        {
            Logger.Trace("LayerUpdater", "DownloadLayers()");

            List<LayerInfo> updates = GetLayerInfo(existingLayers, true);

            LayerDownloader downloader = new LayerDownloader(updates);
            DialogResult result = downloader.Start();
            if (result == DialogResult.Cancel)
            {
                return new List<LayerInfo>();
            }
            return updates;
        }

        /// <summary>
        /// Obtains the Available Resource List from the server
        /// </summary>
        public ResourceManager.ResourceManager GetARS()
        {
            ResourceManager.ResourceManager remote = new ResourceManager.ResourceManager();
            string scenePath = SceneI.GetScenePath();
            string sceneXmlPath = System.IO.Path.Combine(scenePath, "Data");
            sceneXmlPath = System.IO.Path.Combine(sceneXmlPath, "Scene.xml");

            ManagedUtils.Scena scena = XmlUtils.DeserializeFromXml<ManagedUtils.Scena>(sceneXmlPath, null);
            string sceneFilePath = System.IO.Path.Combine(scenePath, scena.ModelPath);

            double sceneLowerX = 0, sceneLowerY = 0;
            double sceneUpperX = 0, sceneUpperY = 0;
            SceneUtils.GetSceneExtension(sceneFilePath, ref sceneLowerX, ref sceneUpperX, ref sceneLowerY, ref sceneUpperY);
            // The constructor takes left, right, top and bottom.
            Rect r = new Rect(sceneLowerX, sceneUpperX, sceneUpperY, sceneLowerY);

            WebRequests.WebRequests webReq = new WebRequests.WebRequests();
            // This lookup is made without prompting the user for a password.
            webReq.AskForPassword = false;
            byte[] data = webReq.GetAvailableResources(r);
            if (data == null || data.Length == 0)
            {
                throw new System.IO.FileNotFoundException("Server resource list not available");
            }
            System.IO.MemoryStream m = new System.IO.MemoryStream(data);
            // The stream is rewound explicitly before loading.
            m.Position = 0;
            remote.Load(m);
            return remote;
        }

        /// <summary>
        /// Starts the resource selector for the whole scene extent.
        /// </summary>
        /// <returns>A list of layer names associated with a list of url for download</returns>
        public System.Collections.Generic.IList<string> StartResourceSelector()
        {
            // An empty Rect means the whole scene; the main overload skips the rectangle selection
            // when it is zero.
            return StartResourceSelector(new Rect());
        }

        /// <summary>
        /// Starts the resource selector for the specified extent
        /// <param name="rect">
        /// The system will try to check all resources within this extent
        /// </param>
        /// </summary>
        /// <returns>A list of layer names associated with a list of url for download</returns>
        public System.Collections.Generic.IList<string> StartResourceSelector(Rect rect)
        {
            List<Rect> rects = new List<Rect>();
            rects.Add(rect);
            return StartResourceSelector(rects, "");
        }

        /// <summary>
        /// Starts the resource selector for the whole scene extent.
        /// </summary>
        /// <param name="path">default selection filter</param>
        /// <returns>A list of layer names associated with a list of url for download</returns>
        public System.Collections.Generic.IList<string> StartResourceSelector(string path)
        {
            List<Rect> rects = new List<Rect>();
            rects.Add(new Rect());
            return StartResourceSelector(rects, path);
        }

        /// <summary>
        /// Starts the resource selector for the specified extents
        /// <param name="rects">
        /// If a specified extent is empty the system will try to check all resources within this extent
        /// </param>
        /// </summary>
        /// <returns>A list of layer names associated with a list of url for download</returns>
        public System.Collections.Generic.IList<string> StartResourceSelector(System.Collections.Generic.List<Rect> rects)
        {
            return StartResourceSelector(rects, "");
        }

        /// <summary>
        /// Starts the resource selector for the specified extents
        /// <param name="rects">
        /// If a specified extent is empty the system will try to check all resources within this extent
        /// </param>
        /// <param name="path">default selection filter</param>
        /// </summary>
        /// <returns>A list of layer names associated with a list of url for download</returns>
        public System.Collections.Generic.IList<string> StartResourceSelector(System.Collections.Generic.List<Rect> rects, string path)
        {
            // Folder and Hash must be set before any session query, because they identify which
            // session the later calls act on.
            ManagedUtils.DownloadSession.Folder = SceneI.GetScenePath();
            ManagedUtils.DownloadSession.Hash = WebRequests.WebRequests.Hash;
            ResourceManager.ResourceManager local;
            ResourceManager.ResourceManager remote;
            // A leftover session is offered for transfer first; only if the user aborts that
            // dialog is the session deleted.
            if (!ManagedUtils.DownloadSession.IsSessionEmpty())
            {
                Resources.Load(out local, out remote);                
                if (Resources.ShowLocal(local, remote,
                    ResourceSelectorForm.ResourceSelectionEnvironment.DownloadSessionViewer) == DialogResult.Abort)
                {
                    // Deletion can fail temporarily, for example while files are still held open,
                    // so it is retried up to five times, 250 ms apart, until the session reads
                    // empty.
                    for (int i = 0; i < 5; i++)
                    {
                        try
                        {
                            ManagedUtils.DownloadSession.DeleteSession();
                        }
                        catch (Exception)
                        {
                        }
                        if (ManagedUtils.DownloadSession.IsSessionEmpty())
                        {
                            break;
                        }
                        Thread.Sleep(250);
                    }
                }
            }

            System.Collections.Generic.IList<string> urls = new System.Collections.Generic.List<string>();
            // This is reached either when there was no session or when the leftover one was
            // deleted; a session that is kept skips selection and only makes sure the downloader
            // runs.
            if (ManagedUtils.DownloadSession.IsSessionEmpty())
            {
                local = new ResourceManager.ResourceManager();
                string scenePath = CLIWrappers.SceneI.GetScenePath();
                string sceneXmlPath = System.IO.Path.Combine(scenePath, "Data");
                sceneXmlPath = System.IO.Path.Combine(sceneXmlPath, "Scene.xml");

                ManagedUtils.Scena scena = ManagedUtils.XmlUtils.DeserializeFromXml<ManagedUtils.Scena>(sceneXmlPath, null);
                string sceneFilePath = System.IO.Path.Combine(scenePath, scena.ModelPath);

                double sceneLowerX = 0, sceneLowerY = 0;
                double sceneUpperX = 0, sceneUpperY = 0;
                CLIWrappers.SceneUtils.GetSceneExtension(sceneFilePath, ref sceneLowerX, ref sceneUpperX, ref sceneLowerY, ref sceneUpperY);
                ManagedUtils.Rect r = new ManagedUtils.Rect(sceneLowerX, sceneUpperX, sceneUpperY, sceneLowerY);

                WebRequests.WebRequests webReq = new WebRequests.WebRequests();
                byte[] data = webReq.GetAvailableResources(r);
                if (data == null || data.Length == 0)
                {
                    throw new System.IO.FileNotFoundException("Server resource list not available");
                }
                System.IO.MemoryStream m = new System.IO.MemoryStream(data);

                bool continueLoop = false;
                System.Collections.Generic.IList<Guid> uuids = null;
                do
                {
                    // The stream is rewound on each pass because Load reads to the end; each pass
                    // reloads a fresh list before filtering.
                    m.Position = 0;
                    local.Load(m);

                    // When a filter is given, every resource except images (the textures and
                    // their meta files) is dropped if any of its files has a path that differs
                    // from the filter, compared case-insensitively.
                    if (!string.IsNullOrEmpty(path))
                    {
                        IList<Resource> all = local.QueryResources();
                        foreach (Resource r1 in all)
                        {
                            if (r1.Type != ResourceType.Image)
                            {
                                bool rem = false;
                                foreach (ResourceManager.ResourceElement re in r1.Elements)
                                {
                                    foreach (ResourceManager.ResourceFile rf in re.Files)
                                    {
                                        // Is not JS, then only on extension
                                        if (rf.Path.ToLower() != path.ToLower())
                                        {
                                            rem = true;
                                            break;
                                        }
                                    }
                                    if (rem)
                                    { break; }
                                }
                                if (rem)
                                {
                                    // The resource is removed from the manager while the loop
                                    // walks the list returned by QueryResources.
                                    local.Remove(r1);
                                }
                            }
                        }

                    }

                    ResourceSelectorForm rsf = new ResourceSelectorForm(local, ResourceSelectorForm.ResourceSelectionEnvironment.Downloader);

                    if (!rsf.HasResources)
                    {
                        MessageBox.Show(Messages.Messages.Instance.Get(898));
                        return new List<string>();
                    }
                    else
                    {
                        if (WebRequests.WebRequests.IsCapabilityAvailable(WebRequests.WebRequests.ServerCapabilities.SupportsDownloadQuota))
                        {
                            long downloaded = 0;
                            long quota = 0;
                            string user = "";
                            webReq.GetUserQuota(ref downloaded, ref quota, ref user);
                            rsf.SetUserDownloadQuota(WebRequests.WebRequests.LastUser, user, downloaded, quota);
                        }
                        // With a single rectangle, it is preselected only when it is not zero.
                        // Several rectangles are always preselected, and an empty list selects
                        // nothing.
                        if (rects.Count == 1)
                        {
                            if (!rects[0].IsZero)
                            {
                                rsf.SelectRectangle(rects[0]);
                            }
                        }
                        else if (rects.Count > 1)
                        {
                            rsf.SelectRectangles(rects);
                        }
                        if (rsf.ShowDialog() != DialogResult.OK)
                        {
                            return new List<string>();// No files - break
                        }
                        else
                        {
                            uuids = rsf.GetSelectedCompressedFilesUUID();
                            // For image resources, the description and the first file path are
                            // returned as a pair. A resource qualifies only when one of its
                            // elements has a selected compressed UUID.
                            foreach (Resource r1 in rsf.GetSelectedResources())
                            {
                                if (r1.Type == ResourceType.Image)
                                {
                                    if (r1.Elements.Count != 0)
                                    {
                                        if (r1.Elements[0].Files.Count != 0)
                                        {
                                            bool found = false;
                                            for (int i = 0; i < r1.Elements.Count; i++)
                                            {
                                                if (uuids.Contains(r1.Elements[i].CompressedUUID))
                                                {
                                                    found = true;
                                                    break;
                                                }
                                            }
                                            if (found)
                                            {
                                                urls.Add(r1.Description);
                                                urls.Add(r1.Elements[0].Files[0].Path);
                                            }
                                        }
                                    }
                                }
                            }
                            // With no compressed UUIDs selected there is nothing for a session, so
                            // no session is created and the downloader is not started.
                            if (uuids.Count == 0)
                            {
                                return new List<string>(); // Can't check size for elements, possibly only images/textures selected
                            }
                            else
                            {
                                // 1073741824 is 2^30 bytes. Example: 1610612736 bytes gives 1.5,
                                // which shows "1.5 GB" and asks for confirmation.
                                double sizeInGb = (double)rsf.DownloadSize / 1073741824;
                                if (sizeInGb > 1) // 1GB
                                {
                                    string displayText = Messages.Messages.Instance.Get(786) + " " + string.Format("{0:0.0}", sizeInGb) + " GB\n" +
                                        Messages.Messages.Instance.Get(889);

                                    if (MessageBox.Show(displayText,
                                        "3D RTE", MessageBoxButtons.YesNo, MessageBoxIcon.Question)
                                        == DialogResult.Yes)
                                    {
                                        continueLoop = false; //Break DO loop
                                    }
                                    else
                                    {
                                        // If the user declines, the selector opens again with the
                                        // list reloaded, so the user can choose a smaller set.
                                        continueLoop = true; // Rerun the RSF
                                    }
                                }
                                else
                                {
                                    continueLoop = false; //Break DO loop
                                }
                            }
                        }
                    }
                } while (continueLoop); //For the special case when the size is too big

                // The server list is stored with the session; Resources.Load reads it back when a
                // later run finds this session not empty.
                ManagedUtils.DownloadSession.WriteARS(data);
                ManagedUtils.DownloadSession.CreateDownloadSession(uuids);
            }

            if (!ManagedUtils.DownloadSession.IsDownloaderRunning())
            {
                // Application parameters are saved before the downloader starts.
                ApplicationParametersI.Save();
                ManagedUtils.DownloadSession.StartDownloader();
            }
            
            return urls;
        }

        /// <summary>
        /// Gets a set with all available image paths
        /// </summary>
        /// <returns>A list of image paths</returns>
        public System.Collections.Generic.IList<string> GetAvailableImagePaths()
        {
            ResourceManager.ResourceManager remote = GetARS();

            System.Collections.Generic.Dictionary<string, string> hulp = new System.Collections.Generic.Dictionary<string, string>();
            foreach (ResourceManager.Resource r in remote.QueryResources(ResourceManager.ResourceType.Image))
            {
                foreach (ResourceManager.ResourceElement e in r.Elements)
                {
                    foreach (ResourceManager.ResourceFile f in e.Files)
                    {
                        // Keys are used as a set so that a path shared by several elements or
                        // resources appears only once; the stored value is never read.
                        hulp[f.Path] = "dummy";
                    }
                }
            }

            System.Collections.Generic.List<string> toReturn = new System.Collections.Generic.List<string>();
            foreach (string s in hulp.Keys)
            {
                toReturn.Add(s);
            }

            return toReturn;
        }
    }
}
