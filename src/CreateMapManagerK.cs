/*
 * Builds the level at start from StringMapK.kariMap through MapDataManager, which stores, spawns
 * and registers each cell. It then lights the finished map once.
 */
using UnityEngine;

public class CreateMapManagerK : MonoBehaviour
{
    [SerializeField]
    private MapDataManager mapDataManager = null;

    void Start()
    {
        CreateMap(StringMapK.kariMap);
    }

    public void CreateMap(string[] map)
    {
        mapDataManager.MapReset();

        int stPosition = 0;
        int depPosition = 0;

        foreach (string depth in map)
        {
            depPosition = 0;
            // Row index is x and column index is y. For example, kariMap row 4 starts with 'A', so
            // TARGET_RIGHT is placed at (4,0).
            foreach (char c in depth.ToCharArray())
            {
                Vector2Int unitPosition = new Vector2Int(stPosition, depPosition);
                // Characters absent from StringMapK.charToCode throw, and rows beyond 7 or columns
                // beyond 11 overflow MapData.
                mapDataManager.SerializeUnitData(unitPosition, StringMapK.charToCode[c]);
                depPosition++;
            }
            stPosition++;
        }
        mapDataManager.UpdateLighting();
    }

}
