/*
 * Stores an edge's end points in the order AddPoints gets them; the joint doesn't add itself to
 * their joint lists, which PathPoint.AddJoint does separately.
 */
using System.Collections.Generic;

namespace TimeManagerEngine
{
    //Ребро графа проходимости: соединяет две точки
    public class PathJoint
    {
        private List<PathPoint> points = new List<PathPoint>();

        public int JointID { get; set; }

        public IEnumerable<PathPoint> Points
        {
            get { return points; }
        }

        public void AddPoints(PathPoint point01, PathPoint point02)
        {
            points.Add(point01);
            points.Add(point02);
        }
    }
}
