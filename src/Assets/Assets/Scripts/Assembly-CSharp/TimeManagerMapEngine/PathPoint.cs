using System.Collections.Generic;
using UnityEngine;

namespace TimeManagerEngine
{
    //Точка графа проходимости
    public class PathPoint
    {
        private List<PathJoint> joints = new List<PathJoint>();

        public int PointID { get; set; }

        public Vector3 PointPosition { get; set; }

        //Объекты, стоящие в точке (препятствия, здания, юниты)
        public List<BaseObject> PointObjects { get; set; }

        public IEnumerable<PathJoint> Joints
        {
            get { return joints; }
        }

        //Через точку нельзя пройти, пока в ней стоит препятствие
        public bool IsObstaclePoint
        {
            get { return PointObjects.Any(a => a.IsObstacle); }
        }

        public PathPoint()
        {
            PointObjects = new List<BaseObject>();
        }

        public void AddJoint(PathJoint joint)
        {
            joints.Add(joint);
        }
    }
}
