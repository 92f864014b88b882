/*
 * Pairs an element with the polyline that outlines it on an image map; Points exposes the
 * polyline's points, or null when no shape is set.
 */
using RenmeNia.API.icw2elem;
using System.Windows.Media;

namespace RenmeNia.Util
{
    public struct ImageMapEntry
    {
        public ELElement Element { get; set; }

        public System.Windows.Shapes.Polyline Shape { get; set; }
        public PointCollection Points
        {
            get
            {
                if (Shape != null)
                {
                    return Shape.Points;
                }

                return null;
            }
        }


        public bool IsPolyline { get; set; }
        public int UniqueID { get; set; }
    }
}
