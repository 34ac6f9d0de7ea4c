/*
 * Spawns a single unit prefab at a grid cell, with the same position and rotation rules as
 * UnitUpdater.CreateUnit. It neither records the object nor initializes any UnitBehavior on it.
 */
using UnityEngine;
using static MapDataManager;

public class MapUnit_Kari : MonoBehaviour
{
    public GameObject wall;
    public GameObject destructable;
    public GameObject window;
    public GameObject mirror;
    public GameObject target;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void SetKari(Vector2Int position, UNIT_CODE unitCode, Transform parent)
    {
        // Blank cells produce no object.
        if(unitCode == UNIT_CODE.IS_BLANK)
        {
            return;
        }
        
        // Row x and column y map to world (y, 0, 6 − x). For example, cell (0,1) maps to (1,0,6).
        Vector3 pos = new Vector3(position.y, 0, 6 - position.x);
        GameObject prefab = null;
        Quaternion rotation = Quaternion.identity;

        var pattern = codeToPattern[unitCode];

        // Every non-blank type sets a prefab here, so prefab is null only if a prefab field was
        // left unassigned.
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

        // Facing sets the Y rotation: LEFT 90, RIGHT −90, UP 180 and DOWN 0. A slash mirror (LEFT)
        // and a backslash mirror (DOWN) therefore differ by 90 degrees.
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


        Instantiate(prefab, pos, rotation, parent);
    }

}
