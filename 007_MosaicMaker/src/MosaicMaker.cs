/*
 * Runs the whole mosaic workflow, from picking resources to starting the fragmenter. It checks the
 * configured model path, builds a ResourceManager from the scene and the given raster sources, and
 * drops XML models and empty resources. The selector dialog then loops until the user confirms or
 * cancels, and may load an existing ARS.xml into a separate manager along the way. Unselected
 * elements are removed, the loaded data is merged in, and SceneFragmenter runs with a Fragmenter
 * dialog as its listener. Any exception ends the run with its message shown in an error box.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using ResourceManager;
using ResourceSelector;
using System.IO;

using CLIWrappers;

namespace MosaicMaker
{
    /// <summary>
    /// Mosaic Maker Facade
    /// </summary>
    public class MosaicMaker
    {
        /// <summary>
        /// Runs the MosaicMaker
        /// </summary>
        /// <param name="rasterSources">the raster sources from the application</param>
        public static void Run(Dictionary<String, String> rasterSources)
        {
            // Records whether the user loaded an existing ARS.xml. That choice decides both the
            // output directory and whether dbRm is merged.
            bool loadedARS = false;
            string arsPath = "";

            try
            {
                String path = (String)ConfigurationCLIWrapper.ApplicationParametersI.Value(ConfigurationCLIWrapper.SceneParams.modelPath);

                // A missing or nonexistent model directory stops the run with message 900.
                if (String.IsNullOrEmpty(path) || !Directory.Exists(path))
                {
                    MessageBox.Show(Messages.Messages.Instance.Get(900), "3D RTE", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }

                ResourceManager.ResourceManager rm = new ResourceManager.ResourceManager();
                // Holds only the loaded ARS data. It stays apart from rm until after pruning, so
                // the removals below never touch it.
                ResourceManager.ResourceManager dbRm = new ResourceManager.ResourceManager();

                if (!rm.IsInsideScene(path))
                {
                    MessageBox.Show(
                        Messages.Messages.Instance.Get(899));                
                    return;
                }
                
                rm.LegacyImport();
                rm.AddRasterSources(rasterSources);
 
                // drop xml models
                foreach (Resource r in rm.QueryResources(ResourceType.Model))
                {
                    foreach (ResourceFile f in r.Files)
                    {
                        // The lowercase extension only needs to contain "xml", so ".xml" and
                        // ".XML" both match. The break stops scanning once the resource is
                        // removed.
                        if (Path.GetExtension(f.FullRelativeName).ToLower().Contains("xml"))
                        {
                            r.Remove();
                            break;
                        }
                    }
                }

                // drop empty resources
                foreach (Resource r in rm.QueryResources())
                {
                    if (r.IsEmpty)
                    {
                        r.Remove();
                    }
                }

                ResourceSelectorForm rsf = new ResourceSelectorForm(rm, ResourceSelectorForm.ResourceSelectionEnvironment.Fragmenter);

                // Cancel ends the run, Abort means the user asked to load an ARS.xml, and OK moves
                // on. Any other result shows the selector again.
                while (true)
                {
                    DialogResult dres = rsf.ShowDialog();

                    if (dres == DialogResult.Cancel)
                    {
                        return;
                    }
                    if (dres == DialogResult.Abort)
                    {
                        using (OpenFileDialog ofd = new OpenFileDialog())
                        {
                            ofd.FileName = "ARS.xml";
                            if (ofd.ShowDialog() != DialogResult.OK)
                            {
                                // Cancelling the file dialog clears the flag and shows the
                                // selector again, so neither the merge nor the ARS folder will be
                                // used.
                                loadedARS = false;
                                continue;
                            }

                            arsPath = ofd.FileName;
                        }

                        loadedARS = true;
                        dbRm.Load(arsPath);

                        // The old selector is disposed and a fresh one over the same rm is shown
                        // on the next pass.
                        rsf.Dispose();
                        rsf = new ResourceSelectorForm(rm, ResourceSelectorForm.ResourceSelectionEnvironment.Fragmenter);
                        continue;
                    }
                    if (dres == DialogResult.OK)
                    {
                        break;
                    }
                }

                string outputDirectory = "";

                if (loadedARS)
                {
                    FileInfo fi = new FileInfo(arsPath);
                    // Output goes to the loaded file's folder, for example C:\data\ARS.xml gives
                    // C:\data, where Fragmenter later rewrites ARS.xml.
                    outputDirectory = fi.Directory.FullName;
                }
                else
                {
                    // Select output directory
                    FolderBrowserDialog fbd = new FolderBrowserDialog();
                    fbd.Description = Messages.Messages.Instance.Get(897);
                    fbd.ShowNewFolderButton = true;
                    // Cancelling the folder choice ends the run before anything is removed or
                    // written.
                    if (fbd.ShowDialog() != DialogResult.OK)
                    {
                        return;
                    }

                    outputDirectory = fbd.SelectedPath;
                }

                // The selection comes from the last selector shown. An empty selection ends the
                // run silently.
                IList<ResourceElement> elements = rsf.GetSelectedElements();
                if (elements.Count == 0)
                {
                    return;
                }

                foreach (ResourceElement e in rm.QueryElements())
                {
                    if (!elements.Contains(e))
                    {
                        e.Remove();
                    }
                }

                // Drops resources whose elements were all unselected.
                rm.RemoveEmptyResources();
                
                if (loadedARS)
                {
                    // The merge runs after pruning, so everything loaded from the ARS file is
                    // kept.
                    rm.Merge(dbRm);
                }

                // Fragment!
                Fragmenter fragmenter = new Fragmenter(rm, outputDirectory);

                SceneFragmenter.SceneFragmenter sf = 
                    new SceneFragmenter.SceneFragmenter(
                        elements,
                        SceneI.GetScenePath(),
                        outputDirectory,
                        fragmenter);

                // Fragmentation starts before the dialog is shown. The dialog then stays open
                // until the user closes it, with OK enabled only by EndFragmentation.
                sf.BuildFragments();
                fragmenter.ShowDialog();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "3D RTE", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
    }
}
