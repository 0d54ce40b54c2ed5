/*
 * Plain data classes that describe one level: background, starting resources and buildings, end
 * thresholds, tasks, a path graph of points and joints, placed objects, environment objects and
 * enemies. LDLevel holds one instance or list of each, and its constructor creates them all, so
 * Clear can reset in place without null checks. Each class marked Serializable exposes its data
 * through auto-properties; the one exception is LDEnemyInfo.objectType, which is a field.
 * JsonVector3 has only a three-argument constructor.
 */
using System.Collections.Generic;

namespace TimeManagerEngine
{
[System.Serializable]
public class LDBackground
{
    public string backgroundName{ get; set; }

    public void Clear()
    {
        // Resets to an empty string rather than null.
        backgroundName = "";
    }
}

[System.Serializable]
public class LDStartCondition
{
    public int food{ get; set; }
    public int wood{ get; set; }
    public int stone{ get; set; }
	public int gem{ get; set; }

    public int house01{ get; set; }
    public int mill01{ get; set; }
    public int sawmill01{ get; set; }
    public int quarry01{ get; set; }
    public int mine01{ get; set; }

    public int barracks01{ get; set; }
	public int magichouse01{ get; set; }
	public int humoristhouse01{ get; set; }

    public List<int> availableBoosts{ get; set; }

    public LDStartCondition()
    {
        Clear();
    }

    public void Clear()
    {
        food = 0;
        wood = 0;
        stone = 0;
		gem = 0;

        house01 = 0;
        mill01 = 0;
        sawmill01 = 0;
        quarry01 = 0;
        mine01 = 0;

        barracks01 = 0;
		magichouse01 = 0;
		humoristhouse01 = 0;

        // A new list replaces the old one, so a reference taken before Clear keeps the old
        // contents.
        availableBoosts = new List<int>();
    }
}

[System.Serializable]
public class LDEndCondition
{
    /// <summary>
    /// For example, amounts of 5, 3 and 2 require a total of 10.
    /// </summary>
    public int end_condition_total{ get; set; }             // must be equal to sum of all three
    public int end_condition_amount03{ get; set; }           // L endcourage
    public int end_condition_amount02{ get; set; }           // M endcourage
    public int end_condition_amount01{ get; set; }           // H endcourage

    public LDEndCondition()
    {
        Clear();
    } 

    public void Clear()
    {
        end_condition_total = 0;
        end_condition_amount03 = 0;
        end_condition_amount02 = 0;
        end_condition_amount01 = 0;
    }
}

[System.Serializable]
public class LDTask
{
    public int task_type{ get; set; }
    public int task_amount{ get; set; }
}

[System.Serializable]
public class LDPathPoint
{
    public int id{ get; set; }
    public float pos_x{ get; set; }
    public float pos_y{ get; set; }
}

[System.Serializable]
public class LDPathJoint
{
	public int id{ get; set; }
    /// <summary>
    /// Each joint links two points by their LDPathPoint id, forming one edge of the path graph.
    /// </summary>
    public int point_id01{ get; set; }
    public int point_id02{ get; set; }
}

public class JsonVector3
{
    public float x{ get; set; }
    public float y{ get; set; }
    public float z{ get; set; }

    public JsonVector3(float x, float y, float z)
    {
        this.x = x;
        this.y = y;
        this.z = z;
    }
}

[System.Serializable]
public class LDObject
{
    public int id{ get; set; }
    public int type{ get; set; }
    public float pos_x{ get; set; }                                          
    public float pos_y{ get; set; }

    public int object_pointId{ get; set; }                      // for dependant objects
    public int additionalInfo_1{ get; set; }
    public int additionalInfo_2{ get; set; }

    public JsonVector3 spawnPoint{ get; set; }
    /// <summary>
    /// No constructor creates this list or spawnPoint, so both stay null unless they are assigned.
    /// </summary>
    public List<JsonVector3> workPoints{ get; set; }
}

[System.Serializable]
public class LDEnvObject
{
	public int id{ get; set; }
	public int type{ get; set; }
	public float pos_x{ get; set; }
	public float pos_y{ get; set; }
}

[System.Serializable]
public class LDEnemyPathPoint
{
    /// <summary>
    /// Each entry carries its own delay and one-shot flag; LDEnemyPath keeps the entries in list
    /// order.
    /// </summary>
    public int globalPathPoint_id{ get; set; }
    public int delay{ get; set; }
    public bool isOneShot{ get; set; }
}

[System.Serializable]
public class LDEnemyPath
{
    public List<LDEnemyPathPoint> points{ get; set; }

    public LDEnemyPath()
    {
        points = new List<LDEnemyPathPoint>();
    }
}

[System.Serializable]
public class LDEnemyObjectToRemove
{
    public int obj_id{ get; set; }
}

[System.Serializable]
public class LDEnemyStartConditions
{
    public List<LDEnemyObjectToRemove> objectsToRemove{ get; set; }

    public LDEnemyStartConditions()
    {
        objectsToRemove = new List<LDEnemyObjectToRemove>();
    }
}

[System.Serializable]
public class LDEnemyInfo
{
    public int id{ get; set; }
    public int objectType; // for distinguishing gremling & jellyfish
    public LDEnemyPath path{ get; set; }
    public LDEnemyStartConditions conditions{ get; set; }
    public int delay{ get; set; }

    public LDEnemyInfo()
    {
        path = new LDEnemyPath();
        conditions = new LDEnemyStartConditions();
    }
}

[System.Serializable]
public class LDLevel
{
    public LDBackground background{ get; set; }
    public LDStartCondition start_condition{ get; set; }
    public LDEndCondition end_condition{ get; set; }
    public List<LDTask> level_tasks{ get; set; }

    public List<LDPathPoint> path_points{ get; set; }
    public List<LDPathJoint> path_joints{ get; set; }

    public List<LDObject> objects{ get; set; }
    public List<LDEnvObject> env_objects{ get; set; }

    public List<LDEnemyInfo> enemies{ get; set; }

    public LDLevel()
    {
        background = new LDBackground();
        start_condition = new LDStartCondition();
        end_condition = new LDEndCondition();
        level_tasks = new List<LDTask>();

        path_points = new List<LDPathPoint>();
        path_joints = new List<LDPathJoint>();

        objects = new List<LDObject>();
        env_objects = new List<LDEnvObject>();

        enemies = new List<LDEnemyInfo>();
    }

    public void Clear()
    {
        background.Clear();
        start_condition.Clear();
        end_condition.Clear();
        // Lists are emptied in place, so references held elsewhere see the cleared state;
        // start_condition's boost list is instead replaced.
        level_tasks.Clear();

        path_points.Clear();
        path_joints.Clear();

        objects.Clear();
        env_objects.Clear();

        enemies.Clear();
    }
}
}
