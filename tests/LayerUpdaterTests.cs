/*
 * Drives LayerUpdater inside a ServerFolder scope, from which the expected layer and resource
 * files are read. DialogCloser answers the forms the code opens. Existing supplies three local
 * layers with different dates and letter case, against which the server's list is compared.
 * Downloaded files are checked byte for byte against the server copies. The resource selector test
 * also changes shared state (the download session, stored login settings, processes started for
 * the scene) and undoes it at the end.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using LayerUpdater;
using ManagedUtils;
using ResourceSelector;
using Xunit;

namespace Tests
{
    public class LayerUpdaterTests
    {
        /// <summary>
        /// With these dates, only roads comes back as newer when not all layers are requested.
        /// </summary>
        private static List<ExistingLayersData> Existing()
        {
            return new List<ExistingLayersData>
            {
                new ExistingLayersData { UID = "roads", ModificationDate = new DateTime(2023, 1, 1, 0, 0, 0, DateTimeKind.Utc) },
                new ExistingLayersData { UID = "PARCELS", ModificationDate = new DateTime(2100, 1, 1, 0, 0, 0, DateTimeKind.Utc) },
                new ExistingLayersData { UID = "gone", ModificationDate = new DateTime(2000, 1, 1, 0, 0, 0, DateTimeKind.Utc) },
            };
        }

        /// <summary>
        /// First compares the sorted UIDs with the expected ones. Then it compares each downloaded
        /// file with the first file in the server's layers folder named UID plus any extension.
        /// </summary>
        private static void AssertDownloaded(ServerFolder server, List<LayerInfo> layers, params string[] uids)
        {
            Assert.Equal(uids, layers.Select(l => l.UID).OrderBy(u => u));
            foreach (LayerInfo layer in layers)
                Assert.Equal(File.ReadAllBytes(Directory.GetFiles(server.Path("layers"), layer.UID + ".*")[0]), File.ReadAllBytes(layer.Filename));
        }

        [Fact]
        public void LayerInfoGivesTheNewerServerLayersOrAllOfThem()
        {
            using (ServerFolder server = new ServerFolder())
            {
                // false asks only for layers newer than the local copies; true returns every
                // server layer whatever its date.
                List<LayerInfo> newer = new LayerUpdater.LayerUpdater().GetLayerInfo(Existing(), false);
                LayerInfo roads = Assert.Single(newer);
                Assert.Equal("roads", roads.UID);
                Assert.Equal(ManagedTypes.CompressionType.NONE, roads.Compression);
                Assert.Equal(ManagedTypes.GeometryType.LINESTRING, roads.Geometry);
                Assert.Equal("Main roads", roads.Description);
                Assert.Equal(ManagedTypes.DataType.OGR_CSV, roads.DataType);
                List<LayerInfo> all = new LayerUpdater.LayerUpdater().GetLayerInfo(Existing(), true);
                Assert.Equal(new[] { "parcels", "roads" }, all.Select(l => l.UID).OrderBy(u => u));
                Assert.Equal(ManagedTypes.CompressionType.ZIP, all.First(l => l.UID == "parcels").Compression);
                Assert.Equal(ManagedTypes.GeometryType.AREA, all.First(l => l.UID == "parcels").Geometry);
                Assert.Equal("Parcels & lots", all.First(l => l.UID == "parcels").Description);
            }
        }

        [Fact]
        public void InvalidLayerListIsRefused()
        {
            // Two lists are refused with InvalidDataException while the selector is being built:
            // one without a version attribute, and a version 2 list whose format entry is empty.
            Assert.Throws<InvalidDataException>(() => new LayerUpdateSelector(System.Text.Encoding.UTF8.GetBytes("<layers><layer UID='x'/></layers>")));
            Assert.Throws<InvalidDataException>(() => new LayerUpdateSelector(System.Text.Encoding.UTF8.GetBytes(
                "<layers version='2'><layer UID='x' geometryType='POINT'><formats><format/></formats></layer></layers>")));
        }

        [Fact]
        public void InteractiveUpdateDownloadsTheCheckedLayersOrNothingOnCancel()
        {
            using (ServerFolder server = new ServerFolder())
            {
                List<LayerInfo> chosen;
                // When the selector form appears, the closer presses its selectAll button and
                // closes it with OK. Only the checked layers are then downloaded.
                using (new DialogCloser(DialogResult.OK, f => f.GetType().Name == "LayerUpdateSelectorForm",
                    f => ((Button)f.Controls["selectAll"]).PerformClick()))
                    chosen = new LayerUpdater.LayerUpdater().InteractiveUpdateLayers(Existing(), true);
                AssertDownloaded(server, chosen, "roads");

                // Cancel downloads nothing and returns an empty list.
                using (new DialogCloser(DialogResult.Cancel, f => f.GetType().Name == "LayerUpdateSelectorForm"))
                    Assert.Empty(new LayerUpdater.LayerUpdater().InteractiveUpdateLayers(Existing(), true));
            }
        }

        [Fact]
        public void BackgroundAllAndChosenLayersAreDownloaded()
        {
            using (ServerFolder server = new ServerFolder())
            {
                // Background update takes only the newer roads, and DownloadAllLayers takes every
                // server layer. DownloadLayers follows the local list: PARCELS is matched to the
                // server's parcels, the server's UID is used, and gone, absent on the server, is
                // skipped without error.
                AssertDownloaded(server, new LayerUpdater.LayerUpdater().BackgroundUpdateLayers(Existing()), "roads");
                AssertDownloaded(server, new LayerUpdater.LayerUpdater().DownloadAllLayers(), "parcels", "roads");
                AssertDownloaded(server, new LayerUpdater.LayerUpdater().DownloadLayers(Existing()), "parcels", "roads");
            }
        }

        [Fact]
        public void LayerTheServerLacksEndsTheDownloadWithItsMessage()
        {
            using (ServerFolder server = new ServerFolder())
            {
                LayerInfo ghost = new LayerInfo { UID = "ghost", Size = 10 };
                // Start throws on the server's error, with its message prefixed by "Server
                // returned error: ". Filename stays null because nothing was saved.
                InvalidDataException error = Assert.Throws<InvalidDataException>(() => new LayerDownloader(new List<LayerInfo> { ghost }).Start());
                Assert.Equal("Server returned error: Unknown layer ghost", error.Message);
                Assert.Null(ghost.Filename);
            }
        }

        [Fact]
        public void CatalogueIsAskedForTheScenesExtent()
        {
            using (ServerFolder server = new ServerFolder())
            {
                Scene scene = new Scene();
                scene.MakeViewable();
                ResourceManager.ResourceManager ars = new LayerUpdater.LayerUpdater().GetARS();
                // The catalogue query for the viewable scene's extent yields exactly one element,
                // server.Near.
                Assert.Equal(new[] { server.Near }, ars.QueryElements().Select(e => e.CompressedUUID));
            }
        }

        [Fact]
        public void ResourceSelectorQueuesTheChosenElementsAndStartsTheDownloader()
        {
            using (ServerFolder server = new ServerFolder())
            {
                Scene scene = new Scene();
                scene.MakeViewable();
                WebRequests.WebRequests.Hash = "scenehash";
                ConfigurationCLIWrapper.NativeSettings.SetValue(ConfigurationCLIWrapper.WebConnectionParams.loginPageUser, "anna");
                ConfigurationCLIWrapper.NativeSettings.SetValue(ConfigurationCLIWrapper.WebConnectionParams.loginPagePwd, "secret");
                // The hash and credentials are stored and saved before the selector runs; the user
                // entry is blanked again at the end of the test.
                ConfigurationCLIWrapper.ApplicationParametersI.Save();
                List<string> seen = new List<string>();
                try
                {
                    // Every form shown is recorded, and every item in every list view is checked
                    // before answering OK, so all offered elements are chosen.
                    using (new DialogCloser(form =>
                    {
                        seen.Add(form.GetType().Name);
                        foreach (ListView list in DialogCloser.All(form).OfType<ListView>())
                            foreach (ListViewItem item in list.Items)
                                item.Checked = true;
                        return DialogResult.OK;
                    }))
                        Assert.Empty(new LayerUpdater.LayerUpdater().StartResourceSelector(new Rect(0, 1000, 1000, 0)));
                    Assert.Equal(new[] { "ResourceSelectorForm" }, seen);
                    // The session queue holds the chosen element, and the catalogue data is
                    // written beside it. WaitFor blocks until the .downloadCompleted marker
                    // appears, and only then are the zip bytes compared with the server's.
                    Assert.Equal(new[] { server.Near }, DownloadSession.LoadDownloadSession());
                    Assert.True(File.Exists(DownloadSession.ARSFilename));
                    string zip = Path.Combine(DownloadSession.SessionFolder, server.Near + ".zip");
                    TelviDorTests.WaitFor(Path.Combine(DownloadSession.SessionFolder, ".downloadCompleted"));
                    Assert.Equal(File.ReadAllBytes(server.Path("resources", server.Near + ".zip")), File.ReadAllBytes(zip));
                }
                finally
                {
                    // Processes started for the scene folder are killed even when an assertion
                    // fails, so none outlives the test.
                    TelviDorTests.KillProcessesWith(scene.Folder);
                }

                // A session left over is offered again; confirming its deletion empties it.
                DownloadSession.CreateDownloadSession(new List<Guid> { server.Far });
                seen.Clear();
                bool clicked = false;
                using (new DialogCloser(form =>
                {
                    if (form is ResourceSelectorForm && form.Text == Messages.Messages.Instance.Get(881))
                    {
                        // the session viewer: ask to delete the session, from its own message loop
                        if (!clicked)
                            form.BeginInvoke((Action)((Button)DialogCloser.All(form).First(c => c.Name == "buttonDeleteSession")).PerformClick);
                        // clicked keeps the delete click from being queued again if the callback
                        // sees the viewer a second time.
                        clicked = true;
                        return null;
                    }
                    seen.Add(form.GetType().Name);
                    // Every other form is recorded: the selector is cancelled, and the
                    // confirmation message box is answered Yes.
                    return form is ResourceSelectorForm ? DialogResult.Cancel : DialogResult.Yes;
                }))
                    Assert.Empty(new LayerUpdater.LayerUpdater().StartResourceSelector(new Rect(0, 1000, 1000, 0)));
                Assert.True(DownloadSession.IsSessionEmpty());
                // The message box comes before the selector, so the deletion is confirmed before
                // the selector is cancelled.
                Assert.Equal(new[] { "MessageBoxForm", "ResourceSelectorForm" }, seen);
                ConfigurationCLIWrapper.NativeSettings.SetValue(ConfigurationCLIWrapper.WebConnectionParams.loginPageUser, "");
            }
        }
    }
}
