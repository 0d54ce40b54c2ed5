using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace TimeManagerEngine
{
    // Shows the player why an object can't be reached: the obstacles standing on the ways to it pulse
    public class PathesUtility : wqLocalSingletonBehaviour<PathesUtility>
    {
        const int HIGHLIGHT_TIMES = 3;
        const float HIGHLIGHT_INTERVAL = 1.0f;

        private List<BaseMapObject> blockingObstacles = new List<BaseMapObject>();
        private Coroutine cr_highlight;

        // objOrNull == null clears the highlighting
        public void HighlightPathesForObject(BaseObject objOrNull)
        {
            if (cr_highlight != null)
            {
                StopCoroutine(cr_highlight);
                cr_highlight = null;
            }
            blockingObstacles.Clear();

            if (objOrNull == null) return;

            // the action GameLogicManager looked a way for
            var action = wqLocalSingletonBehaviour<GameLogicManager>.I.GetAvailableAction(objOrNull, false);
            if (objOrNull.IsProductionBuilding && action != ActionType.Act_Obj_Upgrade)
            {
                action = ActionType.Act_Obj_SpeedUpProduction;
            }
            var workers = wqLocalSingletonBehaviour<GameLogicManager>.I.GetWorkersAmountForAction(objOrNull, action);

            // the ways the houses would take if there were no obstacles
            var pathes = wqLocalSingletonBehaviour<ObjectsManager>.I.GetPathesToPerformAction(objOrNull, workers.WorkersTypes, true);
            foreach (var path in pathes.Keys)
            {
                if (!path.ContainsObstacle) continue;

                // the first point is the house's, the last is the target's: neither of them blocks the way
                for (int i = 1; i < path.Count - 1; i++)
                {
                    foreach (var obj in path[i].PointObjects)
                    {
                        var obstacle = obj as BaseMapObject;
                        if (obstacle != null && obstacle.IsObstacle && !blockingObstacles.Contains(obstacle))
                        {
                            blockingObstacles.Add(obstacle);
                        }
                    }
                }
            }

            if (blockingObstacles.Count > 0)
            {
                cr_highlight = StartCoroutine(HighlightCoroutine());
            }
        }

        IEnumerator HighlightCoroutine()
        {
            for (int i = 0; i < HIGHLIGHT_TIMES; i++)
            {
                foreach (var obstacle in blockingObstacles)
                {
                    if (obstacle != null)
                    {
                        obstacle.SmoothHighlight();
                    }
                }

                yield return new WaitForSeconds(HIGHLIGHT_INTERVAL);
            }

            blockingObstacles.Clear();
            cr_highlight = null;
        }
    }
}
