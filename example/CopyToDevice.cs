using System;
using System.Collections.Generic;
using System.Linq;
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
        // A log's column 1 holds the id of its cache.
        List<object[]> logs = dbw.getFromLocalDB("SELECT * FROM geocachelogs");
        foreach (object[] cache in dbw.getFromLocalDB("SELECT * FROM geocaches"))
        {
            bool written = dbw.write_cache(0, cache, logs.Where(log => log[1].Equals(cache[0])).ToList());
            Console.WriteLine((written ? "written: " : "skipped: ") + cache[20]);
        }
        dbw.end();
    }
}
