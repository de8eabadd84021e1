using System;
using System.Collections.Generic;
using System.Data.SQLite;
using GPOM;

/// <summary>
/// Copies every geocache of gpom.db in the working directory, with its logs, onto a connected GoPal
/// device, as the main window does. A cache already on the device is skipped.
/// </summary>
internal static class CopyToDevice
{
    private static void Main()
    {
        List<string> device = new GoPal_Device().check_for_device();
        if (device.Count == 0)
        {
            Console.WriteLine("No GoPal device found.");
            return;
        }

        DbWorker dbw = new DbWorker(device[2]);
        foreach (object[] cache in dbw.getFromLocalDB("SELECT * FROM geocaches"))
        {
            bool written = dbw.write_cache(0, cache, Logs(cache[0]));
            Console.WriteLine((written ? "written: " : "skipped: ") + cache[20]);
        }
        dbw.end();
    }

    private static List<object[]> Logs(object cacheid)
    {
        List<object[]> logs = new List<object[]>();
        using (SQLiteConnection connection = new SQLiteConnection("Data Source=gpom.db"))
        {
            connection.Open();
            SQLiteCommand command = new SQLiteCommand("SELECT * FROM geocachelogs WHERE cacheid = @cacheid", connection);
            command.Parameters.AddWithValue("@cacheid", cacheid);
            using (SQLiteDataReader reader = command.ExecuteReader())
            {
                while (reader.Read())
                {
                    object[] log = new object[reader.FieldCount];
                    reader.GetValues(log);
                    logs.Add(log);
                }
            }
        }
        return logs;
    }
}
