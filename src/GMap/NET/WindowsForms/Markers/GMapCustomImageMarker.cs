/*
 * Map marker that draws a given image centred on its position.
 */
using System.Drawing;
using GMap.NET;
using GMap.NET.WindowsForms;

namespace GMap.NET.WindowsForms.Markers
{
  public class GMapCustomImageMarker : GMapMarker
    {
    
    private Image _image;

    public GMapCustomImageMarker(Image Image, PointLatLng p) : base(p)
    {
            _image = Image;
    } 
    

    public override void OnRender(Graphics g)
        {
        // Offsets by half the image width and height so the image centre sits on LocalPosition.
        g.DrawImage(_image, new Point(LocalPosition.X - _image.Width/2, LocalPosition.Y - _image.Height/2));
        }

    }
}
