/*
 * Turns a GPX document into plain objects whose every value stays a string: the constructor parses
 * the whole text once, walks the root's direct wpt, trk and rte children in that order, and hands
 * each element to the matching nested class. Each nested constructor pulls its own fields through
 * the shared static helpers. Children, Child, Text and Attribute all accept a null element and
 * then yield nothing or "", so a constructor can read an absent nested element without checking
 * for it first. Nothing is converted to numbers or dates, so coordinates, elevations and times
 * stay exactly as written.
 */
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace GPOM
{
    /// <summary>
    /// Reads the waypoints, tracks and routes of a GPX text, with the groundspeak:cache extension of
    /// GPX 1.0 on waypoints. Elements are matched by local name. Text members are "" when the file
    /// lacks them, and text that is not XML throws.
    /// </summary>
    public class GPXClass
    {
        /// <summary>
        /// Filled only by the constructor, in document order; a list stays empty when the root has
        /// no child of that kind.
        /// </summary>
        public List<wpt> WayPoints = new List<wpt>();
        public List<trk> Tracks = new List<trk>();
        public List<rte> Routes = new List<rte>();

        public GPXClass(string source)
        {
            // Only the root's direct children are scanned, so a waypoint nested deeper than that
            // is not read.
            XElement gpx = XDocument.Parse(source).Root;
            foreach (XElement e in Children(gpx, "wpt"))
            {
                WayPoints.Add(new wpt(e));
            }
            foreach (XElement e in Children(gpx, "trk"))
            {
                Tracks.Add(new trk(e));
            }
            foreach (XElement e in Children(gpx, "rte"))
            {
                Routes.Add(new rte());
            }
        }

        /// <summary>
        /// Elements() yields direct children only. A null parent gives an empty sequence instead of
        /// throwing, which is what lets the callers chain Child and Children on optional elements.
        /// </summary>
        private static IEnumerable<XElement> Children(XElement e, string name)
        {
            if (e == null)
            {
                return Enumerable.Empty<XElement>();
            }
            return e.Elements().Where(c => c.Name.LocalName == name);
        }

        private static XElement Child(XElement e, string name)
        {
            // The first match wins and later duplicates, such as a second name element, are
            // ignored; the result is null when there is none or e is null.
            return Children(e, name).FirstOrDefault();
        }

        private static string Text(XElement e, string name)
        {
            XElement c = Child(e, name);
            // XElement.Value joins the text of all descendants, so an element holding child markup
            // still yields its flattened text.
            return c == null ? "" : c.Value;
        }

        private static string Attribute(XElement e, string name)
        {
            // A missing element and a missing attribute both give "", so callers cannot tell the
            // two apart.
            XAttribute a = e == null ? null : e.Attribute(name);
            return a == null ? "" : a.Value;
        }

        public class coordinates
        {
            public string lat;
            public string lon;
        }

        public class wpt
        {
            public string Name, Desc, Time, URL, URLName, Sym, Type, Ele, Cmt;
            /// <summary>
            /// Created together with the waypoint so it is never null; both parts come from
            /// attributes of the wpt element itself.
            /// </summary>
            public coordinates Coordinates = new coordinates();
            public cache Groundspeak_Cache;

            public wpt(XElement e)
            {
                Name = Text(e, "name");
                Desc = Text(e, "desc");
                Time = Text(e, "time");
                URL = Text(e, "url");
                URLName = Text(e, "urlname");
                Sym = Text(e, "sym");
                Type = Text(e, "type");
                Ele = Text(e, "ele");
                Cmt = Text(e, "cmt");
                Coordinates.lat = Attribute(e, "lat");
                Coordinates.lon = Attribute(e, "lon");
                // Only the first cache child is read, and the field is never null, so an empty
                // Groundspeak_Name is how a plain waypoint shows.
                Groundspeak_Cache = new cache(Child(e, "cache"));
            }
        }

        public class cache
        {
            public string ID, Groundspeak_Name, Groundspeak_PlacedBy, Groundspeak_OwnerID, Groundspeak_Owner, Groundspeak_Type, Groundspeak_Container, Groundspeak_Difficulty, Groundspeak_Terrain, Groundspeak_ShortDescription, Groundspeak_LongDescription, Groundspeak_EncodedHint;
            public List<cachelog> Groundspeak_Logs = new List<cachelog>();

            /// <summary>
            /// A waypoint without the extension passes null and gets an empty cache.
            /// </summary>
            public cache(XElement e)
            {
                ID = Attribute(e, "id");
                Groundspeak_Name = Text(e, "name");
                Groundspeak_PlacedBy = Text(e, "placed_by");
                // The owner's id is an attribute of the owner element while its text is the
                // owner's name; both come from the first owner child.
                Groundspeak_OwnerID = Attribute(Child(e, "owner"), "id");
                Groundspeak_Owner = Text(e, "owner");
                Groundspeak_Type = Text(e, "type");
                Groundspeak_Container = Text(e, "container");
                Groundspeak_Difficulty = Text(e, "difficulty");
                Groundspeak_Terrain = Text(e, "terrain");
                Groundspeak_ShortDescription = Text(e, "short_description");
                Groundspeak_LongDescription = Text(e, "long_description");
                Groundspeak_EncodedHint = Text(e, "encoded_hints");
                // Only the log children of the first logs element are read, in file order; without
                // a logs element Child gives null and Children turns that into an empty loop.
                foreach (XElement l in Children(Child(e, "logs"), "log"))
                {
                    Groundspeak_Logs.Add(new cachelog(l));
                }
            }
        }

        public class cachelog
        {
            public string ID, Groundspeak_Date, Groundspeak_Type, Groundspeak_FinderID, Groundspeak_Finder, Groundspeak_Text;

            public cachelog(XElement e)
            {
                ID = Attribute(e, "id");
                Groundspeak_Date = Text(e, "date");
                Groundspeak_Type = Text(e, "type");
                // Same split as for the owner: the finder's id is an attribute, the finder's name
                // is the element text.
                Groundspeak_FinderID = Attribute(Child(e, "finder"), "id");
                Groundspeak_Finder = Text(e, "finder");
                Groundspeak_Text = Text(e, "text");
            }
        }

        public class trk
        {
            public string Name, Desc;
            public List<trkseg> Segments = new List<trkseg>();

            public trk(XElement e)
            {
                Name = Text(e, "name");
                Desc = Text(e, "desc");
                // Segments keep their file order and each keeps its own points, so two trkseg
                // elements give two entries.
                foreach (XElement s in Children(e, "trkseg"))
                {
                    Segments.Add(new trkseg(s));
                }
            }
        }

        public class trkseg
        {
            public List<trkpt> TrackPoints = new List<trkpt>();

            public trkseg(XElement e)
            {
                foreach (XElement p in Children(e, "trkpt"))
                {
                    TrackPoints.Add(new trkpt(p));
                }
            }
        }

        public class trkpt
        {
            public string Lat, Lon, Ele, Name, Time;

            public trkpt(XElement e)
            {
                // Unlike wpt, the coordinates are stored as two strings directly on the point.
                Lat = Attribute(e, "lat");
                Lon = Attribute(e, "lon");
                Ele = Text(e, "ele");
                Name = Text(e, "name");
                Time = Text(e, "time");
            }
        }

        public class rte
        {
        }
    }
}
