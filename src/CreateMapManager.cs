/*
 * Builds the level at start from StringMap.map1, then computes the light paths once every unit
 * exists. Each character goes through MapDataManager, which stores the code, spawns the unit and
 * registers windows.
 */
using UnityEngine;

public class CreateMapManager : MonoBehaviour
{
    [SerializeField]
    private MapDataManager mapDataManager = null;

    void Start()
    {
        CreateMap(StringMap.map1);
    }

    public void CreateMap(string[] map)
    {
        mapDataManager.MapReset();

        int stPosition = 0;
        int depPosition = 0;

        foreach(string depth in map)
        {
            depPosition = 0;
           // The row index becomes x and the column index becomes y. For example, row 0, column 1
           // of map1 is '6', which is WINDOW_DOWN at (0,1).
           foreach(char c in depth.ToCharArray())
            {
                Vector2Int unitPosition = new Vector2Int(stPosition, depPosition);
                // Any character missing from charToCode throws KeyNotFoundException, and a map
                // larger than 7 by 11 overflows MapData.
                mapDataManager.SerializeUnitData(unitPosition, StringMap.charToCode[c]);
                depPosition++;
            }
            stPosition++;
        }
        mapDataManager.UpdateLighting();
    }

}
