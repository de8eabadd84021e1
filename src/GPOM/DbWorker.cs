/*
 * Copies geocache records into a SQLite database on a device and offers raw query helpers for that
 * database and for a local one. The constructor opens both connections and looks up the id of the
 * parent list "GPOM Geocaches" on the device. write_cache creates that list if it is missing, then
 * inserts a child list, a point, the geocache row and its logs in one SQL batch built from
 * positional object arrays. Reads return rows whose values are converted to strings, and writes
 * return the last inserted row id as text. end closes both connections when the caller is done.
 */
using System;
using System.Collections.Generic;
using System.Data.SQLite;

namespace GPOM
{
    public class DbWorker
    {
        /// <summary>
        /// Connection to the local database named by dataSource, opened in the constructor.
        /// </summary>
        private SQLiteConnection connection;
        /// <summary>
        /// Connection to the device database; it stays null when the constructor gets an empty
        /// path, and every device method uses it.
        /// </summary>
        private SQLiteConnection connection_device;
        public string dataSource = "gpom.db";
        helpers h = new helpers();
        /// <summary>
        /// Id of the parent "GPOM Geocaches" list on the device; 0 means it has not been found yet,
        /// and write_cache then creates it.
        /// </summary>
        int device_cache_list;

        /// <summary>
        /// Opening the device database is skipped only for an empty string; any other value is used
        /// as its data source.
        /// </summary>
        public DbWorker(string device_dataSource)
        {
            connection = new SQLiteConnection();
            connection.ConnectionString = "Data Source=" + this.dataSource;
            connection.Open();

            if (device_dataSource != "")
            {
                this.connection_device = new SQLiteConnection();
                this.connection_device.ConnectionString = "Data Source=" + device_dataSource;
                this.connection_device.Open();

                // Values come back as strings, hence the ToString and Convert pair; with no
                // matching list the field keeps 0.
                List<object[]> lists = this.getFromDeviceDB("SELECT id FROM lists WHERE name = \"GPOM Geocaches\"");
                if (lists.Count > 0)
                {
                    this.device_cache_list = Convert.ToInt32(lists[0][0].ToString());
                }
            }
        }

        /// <summary>
        /// Any exception while closing is caught and ignored.
        /// </summary>
        public void end()
        {
            try
            {
                connection.Close();
                connection.Dispose();

                this.connection_device.Close();
                this.connection_device.Dispose();
            }
            catch (Exception)
            { }
        }

        /// <summary>
        /// Mode 0 refuses a cache that already exists on the device and returns false; mode 1
        /// deletes the existing copy and writes it anew; other values write without checking.
        /// cache[2] is compared as the geocache name and cache[5] as the owner name to find an
        /// existing copy.
        /// </summary>
        public bool write_cache(Int32 mode, object[] cache, List<object[]> logs)
        {
            if (this.device_cache_list == 0)
            {
                // writeToDeviceDB returns last_insert_rowid as text, which here is the id of the
                // new parent list.
                this.device_cache_list = Convert.ToInt32(this.writeToDeviceDB("INSERT INTO lists (pid, typ, name, desc, email, keywords, time, flags) VALUES (0,101,\"GPOM Geocaches\",\"Mit GPOM importierte Geocaches\",\"info@cache-tools.example\",\"cache, geocache, GPOM\",\"2015-01-01T00:00:00Z\",0)"));
            }

            // Quotes inside values are doubled so they stay inside the double-quoted SQL literal,
            // e.g. a name a"b becomes "a""b".
            List<object[]> cache_exists = this.getFromDeviceDB("SELECT points.id, points.listid FROM points LEFT JOIN geocaches ON geocaches.pointid = points.id WHERE geocaches.name = \"" + cache[2].ToString().Replace("\"", "\"\"") + "\" AND geocaches.ownername = \"" + cache[5].ToString().Replace("\"", "\"\"") + "\"");
            if (cache_exists.Count > 0 && mode == 0)
            {
                return false;
            }

            // Only the first match is removed: its geocache, log, formula and point rows by point
            // id, and its own list by the list id stored on the point.
            if (mode == 1 && cache_exists.Count > 0)
            {
                this.writeToDeviceDB("DELETE FROM geocaches WHERE pointid = " + cache_exists[0][0].ToString() + "; DELETE FROM geocachelogs WHERE pointid = " + cache_exists[0][0].ToString() + "; DELETE FROM geocacheformula WHERE pointid = " + cache_exists[0][0].ToString() + "; DELETE FROM lists WHERE id = " + cache_exists[0][1].ToString() + "; DELETE FROM points WHERE id = " + cache_exists[0][0].ToString() + ";");
            }

            // Predicts the ids the inserts below will receive from the AUTOINCREMENT counters.
            // This needs a sqlite_sequence row for lists. Points without one have never held a row,
            // so their counter counts as 0.
            List<object[]> sequence_data = this.getFromDeviceDB("SELECT seq, IFNULL((SELECT seq FROM sqlite_sequence WHERE name = \"points\"), 0) AS seq2 FROM sqlite_sequence WHERE name = \"lists\"");
            // With lists seq 7 and points seq 12, the new list is expected to get id 8 and the
            // point 13; the deletes above do not lower these counters. The inserts share one
            // batch, so last_insert_rowid cannot supply the ids between them.
            Int32 listid = Convert.ToInt32(sequence_data[0][0].ToString()) + 1;
            Int32 pointid = Convert.ToInt32(sequence_data[0][1].ToString()) + 1;

            // The per-cache list hangs under the parent list, uses type 140 and is named from
            // cache[20].
            String d = "INSERT INTO lists (pid, typ, name, desc, sym, flags) VALUES (" + this.device_cache_list + ",140,\"" + cache[20].ToString().Replace("\"", "\"\"") + "\",\"\",\"\",0); ";
            // Coordinates from cache[18] and cache[19] are printed with the current culture, so a
            // decimal comma is turned into a dot, e.g. 52,5 becomes 52.5. The time from cache[21]
            // gets a T in place of its space and a trailing Z.
            d += "INSERT INTO points (listid, typ, lat, lon, ele, name, time, desc, sym, url, urlname, type, status, trkseg, ord, hr, cad, ext) VALUES (" + listid + ",40," + this.h.ToDouble(cache[18].ToString()).ToString().Replace(",", ".") + "," + this.h.ToDouble(cache[19].ToString()).ToString().Replace(",", ".") + ",-99999,\"" + cache[20].ToString().Replace("\"", "\"\"") + "\",\"" + cache[21].ToString().Replace(" ", "T").Replace("\"", "\"\"") + "Z\",\"\",\"" + cache[24].ToString().Replace("\"", "\"\"") + "\",\"" + cache[23].ToString().Replace("\"", "\"\"") + "\",\"" + cache[25].ToString().Replace("\"", "\"\"") + "\",\"" + cache[6].ToString().Replace("\"", "\"\"") + "\",0,0,0,0,0,0); ";
            // Links the geocache row to the predicted point id; cacheid and ownerid must parse as
            // 32-bit integers, and the found and oc_ columns get fixed defaults.
            d += "INSERT INTO geocaches (pointid, cacheid, name, placedby, ownerid, ownername, type, container, difficulty, terrain, description, hints, found, oc_awe, oc_diff, oc_size, oc_terr) VALUES (" + pointid + "," + Convert.ToInt32(cache[1].ToString()) + ",\"" + cache[2].ToString().Replace("\"", "\"\"") + "\",\"" + cache[3].ToString().Replace("\"", "\"\"") + "\"," + Convert.ToInt32(cache[4].ToString()) + ",\"" + cache[5].ToString().Replace("\"", "\"\"") + "\",\"" + cache[6].ToString().Replace("\"", "\"\"") + "\",\"" + cache[7].ToString().Replace("\"", "\"\"") + "\",\"" + cache[8].ToString().Replace("\"", "\"\"") + "\",\"" + cache[9].ToString().Replace("\"", "\"\"") + "\",\"" + cache[10].ToString().Replace("\"", "\"\"") + "\",\"" + cache[11].ToString().Replace("\"", "\"\"") + "\",0,-1,-1,-1,-1); ";
            foreach (object[] log in logs)
            {
                // Each log reuses the point id and cache id; log id and finder id are parsed as
                // 64-bit integers, and the log time gets the same T and Z treatment.
                d += "INSERT INTO geocachelogs (pointid, cacheid, logid, time, type, finderid, findername, findertext) VALUES (" + pointid + "," + Convert.ToInt32(cache[1].ToString()) + "," + Convert.ToInt64(log[2].ToString()) + ",\"" + log[3].ToString().Replace(" ", "T").Replace("\"", "\"\"") + "Z\",\"" + log[4].ToString().Replace("\"", "\"\"") + "\"," + Convert.ToInt64(log[5].ToString()) + ",\"" + log[6].ToString().Replace("\"", "\"\"") + "\",\"" + log[7].ToString().Replace("\"", "\"\"") + "\"); ";
            }

            // Everything is sent as one batch, so the predicted ids must still be unused when it
            // runs.
            this.writeToDeviceDB(d);

            return true;
        }
        /// <summary>
        /// Runs Query on the device connection and returns every row, each value converted to its
        /// string form; this is why callers parse numbers with Convert.
        /// </summary>
        public List<object[]> getFromDeviceDB(string Query)
        {
            List<object[]> rows = new List<object[]>();
            SQLiteCommand _command = new SQLiteCommand(this.connection_device);
            _command.CommandText = Query;
            SQLiteDataReader _reader = _command.ExecuteReader();
            while (_reader.Read())
            {
                object[] _data = new object[_reader.FieldCount];
                for (int i = 0; i < _reader.FieldCount; i++)
                {
                    _data[i] = _reader.GetValue(i).ToString();
                }

                rows.Add(_data);
            }

            _reader.Close();
            _reader.Dispose();
            _command.Dispose();
            return rows;
        }

        /// <summary>
        /// Runs Query on the device connection, then asks the same connection for
        /// last_insert_rowid, which SQLite tracks per connection. Returns it as text, or an empty
        /// string if that query gives no row.
        /// </summary>
        public string writeToDeviceDB(string Query)
        {
            string lastInsertedId = "";
            SQLiteCommand _command = new SQLiteCommand(this.connection_device);
            _command.CommandText = Query;
            SQLiteDataReader _reader = _command.ExecuteReader();
            SQLiteCommand _command2 = new SQLiteCommand(this.connection_device);
            _command2.CommandText = "SELECT last_insert_rowid()";
            SQLiteDataReader _reader2 = _command2.ExecuteReader();
            while (_reader2.Read())
            {
                for (int i = 0; i < _reader2.FieldCount; i++)
                {
                    lastInsertedId = _reader2.GetValue(i).ToString();
                }
            }
            _reader2.Close();
            _reader2.Dispose();
            _reader.Close();
            _reader.Dispose();
            _command.Dispose();
            _command2.Dispose();

            return lastInsertedId;
        }

        /// <summary>
        /// Same as getFromDeviceDB, but against the local database.
        /// </summary>
        public List<object[]> getFromLocalDB(string Query)
        {
            List<object[]> rows = new List<object[]>();
            SQLiteCommand _command = new SQLiteCommand(this.connection);
            _command.CommandText = Query;
            SQLiteDataReader _reader = _command.ExecuteReader();
            while (_reader.Read())
            {
                object[] _data = new object[_reader.FieldCount];
                for (int i = 0; i < _reader.FieldCount; i++)
                {
                    _data[i] = _reader.GetValue(i).ToString();
                }

                rows.Add(_data);
            }

            _reader.Close();
            _reader.Dispose();
            _command.Dispose();
            return rows;
        }

        /// <summary>
        /// Same as writeToDeviceDB, but against the local database.
        /// </summary>
        public string writeToLocalDB(string Query)
        {
            string lastInsertedId = "";
            SQLiteCommand _command = new SQLiteCommand(this.connection);
            _command.CommandText = Query;
            SQLiteDataReader _reader = _command.ExecuteReader();
            SQLiteCommand _command2 = new SQLiteCommand(this.connection);
            _command2.CommandText = "SELECT last_insert_rowid()";
            SQLiteDataReader _reader2 = _command2.ExecuteReader();
            while (_reader2.Read())
            {
                for (int i = 0; i < _reader2.FieldCount; i++)
                {
                    lastInsertedId = _reader2.GetValue(i).ToString();
                }
            }
            _reader2.Close();
            _reader2.Dispose();
            _reader.Close();
            _reader.Dispose();
            _command.Dispose();
            _command2.Dispose();

            return lastInsertedId;
        }
    }
}
