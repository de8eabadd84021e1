// Stand-in for the GMap.NET map control library: only the members that GPOM's marker calls.
// A marker keeps its geographic position and the pixel position the map gives it; drawing is
// left to the marker itself.
using System.Drawing;

namespace GMap.NET
{
    public struct PointLatLng
    {
        public double Lat;
        public double Lng;

        public PointLatLng(double lat, double lng)
        {
            Lat = lat;
            Lng = lng;
        }
    }
}

namespace GMap.NET.WindowsForms
{
    public abstract class GMapMarker
    {
        public PointLatLng Position;
        public Point LocalPosition { get; set; }

        protected GMapMarker(PointLatLng pos)
        {
            Position = pos;
        }

        public virtual void OnRender(Graphics g)
        {
        }
    }
}
