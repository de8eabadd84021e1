/*
 * Checks the device database calls against a real SQLite file. Each test gets its own file under a
 * new GUID name, built from the schema script by the constructor and deleted by Dispose, so no
 * test sees another's rows. Caches come from the local database after a fresh sample import; the
 * tests write them with DbWorker.write_cache, remove them with the device's delete calls and check
 * the rows through plain SQL. Values read back from the device arrive as strings, which is why
 * ids, coordinates and types are compared as text.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using GPOM;
using Xunit;

namespace GPOM.Tests
{
    /// <summary>
    /// Runs the device calls on a fresh device stand-in (stubs/geos.med.sql) in a temp folder,
    /// with geocaches that the import dialog wrote into gpom.db.
    /// </summary>
    public class DeviceTests : IDisposable
    {
        private readonly string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".med");
        private readonly GoPal_Device device = new GoPal_Device();

        public DeviceTests()
        {
            // The schema script is sent through the same query call the tests use, and running it
            // against a path that does not exist yet leaves a database holding the seeded rows.
            device.getFromDeviceDB(File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "geos.med.sql")), path);
        }

        public void Dispose()
        {
            File.Delete(path);
        }

        private List<object[]> Device(string query)
        {
            return device.getFromDeviceDB(query, path);
        }

        /// <summary>
        /// The rows of the imported sample, as the main window reads them: each cache from
        /// SELECT * FROM geocaches and its logs by the cache's id.
        /// </summary>
        private static List<object[]> Caches()
        {
            FileImportTests.ImportSample();
            // Importing first means every call starts from a fresh gpom.db, so row 0 is always the
            // cache with the lowest cacheid.
            return new helpers().getFromLocalDB("SELECT * FROM geocaches ORDER BY cacheid");
        }

        private static List<object[]> Logs(object[] cache)
        {
            // Column 1 of a log row holds its cache's id and column 0 of a cache row is that id,
            // so this keeps only the logs of the given cache, ordered by logid.
            return new helpers().getFromLocalDB("SELECT * FROM geocachelogs ORDER BY logid").Where(log => log[1].Equals(cache[0])).ToList();
        }

        [Fact]
        public void WriteCacheMode0WritesANewCacheWithItsLogsAndSkipsItAgain()
        {
            object[] cache = Caches()[0];
            DbWorker dbw = new DbWorker(path);
            Assert.True(dbw.write_cache(0, cache, Logs(cache)));

            // A cache becomes a point of type 40 inside a list of type 140, and that list's parent
            // is the GPOM Geocaches folder checked next.
            object[] point = Assert.Single(Device("SELECT points.id, points.name, points.lat, lists.typ, lists.pid FROM points JOIN lists ON lists.id = points.listid WHERE points.typ = 40"));
            Assert.Equal(new object[] { "Am Main (GC1ABCD)", "50.12345", "140" }, new[] { point[1], point[2], point[3] });
            Assert.Equal(point[4], Assert.Single(Device("SELECT id FROM lists WHERE name = 'GPOM Geocaches'"))[0]);
            // The geocaches row is found by the numeric cache id and must refer to the new point.
            Assert.Equal(point[0], Assert.Single(Device("SELECT pointid FROM geocaches WHERE cacheid = 1234567"))[0]);
            List<object[]> logs = Device("SELECT pointid, logid, time, findertext FROM geocachelogs ORDER BY logid");
            Assert.Equal(2, logs.Count);
            Assert.Equal(new object[] { point[0], "900001", "2014-06-01T10:00:00Z", "Danke fuer den Cache" }, logs[0]);

            // Mode 0 writes only new caches: the same cache again returns false and adds neither a
            // row nor logs.
            Assert.False(dbw.write_cache(0, cache, Logs(cache)));
            Assert.Single(Device("SELECT * FROM geocaches"));
            Assert.Equal(2, Device("SELECT * FROM geocachelogs").Count);

            // A device that has never held a point has no sequence row for points yet.
            Device("DELETE FROM geocaches; DELETE FROM geocachelogs; DELETE FROM points; DELETE FROM sqlite_sequence WHERE name = 'points'");
            // With the sequence row gone the write still succeeds, and the new point gets id 1.
            Assert.True(dbw.write_cache(0, cache, Logs(cache)));
            Assert.Equal("1", Assert.Single(Device("SELECT pointid FROM geocaches"))[0]);
            dbw.end();
        }

        [Fact]
        public void WriteCacheMode1ReplacesOtherModesInsertAndTheListIsReused()
        {
            List<object[]> caches = Caches();
            DbWorker dbw = new DbWorker(path);
            dbw.write_cache(0, caches[0], Logs(caches[0]));
            // Mode 1 overwrites the cache already on the device, leaving one cache, one point, one
            // list and the same two logs.
            Assert.True(dbw.write_cache(1, caches[0], Logs(caches[0])));
            Assert.Single(Device("SELECT * FROM geocaches"));
            Assert.Single(Device("SELECT * FROM points WHERE typ = 40"));
            Assert.Single(Device("SELECT * FROM lists WHERE typ = 140"));
            Assert.Equal(2, Device("SELECT * FROM geocachelogs").Count);

            // Mode 2 inserts even though the cache is already there, which gives a second
            // geocaches row.
            Assert.True(dbw.write_cache(2, caches[0], Logs(caches[0])));
            Assert.Equal(2, Device("SELECT * FROM geocaches").Count);
            dbw.end();

            // A new worker on the same file must find the existing GPOM Geocaches folder and not
            // make another one.
            DbWorker second = new DbWorker(path);
            second.write_cache(0, caches[1], Logs(caches[1]));
            second.end();
            Assert.Single(Device("SELECT * FROM lists WHERE name = 'GPOM Geocaches'"));
            // Every written cache has its own list of type 140 under that folder: two from
            // caches[0] and one from caches[1].
            Assert.Equal(3, Device("SELECT * FROM lists WHERE typ = 140 AND pid = (SELECT id FROM lists WHERE typ = 101 AND name = 'GPOM Geocaches')").Count);
        }

        [Fact]
        public void DeleteGCRemovesTheCacheItsLogsAndItsHistory()
        {
            object[] cache = Caches()[0];
            DbWorker dbw = new DbWorker(path);
            dbw.write_cache(0, cache, Logs(cache));
            dbw.end();
            // Links a history row to the written cache, so the test can see that the delete clears
            // it too.
            Device("INSERT INTO history (geoid) SELECT id FROM geocaches");

            // DeleteGC takes the point id, not the cacheid; the value comes back as a string and
            // is converted first.
            device.DeleteGC(Convert.ToInt32(Device("SELECT pointid FROM geocaches")[0][0]), path);
            Assert.Empty(Device("SELECT * FROM points WHERE typ = 40"));
            Assert.Empty(Device("SELECT * FROM geocaches"));
            Assert.Empty(Device("SELECT * FROM geocachelogs"));
            Assert.Empty(Device("SELECT * FROM history"));
            // The seeded track keeps its folder.
            Assert.Equal(2, Device("SELECT * FROM points WHERE typ = 30").Count);
            Assert.Single(Device("SELECT * FROM lists WHERE name = 'Tracks'"));
        }

        [Fact]
        public void DeleteTrackRemovesItsListsAndPoints()
        {
            // The seeded file holds only the track, so after this delete no list or point is left.
            device.DeleteTrack(2, 1, path);
            Assert.Empty(Device("SELECT * FROM lists"));
            Assert.Empty(Device("SELECT * FROM points"));
        }

        [Fact]
        public void DeleteAllCallsRemoveTheirKindAndClearListsDropsEmptyFolders()
        {
            List<object[]> caches = Caches();
            DbWorker dbw = new DbWorker(path);
            foreach (object[] cache in caches)
            {
                dbw.write_cache(0, cache, Logs(cache));
            }
            dbw.end();
            // A waypoint, a route in a folder of its own, an empty folder, a list of type 190 and a
            // history row.
            Device("INSERT INTO points (listid, typ, name) VALUES (0, 10, 'Bank'); INSERT INTO lists (pid, typ, name) VALUES (0, 101, 'Routen'); INSERT INTO lists (pid, typ, name) VALUES (last_insert_rowid(), 120, 'Runde'); INSERT INTO points (listid, typ, name) VALUES (last_insert_rowid(), 20, 'Start'); INSERT INTO lists (pid, typ, name) VALUES (0, 101, 'Leer'); INSERT INTO lists (pid, typ, name) VALUES (0, 190, 'Zuletzt'); INSERT INTO history (geoid) VALUES (1)");

            // Besides the waypoints, DeleteAllWP clears the empty folder, the type 190 list and
            // the history, while the three type 101 folders that still hold items stay.
            device.DeleteAllWP(path);
            Assert.Empty(Device("SELECT * FROM points WHERE typ = 10"));
            Assert.Empty(Device("SELECT * FROM lists WHERE name = 'Leer' OR typ = 190"));
            Assert.Empty(Device("SELECT * FROM history"));
            Assert.Equal(3, Device("SELECT * FROM lists WHERE typ = 101").Count);

            device.DeleteAllRoutes(path);
            Assert.Empty(Device("SELECT * FROM points WHERE typ = 20"));
            Assert.Empty(Device("SELECT * FROM lists WHERE name = 'Routen' OR typ = 120"));

            // With its caches gone, GPOM Geocaches is empty and disappears along with their lists.
            device.DeleteAllGC(path);
            Assert.Empty(Device("SELECT * FROM points WHERE typ = 40"));
            Assert.Empty(Device("SELECT * FROM geocaches"));
            Assert.Empty(Device("SELECT * FROM geocachelogs"));
            Assert.Empty(Device("SELECT * FROM lists WHERE name = 'GPOM Geocaches' OR typ = 140"));

            // Tracks are the last items left, so afterwards both tables are empty.
            device.DeleteAllTracks(path);
            Assert.Empty(Device("SELECT * FROM points"));
            Assert.Empty(Device("SELECT * FROM lists"));
        }

        [Fact]
        public void CheckForDeviceFindsTheDatabaseOnADrive()
        {
            // The file is laid there only when none exists and removed afterwards only in that
            // case, so an existing file is left alone; the call must report the drive root at
            // index 1 and this path at index 2.
            string laid = "/MNAV\\geos.med";
            bool lay = !File.Exists(laid);
            if (lay)
            {
                File.Copy(path, laid);
            }
            try
            {
                List<string> found = device.check_for_device();
                Assert.Equal(new[] { "/", laid }, new[] { found[1], found[2] });
            }
            finally
            {
                if (lay)
                {
                    File.Delete(laid);
                }
            }
        }
    }
}
