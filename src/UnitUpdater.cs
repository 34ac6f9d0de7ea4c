/*
 * Spawns unit prefabs for grid cells and keeps each object at its [row, column] slot.
 * MapDataManager drives it through ClearUnits and CreateUnit, and LightUpdater reads GetUnits to
 * message targets.
 */
using UnityEngine;
using static MapDataManager;

public class UnitUpdater : MonoBehaviour
{
    public GameObject unitMap;


    MapDataManager mapDataManager;

    /// <summary>
    /// Parallel to MapDataManager.MapData, with blank cells left null.
    /// </summary>
    GameObject[,] units = new GameObject[7, 11];

    public GameObject wall;
    public GameObject destructable;
    public GameObject window;
    public GameObject mirror;
    public GameObject target;

    private void Awake()
    {
        mapDataManager = GetComponent<MapDataManager>();
    }

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// Destroys every stored unit across the full 7 by 11 grid and nulls the slots so that no
    /// destroyed object is left behind.
    /// </summary>
    public void ClearUnits()
    {
        for(int stPos = 0; stPos < 7; stPos++)
        {
            for(int depPos = 0; depPos < 11; depPos++)
            {
                Destroy(units[stPos, depPos]);
                units[stPos, depPos] = null;
            }
        }
    }

    /// <summary>
    /// Blank cells return before any object is made, so their slot stays null.
    /// </summary>
    public void CreateUnit(Vector2Int position,UNIT_CODE unitCode)
    {
        if(unitCode == UNIT_CODE.IS_BLANK)
        {
            return;
        }

        // Row x becomes z = 6 − x and column y becomes world x. For example, (6,0) maps to
        // (0,0,0).
        var unitPos = new Vector3(position.y, 0, 6 - position.x);

        GameObject prefab = null;
        Quaternion rotation = Quaternion.identity;

        var pattern = codeToPattern[unitCode];

        switch (pattern.type)
        {
            case UNIT_TYPE.WALL:
                prefab = wall;
                break;
            case UNIT_TYPE.DESTRUCTABLE:
                prefab = destructable;
                break;
            case UNIT_TYPE.WINDOW:
                prefab = window;
                break;
            case UNIT_TYPE.MIRROR:
                prefab = mirror;
                break;
            case UNIT_TYPE.TARGET:
                prefab = target;
                break;
        }

        // LEFT turns 90, RIGHT −90, UP 180 and DOWN 0 degrees on Y. Non-directional codes use DOWN
        // and so stay unrotated.
        switch (pattern.direction)
        {
            case UNIT_DIRECTION.LEFT:
                rotation = Quaternion.Euler(0, 90, 0);
                break;
            case UNIT_DIRECTION.RIGHT:
                rotation = Quaternion.Euler(0, -90, 0);
                break;
            case UNIT_DIRECTION.UP:
                rotation = Quaternion.Euler(0, 180, 0);
                break;
            case UNIT_DIRECTION.DOWN:
                rotation = Quaternion.Euler(0, 0, 0);
                break;
        }

        
        // Instantiating under unitMap groups all units under one parent transform.
        var unit = Instantiate( prefab, unitPos, rotation, unitMap.transform);


        units[position.x, position.y] = unit;
        // Prefabs without a UnitBehavior, such as plain walls, are placed but not initialized.
        // Unit type and status are always passed as 0.
        UnitBehavior Ub = unit.GetComponent<UnitBehavior>();
        if(Ub != null)
        {
            Ub.SetInitialize(mapDataManager, position, 0, 0);
        }

    }

    /// <summary>
    /// Returns the live array, which LightUpdater indexes by grid position.
    /// </summary>
    public GameObject[,] GetUnits()
    {
        return units;
    }
}
