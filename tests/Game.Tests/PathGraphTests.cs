using System.Collections.Generic;
using System.Linq;
using TimeManagerEngine;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class PathGraphTests
    {
        // The level's walking graph, as a level file holds it:
        //
        //   1 --- 2 ----------- 3 --- 6          7   (7 is joined to nothing)
        //    \                       /
        //     `---------- 4 --------'
        //
        // 1-2-3-6 is 500 long, 1-4-6 is 785: the way over 2 is the shorter one, though from 4 on it is shorter
        // (361) than from 2 on (400).
        private static LDLevel Level()
        {
            var level = new LDLevel();
            level.path_points.Add(new LDPathPoint { id = 1, pos_x = 0, pos_y = 0 });
            level.path_points.Add(new LDPathPoint { id = 2, pos_x = 100, pos_y = 0 });
            level.path_points.Add(new LDPathPoint { id = 3, pos_x = 400, pos_y = 0 });
            level.path_points.Add(new LDPathPoint { id = 4, pos_x = 300, pos_y = -300 });
            level.path_points.Add(new LDPathPoint { id = 6, pos_x = 500, pos_y = 0 });
            level.path_points.Add(new LDPathPoint { id = 7, pos_x = 800, pos_y = 800 });
            Join(level, 1, 1, 2);
            Join(level, 2, 2, 3);
            Join(level, 3, 3, 6);
            Join(level, 4, 1, 4);
            Join(level, 5, 4, 6);
            return level;
        }

        private static void Join(LDLevel level, int id, int from, int to)
        {
            level.path_joints.Add(new LDPathJoint { id = id, point_id01 = from, point_id02 = to });
        }

        private static PathGraph Load(LDLevel level)
        {
            EngineLoop.Reset();
            PathGraph graph = null;
            EngineLoop.Build(() => graph = new GameObject("PathGraph").AddComponent<PathGraph>());
            graph.LoadData(level.path_points, level.path_joints);
            return graph;
        }

        // An object of the map standing at a point, as ObjectsManager places it
        private static BaseObject Place(PathGraph graph, ObjectType type, int pointId)
        {
            BaseObject obj = null;
            EngineLoop.Build(() => obj = new GameObject(type.ToString()).AddComponent<BaseObject>());
            obj.ObjectType = type;
            obj.ObjectPathPoint = graph.GetPathPointById(pointId);
            return obj;
        }

        private static PathInfo Path(PathGraph graph, int from, int to, bool ignoreObstacles = false)
        {
            return graph.CalculatePath(graph.GetPathPointById(from), graph.GetPathPointById(to), ignoreObstacles);
        }

        private static int[] Ids(PathInfo path)
        {
            return path.points.Select(p => p.PointID).ToArray();
        }

        [Fact]
        public void ThePathGoesThroughTheJointsTheShortestWay()
        {
            var graph = Load(Level());

            var path = Path(graph, 1, 6);

            Assert.Equal(new[] { 1, 2, 3, 6 }, Ids(path));
            Assert.Equal(500f, path.length, 2);
        }

        [Fact]
        public void APointHoldingAnObstacleIsGoneAround()
        {
            var graph = Load(Level());
            Place(graph, ObjectType.Obst_Stone01, 2);

            var path = Path(graph, 1, 6);

            Assert.Equal(new[] { 1, 4, 6 }, Ids(path));
            Assert.False(path.ContainsObstacle);
        }

        [Fact]
        public void ObjectsThatAreNoObstaclesDontBlockTheWay()
        {
            var graph = Load(Level());
            Place(graph, ObjectType.Obj_House01, 2);
            Place(graph, ObjectType.Res_Wood, 3);

            Assert.Equal(new[] { 1, 2, 3, 6 }, Ids(Path(graph, 1, 6)));
        }

        [Fact]
        public void AnObstacleAtTheTargetIsReached()
        {
            var graph = Load(Level());
            Place(graph, ObjectType.Obst_Wood01, 3);

            var path = Path(graph, 1, 3);

            Assert.Equal(new[] { 1, 2, 3 }, Ids(path));
            Assert.True(path.ContainsObstacle);
        }

        [Fact]
        public void ARemovedObstacleNoLongerBlocks()
        {
            var graph = Load(Level());
            var stone = Place(graph, ObjectType.Obst_Stone01, 2);
            Assert.Equal(new[] { 1, 4, 6 }, Ids(Path(graph, 1, 6)));

            stone.DeInit();

            Assert.Equal(new[] { 1, 2, 3, 6 }, Ids(Path(graph, 1, 6)));
        }

        [Fact]
        public void WithNoWayThePathIsStartAndTargetAtNoWayLength()
        {
            var graph = Load(Level());

            var path = Path(graph, 1, 7);

            Assert.Equal(new[] { 1, 7 }, Ids(path));
            Assert.Equal(PathPointToFind.PNT_NO_WAY, path.length);
        }

        [Fact]
        public void ObstaclesOnEveryWayLeaveNoWayUnlessTheyAreIgnored()
        {
            var graph = Load(Level());
            Place(graph, ObjectType.Obst_Stone01, 2);
            Place(graph, ObjectType.Obst_Swamp01, 4);

            var blocked = Path(graph, 1, 6);
            Assert.Equal(new[] { 1, 6 }, Ids(blocked));
            Assert.Equal(PathPointToFind.PNT_NO_WAY, blocked.length);

            var ignoring = Path(graph, 1, 6, ignoreObstacles: true);
            Assert.Equal(new[] { 1, 2, 3, 6 }, Ids(ignoring));
            Assert.True(ignoring.ContainsObstacle);
        }
    }
}
