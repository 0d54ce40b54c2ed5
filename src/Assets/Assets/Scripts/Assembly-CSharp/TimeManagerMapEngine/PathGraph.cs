/*
 * Holds the walkable graph of points and joints read from level data and finds shortest routes
 * across it. LoadData creates each PathPoint together with a reusable PathPointToFind search
 * record, then links each joint to both of its end points. CalculatePath runs a Dijkstra-style
 * search over those shared records, skipping obstacle points unless a point is the destination or
 * obstacles are ignored. It then walks prevPoint links back from the destination to build a
 * PathInfo. An unreachable target yields a two-point path of length PNT_NO_WAY, which callers test
 * for; the search state lives in fields shared by every call.
 */
using System.Collections.Generic;
using UnityEngine;

namespace TimeManagerEngine
{
    //Класс для пути
    public class PathPointToFind
    {
        /// <summary>
        /// Predecessor on the best route found so far; the final path is rebuilt by following these
        /// links back to the start.
        /// </summary>
        public PathPoint prevPoint;
        public PathPoint pathPoint;
        public float length;
        /// <summary>
        /// Sentinel for an unreached point. Relaxation only replaces a larger length, so any real
        /// distance beats it.
        /// </summary>
        public static readonly float PNT_NO_WAY = 100000000;
        
        public PathPointToFind()
        {
            prevPoint = null;
            pathPoint = null;
            length = PNT_NO_WAY;
        }

        /// <summary>
        /// Resets the search data but keeps pathPoint, since each record stays bound to its point
        /// for the graph's lifetime.
        /// </summary>
        public void Clear()
        {
            prevPoint = null;
            length = PNT_NO_WAY;
        }
    }

    [System.Serializable]
    public class PathInfo
    {
        /// <summary>
        /// Ordered from the start point to the end point.
        /// </summary>
        public List<PathPoint> points;
        public float length;
        public static readonly float HEX_SIZE = 60f;

        public PathInfo()
        {
            points = new List<PathPoint>();
            length = 0;
        }

        public PathInfo(PathInfo toClone) : this()
        {
            // Cloning itself is skipped; CopyFrom would otherwise clear the list it is about to
            // copy from.
            if (toClone == this)
            {
                return;
            }
            CopyFrom(toClone);
        }

        public PathInfo(List<PathPoint> points, float length) : this()
        {
            this.points.AddRange(points);
            this.length = length;
        }
        
        public void CopyFrom (PathInfo path)
        {
            points.Clear();
            points.AddRange(path.points);
            length = path.length;
        }

        public void Clear()
        {
            points.Clear();
            length = 0;
        }

        public void Add(PathPoint point)
        {
            points.Add(point);
        }

        public void Insert(int ind, PathPoint point)
        {
            points.Insert(ind, point);
        } 

        public void RemoveAt(int ind)
        {
            points.RemoveAt(ind);
        }

        public int Count
        {
            get { return points.Count; }
        }

        public PathPoint this[int ind]
        {
            get { return points[ind]; }
        }

        /// <summary>
        /// Counts the end points too, so a path that ends on an obstacle reports true.
        /// </summary>
        public bool ContainsObstacle
        {
            get { return points.Any(a => a.IsObstaclePoint); }
        }
    }
    
    public class PathGraph : wqLocalSingletonBehaviour<PathGraph>
    {
        private Vector3 tempPos = Vector3.zero;
        private List<PathPoint> pathPoints = new List<PathPoint>();
        private List<PathJoint> pathJoints = new List<PathJoint>();
        
        /// <summary>
        /// One record per point, built in LoadData and reset and reused by every CalculatePath
        /// call.
        /// </summary>
        private Dictionary<PathPoint, PathPointToFind> pathPointsToFind = new Dictionary<PathPoint, PathPointToFind>();
        /// <summary>
        /// Open list of records still to expand, kept sorted by length so that index 0 is always
        /// the nearest.
        /// </summary>
        private List<PathPointToFind> sortedPointsList = new List<PathPointToFind>();
        
        private PathPoint tempPoint;
        private PathJoint tempJoint;

        private float pathLength;
        private PathPointToFind tempPntToFind;

        /// <summary>
        /// Linear scan; returns null when no point has the ID, and the first match when IDs repeat.
        /// </summary>
        public PathPoint GetPathPointById(int id)
        {
            foreach(PathPoint pnt in pathPoints)
            {
                if (pnt.PointID == id)
                {
                    return pnt;
                }
            }

            return null;
        }

        public void ClearAll()
        {
            pathPoints.Clear();
            pathJoints.Clear();
            pathPointsToFind.Clear();
        }

        public void LoadData (List<LDPathPoint> path_points, List<LDPathJoint> path_joints)
        {            
            //Загружаем точки графа проходимости и инициализируем структуры для расчета путей
            foreach (var path_point in path_points)
            {
                tempPos.x = path_point.pos_x;
                tempPos.y = path_point.pos_y;
                tempPos.z = 0;
                
                tempPoint = new PathPoint();
                tempPoint.PointID = path_point.id;
                tempPoint.PointObjects = new List<BaseObject>();
                tempPoint.PointPosition = tempPos;
                pathPoints.Add(tempPoint);
                
                tempPntToFind = new PathPointToFind();
                tempPntToFind.pathPoint = tempPoint;                
                pathPointsToFind.Add(tempPoint, tempPntToFind);
            }
            
            //Загружаем ребра графа проходимости
            PathPoint point01 = null;
            PathPoint point02 = null;
            foreach (var path_joint in path_joints)
            {
                point01 = GetPathPointById(path_joint.point_id01);
                point02 = GetPathPointById(path_joint.point_id02);                
                // Joints naming an unknown point are dropped silently, so they add no edge.
                if (point01 != null && point02 != null)
                {
                    tempJoint = new PathJoint();
                    tempJoint.JointID = path_joint.id;
                    tempJoint.AddPoints(point01, point02);
                    point01.AddJoint(tempJoint);
                    point02.AddJoint(tempJoint);
                    pathJoints.Add(tempJoint);
                }
            }
        }
       
        public PathInfo CalculatePath(PathPoint fromPnt, PathPoint toPnt, bool ignoreObstacles = false)
        {
            var path = new PathInfo();

            // A route to the start itself counts as found from the outset and ends with a
            // one-point path of length 0.
            bool isFound = fromPnt == toPnt;
            pathLength = 0f;

            path.Clear();
            foreach (var pathPointToFind in pathPointsToFind.Values)
            {
                pathPointToFind.Clear();
            }
            sortedPointsList.Add(pathPointsToFind[fromPnt]);

            while (sortedPointsList.Count > 0)
            {
                tempPntToFind = sortedPointsList[0];
                sortedPointsList.RemoveAt(0);
                foreach (var joint in tempPntToFind.pathPoint.Joints)
                {
                    // Takes the joint's other end, excluding the current point and the point it
                    // was reached from; the joint back to the predecessor yields null and is
                    // skipped.
                    tempPoint = joint.Points.FirstOrDefault(a => a != tempPntToFind.pathPoint && a != tempPntToFind.prevPoint);
                    
                    if (tempPoint != null)
                    {
                        // Obstacle points block the route, but the destination may itself be an
                        // obstacle, so work can reach it.
                        if (tempPoint.IsObstaclePoint && tempPoint != toPnt && !ignoreObstacles)
                        {
                            continue;
                        }

                        // The distance to the neighbour is rebuilt from the current point's
                        // prevPoint chain, plus the edge. For example, a start at (0,0) reaching
                        // (3,4) gives 5, and a neighbour at (3,10) gives 5+6=11.
                        pathLength = CalculatePathLength(pathPointsToFind[fromPnt], tempPntToFind);
                        pathLength += Vector3.Magnitude(tempPntToFind.pathPoint.PointPosition - tempPoint.PointPosition);

                        if (pathPointsToFind[tempPoint].length > pathLength)
                        {
                            pathPointsToFind[tempPoint].prevPoint = tempPntToFind.pathPoint;
                            pathPointsToFind[tempPoint].length = pathLength;
                            // Remove-then-add avoids duplicates in the open list; the sort at the
                            // end of the pass restores order.
                            sortedPointsList.Remove(pathPointsToFind[tempPoint]);
                            sortedPointsList.Add(pathPointsToFind[tempPoint]);
                        }

                        if (toPnt == tempPoint)
                        {
                            isFound = true;
                            // This only stops scanning the current point's joints; the outer loop
                            // keeps running until the open list is empty.
                            break;
                        }
                    }
                }
                
                sortedPointsList.Sort((pnt01, pnt02) => { return pnt01.length.CompareTo(pnt02.length); });
            }
            
            if (isFound)
            {
                tempPntToFind = pathPointsToFind[toPnt];
                while (tempPntToFind.pathPoint != fromPnt)
                {
                    path.Insert(0, tempPntToFind.pathPoint);
                    tempPntToFind = pathPointsToFind[tempPntToFind.prevPoint];
                }
                
                path.Insert(0, fromPnt);

                // The final length is measured from the rebuilt point list.
                path.length = CalculatePathLength(path.points);
            }
            else
            {
                path.Add(fromPnt);
                path.Add(toPnt);
                path.length = PathPointToFind.PNT_NO_WAY;
            }

            return path;
        }

        public static float CalculatePathLength(PathInfo path)
        {
            return CalculatePathLength(path.points);
        }

        /// <summary>
        /// Sums straight-line segment lengths; 0 or 1 points give 0. For example,
        /// (0,0)→(3,4)→(3,10) gives 5+6=11.
        /// </summary>
        public static float CalculatePathLength(List<PathPoint> points)
        {
            float rez = 0f;

            for (int i = 0; i < points.Count - 1; i++)
            {
                rez += Vector3.Distance(points[i].PointPosition, points[i + 1].PointPosition);
            }

            return rez;
        }
        
        private float CalculatePathLength(PathPointToFind startPnt, PathPointToFind endPnt)
        {
            float rez = 0f;

            // Stops at the start record or at a point with no predecessor, so an unlinked point
            // measures 0.
            while (endPnt != startPnt && endPnt.prevPoint != null)
            {
                rez += Vector3.Magnitude(endPnt.pathPoint.PointPosition - endPnt.prevPoint.PointPosition);
                endPnt = pathPointsToFind[endPnt.prevPoint];
            }

            return rez;
        }
    }
}
