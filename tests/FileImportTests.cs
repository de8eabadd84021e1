/*
 * Exercises the import dialog end to end on a real form. A test opens FileImport, hands it a GPX
 * text through reflection as if a file had been chosen, clicks its buttons, waits for the
 * background import by pumping the message loop, and then reads gpom.db back with SQL. Every test
 * shares that one database file in the working directory, so parallel runs are switched off for
 * the whole assembly. Other test classes reuse FreshLocalDb and ImportSample to get a known local
 * database.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using GPOM;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace GPOM.Tests
{
    /// <summary>
    /// Drives the import dialog as a user does: the text of a chosen file is analysed, then the
    /// buttons are clicked, and gpom.db in the working directory is read back.
    /// </summary>
    public class FileImportTests
    {
        /// <summary>
        /// Read once per run from the output folder; the tests below build changed versions of it
        /// with string Replace.
        /// </summary>
        private static readonly string Sample = File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "sample.gpx"));

        /// <summary>
        /// A new gpom.db from the shipped schema, as Program.Main makes it.
        /// </summary>
        internal static void FreshLocalDb()
        {
            // Deleting first makes the schema script build every table anew, so no rows survive
            // from an earlier test.
            File.Delete("gpom.db");
            new helpers().writeToLocalDB(File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "gpom.sql")));
        }

        private static FileImport Open(string gpx)
        {
            FileImport f = new FileImport();
            // The form is shown so that Visible and the refused close below act as they do on
            // screen.
            f.Show();
            Analyse(f, gpx);
            return f;
        }

        /// <summary>
        /// What "Datei auswählen" does with the text of a file that holds a closing tag.
        /// </summary>
        private static void Analyse(FileImport f, string gpx)
        {
            // source and analyze_file are private, so reflection sets the text and runs the
            // analysis the way the file button would, without the file dialog.
            typeof(FileImport).GetField("source", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(f, gpx);
            typeof(FileImport).GetMethod("analyze_file", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(f, null);
        }

        /// <summary>
        /// Imports the sample into a fresh gpom.db with the dialog's default options.
        /// </summary>
        internal static void ImportSample()
        {
            FreshLocalDb();
            FileImport f = Open(Sample);
            Import(f);
            f.Close();
        }

        private static T Find<T>(Form f, string name) where T : Control
        {
            // Searches nested containers too; the control must exist, or indexing the empty result
            // throws.
            return (T)f.Controls.Find(name, true)[0];
        }

        private static string[] Counts(FileImport f)
        {
            ListView list = Find<ListView>(f, "listView1");
            string[] counts = new string[4];
            for (int i = 0; i < 4; i++)
            {
                // Column 1 of each of the first four rows holds a count as text, in the dialog's
                // own row order.
                counts[i] = list.Items[i].SubItems[1].Text;
            }
            return counts;
        }

        private static void Import(FileImport f)
        {
            Find<Button>(f, "buttonImport").PerformClick();
            // The click only starts the import, so the test waits for it to finish before reading
            // the database.
            Wait(f);
        }

        private static void Wait(FileImport f)
        {
            Button close = Find<Button>(f, "buttonClose");
            DateTime until = DateTime.Now.AddSeconds(30);
            // Close stays disabled while an import runs, and pumping events lets the dialog
            // process its messages meanwhile; after 30 seconds the assertion fails instead of
            // hanging.
            while (!close.Enabled && DateTime.Now < until)
            {
                Application.DoEvents();
                Thread.Sleep(10);
            }
            Assert.True(close.Enabled, "the import did not finish");
        }

        private static List<object[]> Rows(string query)
        {
            return new helpers().getFromLocalDB(query);
        }

        [Fact]
        public void AnalysisCountsEachKindAndEnablesImport()
        {
            FileImport f = Open(Sample);
            Assert.Equal(new[] { "1", "1", "2", "2" }, Counts(f));
            Assert.True(Find<Button>(f, "buttonImport").Enabled);

            // Text that is not valid GPX leaves every count at 0 and disables Import again.
            Analyse(f, "<gpx></wpt>");
            Assert.Equal(new[] { "0", "0", "0", "0" }, Counts(f));
            Assert.False(Find<Button>(f, "buttonImport").Enabled);
            f.Close();
        }

        [Fact]
        public void ImportWritesWaypointsTracksAndCachesWithLogs()
        {
            FreshLocalDb();
            FileImport f = Open(Sample);
            Import(f);
            ProgressBar bar = Find<ProgressBar>(f, "progressBar1");
            // A full bar shows that the import reached its last item.
            Assert.Equal(bar.Maximum, bar.Value);
            f.Close();

            List<object[]> waypoints = Rows("SELECT name, time FROM waypoints ORDER BY id");
            Assert.Equal(2, waypoints.Count);
            Assert.Equal("2014-05-03 12:00:00", waypoints[1][1]);
            List<object[]> tracks = Rows("SELECT name, points FROM tracks");
            Assert.Single(tracks);
            // Each point is stored as lat,lon,ele,name,time and the points are joined with ';', so
            // the empty fourth field is a missing name.
            Assert.Equal("52.5,13.25,34,,2014-05-03 07:00:00;52.6,13.3,0,,01.01.2010 00:00:00", tracks[0][1]);

            List<object[]> caches = Rows("SELECT id, cacheid, pointname, lat FROM geocaches ORDER BY cacheid");
            Assert.Equal(2, caches.Count);
            Assert.Equal("Am Main (GC1ABCD)", caches[0][2]);
            List<object[]> logs = Rows("SELECT cacheid, logid, findertext FROM geocachelogs ORDER BY logid");
            Assert.Equal(2, logs.Count);
            // A log row's cacheid is the local id of its cache, not the numeric cache id.
            Assert.Equal(caches[0][0], logs[0][0]);
            Assert.Equal("900001", logs[0][1]);
            Assert.Equal("Danke fuer den Cache", logs[0][2]);
        }

        [Fact]
        public void SecondImportSkipsOrReplacesTrackAndCacheOfTheSameName()
        {
            ImportSample();
            // The cache moves by less than the rounding to 3 decimals, so it counts as the same.
            string changed = Sample.Replace("5 km", "6 km").Replace("Unter dem Stein", "Im Baum").Replace("lat=\"50.12345\"", "lat=\"50.1234\"");
            FileImport f = Open(changed);
            // With Skip, the stored track and cache keep their old description and hint.
            Find<RadioButton>(f, "radioButtonSkip").Checked = true;
            Import(f);
            Assert.Equal("5 km", Assert.Single(Rows("SELECT description FROM tracks"))[0]);
            Assert.Equal("Unter dem Stein", Rows("SELECT hints FROM geocaches ORDER BY cacheid")[0][0]);

            // Replace on the same dialog writes the changed text over the stored track and cache
            // without adding rows.
            Find<RadioButton>(f, "radioButtonReplace").Checked = true;
            Import(f);
            Assert.Equal("6 km", Assert.Single(Rows("SELECT description FROM tracks"))[0]);
            List<object[]> caches = Rows("SELECT id, hints FROM geocaches ORDER BY cacheid");
            Assert.Equal(2, caches.Count);
            Assert.Equal("Im Baum", caches[0][1]);
            Assert.Equal(2, Rows("SELECT * FROM geocachelogs").Count);
            // The two logs remain, and both now belong to the first cache row by its local id.
            Assert.All(Rows("SELECT cacheid FROM geocachelogs"), log => Assert.Equal(caches[0][0], log[0]));

            // The same name at another spot is a new cache.
            Analyse(f, Sample.Replace("lat=\"50.12345\"", "lat=\"50.13\""));
            Import(f);
            Assert.Equal(3, Rows("SELECT * FROM geocaches").Count);
            f.Close();
        }

        [Fact]
        public void CloseButtonClosesTheDialogAndEndsItsWorker()
        {
            FileImport f = Open(Sample);
            // The worker is private; it is read now so the test can still use it after the dialog
            // has ended it.
            DbWorker dbw = (DbWorker)typeof(FileImport).GetField("dbw", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(f);
            Find<Button>(f, "buttonClose").PerformClick();
            Assert.False(f.Visible);
            // Any query on an ended worker throws, which shows that Close ended it.
            Assert.ThrowsAny<Exception>(() => dbw.getFromLocalDB("SELECT * FROM tracks"));

            // The window's own close box is refused while an import runs.
            FreshLocalDb();
            f = Open(Sample);
            Find<Button>(f, "buttonImport").PerformClick();
            // Close is refused during the import, so the form stays visible until Wait sees the
            // Close button enabled again.
            f.Close();
            Assert.True(f.Visible);
            Wait(f);
            Assert.Equal(2, Rows("SELECT * FROM geocaches").Count);
            f.Close();
            Assert.False(f.Visible);
        }

        [Fact]
        public void ReaderTakesCacheFieldsFromTheGroundspeakExtension()
        {
            GPXClass gpx = new GPXClass(Sample);
            // The first waypoint has no cache extension, so its cache object is empty rather than
            // null.
            Assert.Equal("", gpx.WayPoints[0].Groundspeak_Cache.Groundspeak_Name);
            Assert.Empty(gpx.WayPoints[0].Groundspeak_Cache.Groundspeak_Logs);

            // Index 2 is a waypoint carrying the extension; owner and finder ids come from
            // attributes, their names from element text.
            GPXClass.cache cache = gpx.WayPoints[2].Groundspeak_Cache;
            Assert.Equal(new[] { "1234567", "Anna", "4711", "Anna", "Small", "2", "1.5", "Unter dem Stein" },
                new[] { cache.ID, cache.Groundspeak_PlacedBy, cache.Groundspeak_OwnerID, cache.Groundspeak_Owner, cache.Groundspeak_Container, cache.Groundspeak_Difficulty, cache.Groundspeak_Terrain, cache.Groundspeak_EncodedHint });
            GPXClass.cachelog log = cache.Groundspeak_Logs[1];
            Assert.Equal(new[] { "900002", "2014-06-02T10:00:00Z", "Didn't find it", "816", "Carla", "Nicht gefunden" },
                new[] { log.ID, log.Groundspeak_Date, log.Groundspeak_Type, log.Groundspeak_FinderID, log.Groundspeak_Finder, log.Groundspeak_Text });
            Assert.Equal(2, gpx.Tracks[0].Segments.Count);
        }
    }
}
