/*
 * Traces a light beam from every registered window across the unit grid. Blank cells get beam
 * segments, mirrors turn the beam, and walls, destructibles and other windows stop it. A target
 * facing back along the beam is messaged LightHit. Every Lighting call destroys the previous
 * segments first, so only the current paths are shown. MapDataManager feeds windows in through
 * AddWindow while the map is built and calls Lighting with its grid whenever a cell changes.
 */
using System.Collections.Generic;
using UnityEngine;
using static MapDataManager;

public class LightUpdater : MonoBehaviour
{
    public GameObject lightMap;
    public GameObject horizontalLight;
    public GameObject verticalLight;
    public GameObject leftDownLight;
    public GameObject leftUpLight;
    public GameObject rightDownLight;
    public GameObject rightUpLight;

    /// <summary>
    /// Beam segment objects from the last Lighting pass are kept here so the next pass can destroy
    /// them.
    /// </summary>
    List<GameObject> lights;
    /// <summary>
    /// This is used only to find the target GameObject to message. It must sit on the same
    /// GameObject, as Awake looks it up there.
    /// </summary>
    UnitUpdater unitUpdater;

    /// <summary>
    /// The turn at a slash mirror (MIRROR_SRASH, pattern direction LEFT). A beam travelling RIGHT
    /// (column +1) leaves travelling UP (row −1).
    /// </summary>
    readonly Dictionary<UNIT_DIRECTION, UNIT_DIRECTION> srashDirection = new Dictionary<UNIT_DIRECTION, UNIT_DIRECTION>
    {
        { UNIT_DIRECTION.LEFT, UNIT_DIRECTION.DOWN}, {UNIT_DIRECTION.RIGHT, UNIT_DIRECTION.UP},
        {UNIT_DIRECTION.UP, UNIT_DIRECTION.RIGHT}, {UNIT_DIRECTION.DOWN, UNIT_DIRECTION.LEFT}
    };

    /// <summary>
    /// The turn at a backslash mirror (MIRROR_BACKSRASH, pattern direction DOWN). A beam travelling
    /// RIGHT leaves travelling DOWN (row +1).
    /// </summary>
    readonly Dictionary<UNIT_DIRECTION, UNIT_DIRECTION> backSrashDirection = new Dictionary<UNIT_DIRECTION, UNIT_DIRECTION>
    {
        { UNIT_DIRECTION.LEFT, UNIT_DIRECTION.UP}, { UNIT_DIRECTION.RIGHT, UNIT_DIRECTION.DOWN},
        {UNIT_DIRECTION.UP, UNIT_DIRECTION.LEFT}, {UNIT_DIRECTION.DOWN, UNIT_DIRECTION.RIGHT}
    };

    /// <summary>
    /// Maps a travel direction to its opposite, which is the facing a target needs in order to be
    /// hit. A beam moving LEFT is accepted only by TARGET_RIGHT.
    /// </summary>
    readonly Dictionary<UNIT_DIRECTION, UNIT_DIRECTION> targetDirection = new Dictionary<UNIT_DIRECTION, UNIT_DIRECTION>
    {
        { UNIT_DIRECTION.LEFT, UNIT_DIRECTION.RIGHT}, { UNIT_DIRECTION.RIGHT, UNIT_DIRECTION.LEFT},
        {UNIT_DIRECTION.UP, UNIT_DIRECTION.DOWN}, {UNIT_DIRECTION.DOWN, UNIT_DIRECTION.UP}
    };

    /// <summary>
    /// Each entry is a starting cell and direction for one beam, in the order the windows were
    /// serialized.
    /// </summary>
    List<WindowPattern> windows;  

    public LightUpdater()
    {
        lights = new List<GameObject>();
        windows = new List<WindowPattern>();
    }

    void Awake()
    {
        unitUpdater = GetComponent<UnitUpdater>();
    }

    void Update()
    {
        
    }

    public void AddWindow(Vector2Int unitPosition, UNIT_DIRECTION unitDirection)
    {
        windows.Add(new WindowPattern(unitPosition, unitDirection));
    }

    public void Clear()
    {
        // Only the windows are dropped; the beam segments stay until the next Lighting call
        // destroys them.
        windows.Clear();
    }

    /// <summary>
    /// Rebuilds all beam visuals from the given grid. The return value holds the result of the last
    /// window only, since each loop pass overwrites isClear.
    /// </summary>
    public bool Lighting(UNIT_CODE[,] map)
    {
        bool isClear = false;

        // Destroy takes effect at the end of the frame, so old and new segments can coexist
        // briefly within one frame.
        foreach(var l in lights)
        {
            Destroy(l);
        }
        lights.Clear();

        foreach(var w in windows)
        {
           isClear = isHit(map, w);
        }

        return isClear;
    }

    /// <summary>
    /// Walks from the window one cell at a time and returns true only when it reaches a correctly
    /// facing target. Blank and mirror cells never end the loop, so the grid's outer ring must hold
    /// stopping cells or the index leaves the array.
    /// </summary>
    bool isHit(UNIT_CODE[,] map,WindowPattern pattern)
    {
        // Works on a copy so that mirror turns and steps do not alter the stored window.
        WindowPattern nowPattern = new WindowPattern(pattern.position,pattern.direction);
        

        while (true)
        {
            nowPattern.position += nowPattern.GetUnitDirection();
            // The map is indexed [row, column], which matches the x and y of the step vector.
            var unitCode = map[nowPattern.position.x, nowPattern.position.y];

            var unitPattern = MapDataManager.codeToPattern[unitCode];
          
            if (unitPattern.type == UNIT_TYPE.IS_BLANK)
            {
                
                // Grid (row x, column y) maps to world (y, 0, 6 − x), so row 0 sits at z = 6. For
                // example, cell (2,3) maps to (3,0,4).
                var lightPos = new Vector3(nowPattern.position.y, 0f, 6 - nowPattern.position.x);
                GameObject lPrefab;

                if(nowPattern.direction == UNIT_DIRECTION.LEFT || nowPattern.direction == UNIT_DIRECTION.RIGHT)
                {
                    lPrefab = horizontalLight;
                }
                else
                {
                    lPrefab = verticalLight;                    
                }

                var l = Instantiate(lPrefab, lightPos, Quaternion.identity, lightMap.transform);

                lights.Add(l);
               
            }
            else if(unitPattern.type == UNIT_TYPE.WALL || unitPattern.type == UNIT_TYPE.DESTRUCTABLE || unitPattern.type == UNIT_TYPE.WINDOW)
            {
                break;
            }
            else if(unitPattern.type == UNIT_TYPE.MIRROR)
            {
                // The mirror cell gets a diagonal segment, and the beam continues from this cell
                // in the new direction on the next iteration.
                var lightPos = new Vector3(nowPattern.position.y, 0f, 6 - nowPattern.position.x);

                GameObject lPrefab;
                if(unitPattern.direction == UNIT_DIRECTION.LEFT|| unitPattern.direction == UNIT_DIRECTION.RIGHT)
                {
                    // The prefab depends on which side the beam enters from. On a slash mirror, a
                    // beam going UP or LEFT draws leftUpLight.
                    if(nowPattern.direction == UNIT_DIRECTION.UP || nowPattern.direction == UNIT_DIRECTION.LEFT)
                    {
                        lPrefab = leftUpLight;
                    }
                    else
                    {
                        lPrefab = rightDownLight;
                    }

                    nowPattern.direction = srashDirection[nowPattern.direction];
                }
                else
                {
                    // On a backslash mirror, a beam going UP or RIGHT draws rightUpLight; beams
                    // going DOWN or LEFT draw leftDownLight.
                    if(nowPattern.direction == UNIT_DIRECTION.UP || nowPattern.direction == UNIT_DIRECTION.RIGHT)
                    {
                        lPrefab = rightUpLight;
                    }
                    else
                    {
                        lPrefab = leftDownLight;
                    }
                    nowPattern.direction = backSrashDirection[nowPattern.direction];
                }

                var l = Instantiate(lPrefab, lightPos, Quaternion.identity, lightMap.transform);
                lights.Add(l);

                
            }
            else if(unitPattern.type == UNIT_TYPE.TARGET)
            {
                // A target facing the wrong way blocks the beam like a wall.
                var rightDirection = targetDirection[nowPattern.direction];

                if(unitPattern.direction == rightDirection)
                {
                    // SendMessage runs synchronously, so TargetUnit.LightHit has incremented
                    // MapDataManager's target count before Lighting returns.
                    unitUpdater.GetUnits()[nowPattern.position.x, nowPattern.position.y].SendMessage("LightHit");
                    return true;
                }
                break;
            }
            
        }
        return false;
    }

   


    /// <summary>
    /// A mutable beam cursor, used both for stored windows and for the walking copy inside isHit.
    /// </summary>
    private class WindowPattern
    {
        public Vector2Int position;
        public UNIT_DIRECTION direction;

        public WindowPattern(Vector2Int position, UNIT_DIRECTION direction)
        {
            this.position = position;
            this.direction = direction;
        }

        /// <summary>
        /// Converts the facing into a grid step, where x is the row and y is the column. LEFT gives
        /// (0,−1), RIGHT (0,1), UP (−1,0) and DOWN (1,0).
        /// </summary>
        public Vector2Int GetUnitDirection()
        { 
            Vector2Int unitDirection = new Vector2Int();

            switch (direction)
            {
                case UNIT_DIRECTION.LEFT:
                    unitDirection = new Vector2Int(0, -1);
                    break;
                case UNIT_DIRECTION.RIGHT:
                    unitDirection = new Vector2Int(0, 1);
                    break;
                case UNIT_DIRECTION.UP:
                    unitDirection = new Vector2Int(-1, 0);
                    break;
                case UNIT_DIRECTION.DOWN:
                    unitDirection = new Vector2Int(1, 0);
                    break;
            }

            return unitDirection;
        }
    }

}
