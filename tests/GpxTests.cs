/*
 * Exercises the GPX library through round trips: files from tests/data or built in code are saved
 * to memory, checked against the schema and loaded again, then compared with the original. The
 * tests cover both format versions, the complaints list that loading fills instead of failing,
 * copying tracks, routes and waypoints between files, and removing them.
 */
using System;
using System.IO;
using System.Linq;
using GPX;
using Xunit;

namespace Tests
{
    public class GpxTests
    {
        private static GPXFile Load(string file)
        {
            // The stream is closed once the constructor has read it, so the returned file holds no
            // open handle.
            using (Stream input = File.OpenRead(Temp.Data(file)))
                return new GPXFile(input);
        }

        private static GPXFile SaveAndLoad(GPXFile gpx)
        {
            MemoryStream stream = new MemoryStream();
            gpx.Save(stream);
            // Saving leaves the stream at its end, so rewinding lets the validator read from the
            // first byte; its message becomes the assertion's text when the schema check fails.
            stream.Position = 0;
            string message;
            Assert.True(GPXFile.IsValid(stream, out message), message);
            return new GPXFile(stream);
        }

        [Fact]
        public void Version11FileLoadsWithItsMetadataTracksRoutesAndWaypoints()
        {
            GPXFile gpx = Load("sample11.gpx");
            Assert.Equal(GPX.Version.Version11, gpx.Version);
            Assert.Equal("Ridge walk", gpx.Name);
            Assert.Equal("Ada", gpx.Author);
            Assert.Equal("http://127.0.0.1/ridge", gpx.Link);
            Track track = Assert.Single(gpx.Tracks);
            // The file has one track with one segment of three points, read here as elevations.
            Assert.Equal(1, track.SegmentCount);
            Assert.Equal(new[] { 800.0, 1400, 2100 }, track.Select(p => p.z));
            Assert.Equal("12.5", track.Extensions["distance"]);
            Assert.Equal(new[] { 1900.0, 1500 }, Assert.Single(gpx.Routes).Select(p => p.z));
            Assert.Equal(new[] { "Hut", "Pass" }, gpx.Waypoints.Select(p => p.Name));
            Assert.Equal("Lodge", gpx.Waypoints[0].Symbol);
            Assert.Equal("40", gpx.Waypoints.Extensions["beds"]);
            // Loading succeeds but records exactly one complaint, for a track made of a single
            // element.
            Assert.Equal(new[] { GPXFile.Error.OneElementTrack }, gpx.Complaints);
            // Compare must hold after a save and reload, so writing keeps what reading found.
            Assert.True(GPXFile.Compare(gpx, SaveAndLoad(gpx)));
        }

        [Fact]
        public void Version10FileLoadsAndSavesBack()
        {
            GPXFile gpx = Load("sample10.gpx");
            Assert.Equal(GPX.Version.Version10, gpx.Version);
            Assert.Equal("Lake loop", gpx.Name);
            Assert.Equal("http://127.0.0.1/lake", gpx.Link);
            Assert.Equal(new[] { 45.5, 45.6 }, Assert.Single(gpx.Tracks).Select(p => p.y));
            Assert.Equal("1", gpx.Tracks[0].Extensions["laps"]);
            Assert.Equal(2, Assert.Single(gpx.Routes).Length);
            Assert.Equal("3", gpx.Waypoints.Extensions["boats"]);
            Assert.Empty(gpx.Complaints);
            GPXFile again = SaveAndLoad(gpx);
            // Equals and the file time both survive the round trip.
            Assert.True(gpx.Equals(again));
            Assert.Equal(gpx.Time, again.Time);
            MemoryStream saved = new MemoryStream();
            gpx.Save(saved);
            // The saved text must hold exactly one time element, so the time is written once.
            Assert.Equal(1, System.Text.RegularExpressions.Regex.Matches(System.Text.Encoding.UTF8.GetString(saved.ToArray()), "<time>").Count);
        }

        [Fact]
        public void BadMetadataIsDroppedAndComplainedAbout()
        {
            string message;
            using (Stream input = File.OpenRead(Temp.Data("badmetadata.gpx")))
                Assert.False(GPXFile.IsValid(input, out message));
            Assert.StartsWith("Input stream is invalid", message);
            GPXFile gpx = Load("badmetadata.gpx");
            Assert.Equal(new[] { GPXFile.Error.BadMetadata }, gpx.Complaints);
            Assert.Equal("", gpx.Name);
            Assert.Equal("Kept", gpx.Waypoints[0].Name);
        }

        [Theory]
        [InlineData(GPX.Version.Version10)]
        [InlineData(GPX.Version.Version11)]
        public void CreatedFileSavesAndLoadsTheSameData(GPX.Version version)
        {
            GPXFile gpx = new GPXFile(version);
            gpx.Name = "New";
            gpx.Description = "Made here";
            gpx.Author = "Bob";
            gpx.Time = new DateTime(2022, 3, 4, 5, 6, 7, DateTimeKind.Utc);
            gpx.Link = "http://127.0.0.1/a";
            // The second Link replaces the first, as the reload below shows.
            gpx.Link = "http://127.0.0.1/b";
            // Add appends, Add with an index inserts at that place and Set replaces, so the
            // waypoints end up as W0b then W1, with W0 gone.
            gpx.Waypoints.Add(new Point(7, 45, 300, "W1", "first", new DateTime()));
            gpx.Waypoints.Add(0, new Point(6, 44, 100, "W0", "zero", new DateTime()));
            gpx.Waypoints.Set(0, new Point(6, 44, 100, "W0b", "zero", new DateTime(2022, 3, 4, 4, 0, 0, DateTimeKind.Utc)));
            gpx.AddWaypointExtension("kind", "spring");
            gpx.AddTrack();
            gpx.Tracks[0].Name = "T";
            gpx.Tracks[0].Add(new Point(7, 45, 300, new DateTime(2022, 3, 4, 5, 0, 0, DateTimeKind.Utc)));
            gpx.Tracks[0].Add(new Point(7.1, 45.1, 310, new DateTime(2022, 3, 4, 5, 1, 0, DateTimeKind.Utc)));
            gpx.AddTrackExtension("color", "red");
            gpx.AddRoute();
            gpx.Routes[0].Add(new Point(8, 46, 0, "R1", "", new DateTime()));

            GPXFile again = SaveAndLoad(gpx);
            Assert.True(GPXFile.Compare(gpx, again));
            Assert.Equal(new[] { 6.0, 7.0 }, again.Waypoints.Select(p => p.x));
            Assert.Equal(new[] { "W0b", "W1" }, again.Waypoints.Select(p => p.Name));
            // Times are compared in universal time, so the Kind the loaded value comes back with
            // doesn't matter.
            Assert.Equal(new DateTime(2022, 3, 4, 4, 0, 0, DateTimeKind.Utc), again.Waypoints[0].Time.ToUniversalTime());
            Assert.Equal("spring", again.Waypoints.Extensions["kind"]);
            Assert.Equal("red", again.Tracks[0].Extensions["color"]);
            Assert.Equal("Bob", again.Author);
            Assert.Equal("http://127.0.0.1/b", again.Link);
            Assert.Equal(gpx.Time.ToUniversalTime(), again.Time.ToUniversalTime());
            // The file time set above is kept, not left at the default.
            Assert.NotEqual(default(DateTime), again.Time);

            // A route read without points has none, and takes new ones.
            string number = version == GPX.Version.Version10 ? "0" : "1";
            // The version picks both the version attribute and the matching GPX namespace, so each
            // run of the theory builds a file with one named route and no points.
            GPXFile empty = new GPXFile(new MemoryStream(System.Text.Encoding.UTF8.GetBytes("<gpx version='1." + number
                + "' creator='x' xmlns='http://www.topografix.com/GPX/1/" + number + "'><rte><name>E</name></rte></gpx>")));
            Assert.Equal(0, empty.Routes[0].Length);
            empty.Routes[0].Add(new Point(8, 46, 0, "R1", "", new DateTime()));
            Assert.Equal("R1", Assert.Single(empty.Routes[0]).Name);
        }

        [Fact]
        public void TracksAndRoutesOfTheOtherVersionAreCopiedWithoutAnEmptySlot()
        {
            GPXFile old = Load("sample10.gpx");
            GPXFile gpx = new GPXFile(GPX.Version.Version11);
            // A version 1.0 track and route go into a version 1.1 file; each ends up as the only
            // one of its kind with both of its points, and the single waypoint comes along.
            gpx.AddTrack(old.Tracks[0]);
            gpx.AddRoute(old.Routes[0]);
            gpx.AddWaypoints(old.Waypoints);
            Assert.Equal(2, Assert.Single(gpx.Tracks).Length);
            Assert.Equal(2, Assert.Single(gpx.Routes).Length);
            Assert.Equal("Pier", Assert.Single(gpx.Waypoints).Name);
            Assert.True(GPXFile.Compare(gpx, SaveAndLoad(gpx)));
        }

        [Fact]
        public void TracksRoutesAndWaypointsAreRemoved()
        {
            GPXFile gpx = Load("sample11.gpx");
            // A copy of the track is added before the original at index 0 is removed, so one track
            // is left.
            gpx.AddTrack(gpx.Tracks[0]);
            gpx.RemoveTrack(0);
            gpx.RemoveRoute(0);
            // Index 1 removes the second waypoint and leaves the first; RemoveWaypoints then
            // clears the rest.
            gpx.Waypoints.Remove(1);
            Assert.Equal("Hut", Assert.Single(gpx.Waypoints).Name);
            gpx.RemoveWaypoints();
            GPXFile again = SaveAndLoad(gpx);
            Assert.Single(again.Tracks);
            Assert.Empty(again.Routes);
            Assert.Equal(0, again.Waypoints.Length);
            // Removing a route when none is left throws InvalidDataException.
            Assert.Throws<InvalidDataException>(() => gpx.RemoveRoute(0));
        }
    }
}
