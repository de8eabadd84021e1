/*
 * Finds a navigation device's SQLite database on a mounted drive and removes waypoints, routes,
 * tracks and geocaches from it. check_for_device supplies the database path that every other
 * method takes as its path argument. Each delete method sends its DELETE statements through
 * getFromDeviceDB and then calls ClearLists to remove type 101 lists that are left with nothing in
 * them. getFromDeviceDB opens and closes a new connection on each call, so no connection is shared
 * between calls.
 */
using System;
using System.Data.SQLite;
using System.IO;
using System.Collections.Generic;

namespace GPOM
{

    public class GoPal_Device
    {
        public GoPal_Device()
        {
            
        }

        /// <summary>
        /// A type 101 list is deleted when no list has it as pid. It is also deleted, along with
        /// that child, when its first child has no points. Lists that still hold points are kept.
        /// </summary>
        public void ClearLists(string path)
        {
            List<Object[]> lists = getFromDeviceDB("SELECT id, pid FROM lists WHERE typ = 101", path);
            foreach (Object[] item in lists)
            {

                List<Object[]> children = getFromDeviceDB("SELECT id, pid FROM lists WHERE pid = " + item[0].ToString(), path);

                if (children.Count == 0)
                {
                    getFromDeviceDB("DELETE FROM lists WHERE id = " + item[0].ToString(), path);
                }
                else
                {
                    // Only children[0] is examined: a parent with two children whose first child
                    // is empty loses itself and that first child, while the second child remains.
                    List<Object[]> points = getFromDeviceDB("SELECT id FROM points WHERE listid = " + children[0][0].ToString(), path);

                    if (points.Count == 0)
                    {
                        getFromDeviceDB("DELETE FROM lists WHERE id = " + item[0].ToString(), path);
                        getFromDeviceDB("DELETE FROM lists WHERE id = " + children[0][0].ToString(), path);
                    }
                }
            }
            // This runs on every call, so each delete method also empties the whole history table
            // and all type 190 lists.
            getFromDeviceDB("DELETE FROM history", path);
            getFromDeviceDB("DELETE FROM lists WHERE typ = 190", path);
        }

        public void DeleteAllWP(string path)
        {
            getFromDeviceDB("DELETE FROM points WHERE typ = 10", path);
            ClearLists(path);
        }
        public void DeleteTrack(int id, int pid, string path)
        {
            // Both the track list (id) and its parent list (pid) are removed, but points are
            // matched only on listid = id.
            getFromDeviceDB("DELETE FROM lists WHERE id = " + id + "; DELETE FROM lists WHERE id = " + pid + "; DELETE FROM points WHERE listid = " + id, path);
            ClearLists(path);
        }

        public void DeleteGC(int pointid, string path)
        {
            // If no geocache has this pointid, geoid is empty and geoid[0] throws before anything
            // is deleted.
            List<Object[]> geoid = getFromDeviceDB("SELECT id FROM geocaches WHERE pointid = " + pointid, path);
            getFromDeviceDB("DELETE FROM history WHERE geoid = " + geoid[0][0].ToString() + "; DELETE FROM points WHERE id = " + pointid + "; DELETE FROM lists WHERE pid = " + pointid + "; DELETE FROM geocaches WHERE pointid = " + pointid + "; DELETE FROM geocachelogs WHERE pointid = " + pointid + "; DELETE FROM geocacheformula WHERE pointid = " + pointid, path);
            ClearLists(path);
        }

        public void DeleteAllGC(string path)
        {
            getFromDeviceDB("DELETE FROM history; DELETE FROM points WHERE typ = 40; DELETE FROM lists WHERE typ = 140; DELETE FROM geocaches; DELETE FROM geocachelogs; DELETE FROM geocacheformula", path);
            ClearLists(path);
        }

        public void DeleteAllTracks(string path)
        {
            getFromDeviceDB("DELETE FROM lists WHERE typ = 130; DELETE FROM points WHERE typ = 30", path);
            ClearLists(path);
        }

        public void DeleteAllRoutes(string path)
        {
            getFromDeviceDB("DELETE FROM lists WHERE typ = 120; DELETE FROM points WHERE typ = 20 OR typ = 70", path);
            ClearLists(path);
        }

        /// <summary>
        /// Returns a flat list holding three entries per matching drive, in this order: volume
        /// label, root directory, full database path.
        /// </summary>
        public List<string> check_for_device()
        {
            List<string> device_info = new List<string>{};
            DriveInfo[] drives = DriveInfo.GetDrives();
            foreach (DriveInfo d in drives)
            {
                try
                {
                    // The root directory string already ends in a backslash, so a root of E:\
                    // yields E:\MNAV\geos.med.
                    if (File.Exists(d.RootDirectory + "MNAV\\geos.med"))
                    {
                        device_info.Add(d.VolumeLabel);
                        device_info.Add(d.RootDirectory.ToString());
                        device_info.Add(d.RootDirectory + "MNAV\\geos.med");
                    }
                }
                //in case we don't have permissions for the drive
                catch (Exception)
                {

                }
            }
            
            return device_info;
        }


        /// <summary>
        /// Runs Query against the database file at path and returns one object array per result
        /// row. DELETE statements return no rows, so those callers get an empty list.
        /// </summary>
        public List<Object[]> getFromDeviceDB(string Query, string path)
        {
            List<Object[]> list = new List<Object[]>();

            SQLiteConnection sqlite_conn;
            sqlite_conn = new SQLiteConnection();
            sqlite_conn.ConnectionString = "Data Source=" + path;
            sqlite_conn.Open();
            SQLiteCommand sqlite_cmd;
            sqlite_cmd = new SQLiteCommand(sqlite_conn);
            sqlite_cmd.CommandText = Query;
            SQLiteDataReader reader = sqlite_cmd.ExecuteReader();

            while (reader.Read())
            {
                Object[] row;
                row = new Object[reader.FieldCount];
                for (int counter = 0; counter < reader.FieldCount; counter++)
                    row[counter] = reader.GetValue(counter).ToString();
                list.Add(row);
            }

            reader.Close();
            reader.Dispose();
            sqlite_cmd.Dispose();
            sqlite_conn.Close();
            sqlite_conn.Dispose();
            return list;
        }
    }
}
