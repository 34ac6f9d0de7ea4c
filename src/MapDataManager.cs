/*
 * Holds the 7 by 11 grid of unit codes and connects the other managers. SerializeUnitData fills
 * the grid while a map is built, spawning units through UnitUpdater and registering windows with
 * LightUpdater. SetUnitData applies later changes, re-lights the map and counts target hits
 * reported through IsClear. Once every window's beam reaches a target in one pass, isClear
 * latches, and Update waits 1.5 seconds before loading the "Clear" scene. MapReset must run before
 * a map is serialized so that old units, windows and counts are dropped.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;



public class MapDataManager : MonoBehaviour
{
    UnitUpdater unitUpdater;
    LightUpdater lightUpdater;
    //isClear処理
    bool isClear; 
    /// <summary>
    /// The number of LightHit reports during the current lighting pass. SetUnitData zeroes it
    /// before re-lighting.
    /// </summary>
    int targetCnt; 
    /// <summary>
    /// Equals the number of windows serialized since MapReset, because each window must light one
    /// target for a clear.
    /// </summary>
    int maxTargetCnt; 
    float timeCount;

    
    /// <summary>
    /// Cell codes stored in MapData. Directional variants are split into type and facing by
    /// codeToPattern.
    /// </summary>
    public enum UNIT_CODE
    {
        IS_BLANK,
        WALL,
        DESTRUCTBLE,
        WINDOW_LEFT,
        WINDOW_RIGHT,
        WINDOW_UP,
        WINDOW_DOWN,
        MIRROR_SRASH,
        MIRROR_BACKSRASH,
        TARGET_LEFT,
        TARGET_RIGHT,
        TARGET_UP,
        TARGET_DOWN
    }

    public enum UNIT_TYPE
    {
        IS_BLANK,
        WALL,
        DESTRUCTABLE,
        MIRROR,
        WINDOW,
        TARGET
    }

    public enum UNIT_DIRECTION
    {
        LEFT,
        RIGHT,
        UP,
        DOWN
    }
    /// <summary>
    /// The type and facing of a code. Codes without a facing use DOWN, which UnitUpdater renders
    /// with no rotation.
    /// </summary>
    public struct UnitPattern
    {
        public readonly UNIT_TYPE type;
        public readonly UNIT_DIRECTION direction;

        public UnitPattern(UNIT_TYPE type, UNIT_DIRECTION direction)
        {
            this.type = type;
            this.direction = direction;
        }
    }

    /// <summary>
    /// The grid is indexed [row, column]: 7 rows of 11 cells, which is the size every map string
    /// array must fit.
    /// </summary>
    UNIT_CODE[,] MapData = new UNIT_CODE[7, 11];

    /// <summary>
    /// Mirrors are told apart only by direction: LEFT means a slash mirror and DOWN means a
    /// backslash mirror, which LightUpdater checks when turning beams.
    /// </summary>
    public static readonly Dictionary<UNIT_CODE, UnitPattern> codeToPattern = new Dictionary<UNIT_CODE, UnitPattern>
    {
        {UNIT_CODE.IS_BLANK , new UnitPattern(UNIT_TYPE.IS_BLANK, UNIT_DIRECTION.DOWN)},
        {UNIT_CODE.WALL, new UnitPattern(UNIT_TYPE.WALL, UNIT_DIRECTION.DOWN) },
        {UNIT_CODE.DESTRUCTBLE, new UnitPattern(UNIT_TYPE.DESTRUCTABLE, UNIT_DIRECTION.DOWN) },
        {UNIT_CODE.MIRROR_SRASH, new UnitPattern(UNIT_TYPE.MIRROR, UNIT_DIRECTION.LEFT) },
        {UNIT_CODE.MIRROR_BACKSRASH, new UnitPattern(UNIT_TYPE.MIRROR, UNIT_DIRECTION.DOWN) },
        {UNIT_CODE.WINDOW_LEFT, new UnitPattern(UNIT_TYPE.WINDOW, UNIT_DIRECTION.LEFT) },
        {UNIT_CODE.WINDOW_RIGHT, new UnitPattern(UNIT_TYPE.WINDOW, UNIT_DIRECTION.RIGHT) },
        {UNIT_CODE.WINDOW_UP, new UnitPattern(UNIT_TYPE.WINDOW, UNIT_DIRECTION.UP) },
        {UNIT_CODE.WINDOW_DOWN, new UnitPattern(UNIT_TYPE.WINDOW, UNIT_DIRECTION.DOWN) },
        {UNIT_CODE.TARGET_LEFT, new UnitPattern(UNIT_TYPE.TARGET, UNIT_DIRECTION.LEFT) },
        {UNIT_CODE.TARGET_RIGHT, new UnitPattern(UNIT_TYPE.TARGET, UNIT_DIRECTION.RIGHT) },
        {UNIT_CODE.TARGET_UP, new UnitPattern(UNIT_TYPE.TARGET, UNIT_DIRECTION.UP) },
        {UNIT_CODE.TARGET_DOWN, new UnitPattern(UNIT_TYPE.TARGET, UNIT_DIRECTION.DOWN) }
    };


    void Awake()
    {
        // Both components must be on this same GameObject, and they are looked up in Awake so they
        // are ready before any Start calls CreateMap.
        unitUpdater = GetComponent<UnitUpdater>();
        lightUpdater = GetComponent<LightUpdater>();
    }

    // Update is called once per frame
    void Update()
    {
        if(isClear == true)
        {
         Timer();
        }
    }

    /// <summary>
    /// Clears the units and windows and zeroes the counters. isClear, timeCount and the MapData
    /// contents are left unchanged, and the cells are overwritten as the next map is serialized.
    /// </summary>
    public void MapReset()
    {
        unitUpdater.ClearUnits();
        lightUpdater.Clear();

        targetCnt = 0;
        maxTargetCnt = 0;
    }

    
    /// <summary>
    /// Called once per target hit through TargetUnit.LightHit, including repeat hits on the same
    /// target in later passes.
    /// </summary>
    public void IsClear()
    {
       targetCnt++;
    }
    

    /// <summary>
    /// Stores the cell and spawns its unit. Each window also becomes a beam source and adds one to
    /// the target count needed for a clear.
    /// </summary>
    public void SerializeUnitData(Vector2Int unitPosition, UNIT_CODE unitData)
    {
        MapData[unitPosition.x, unitPosition.y] = unitData;

        unitUpdater.CreateUnit(unitPosition, unitData);

        var unitPattern = codeToPattern[unitData];
        if(unitPattern.type == UNIT_TYPE.WINDOW)
        {
           lightUpdater.AddWindow(unitPosition, unitPattern.direction);
            maxTargetCnt++;
        }
    }

    /// <summary>
    /// After a clear, every later change is ignored, so clicks no longer alter the grid.
    /// </summary>
    public void SetUnitData(Vector2Int unitPosition, UNIT_CODE unitData)
    {
        if (isClear)
        {
            return;
        }

        targetCnt = 0;

        MapData[unitPosition.x, unitPosition.y] = unitData;
        
        // Lighting messages each hit target, which raises targetCnt synchronously before the
        // comparison below. For example, with 3 windows and 2 beams reaching targets, targetCnt is
        // 2 and there is no clear.
        lightUpdater.Lighting(MapData);
        

        if(maxTargetCnt == targetCnt)
        {
            isClear = true;
        }
    }

    /// <summary>
    /// This neither resets targetCnt nor checks for a clear; the next SetUnitData zeroes the count
    /// before it counts again.
    /// </summary>
    public void UpdateLighting()
    {
       lightUpdater.Lighting(MapData);
    }

    /// <summary>
    /// Returns the live array, not a copy, so callers see later writes.
    /// </summary>
    public UNIT_CODE[,] GetMapData()
    {
        return MapData;
    }

    /// <summary>
    /// Accumulates frame time after the clear. Past 1.5 s, LoadScene is called each frame until the
    /// scene switches.
    /// </summary>
    public void Timer()
    {

        timeCount += Time.deltaTime;
        

       

        if(timeCount > 1.5)
        {
            SceneManager.LoadScene("Clear");
        }
    }
}
