/*
 * When clicked, blanks this cell, which re-lights the map, and destroys the object after 0.2
 * seconds.
 */
using UnityEngine;

public class DestructableUnit : UnitBehavior
{    

    protected override void OnClickAct()
    {
        // Clearing isAlive makes UnitBehavior.OnClick ignore further clicks during the 0.2 s
        // delay.
        isAlive = false;
        mapDataManager.SetUnitData(unitPosition, MapDataManager.UNIT_CODE.IS_BLANK);
        Destroy(gameObject, 0.2f);
    }

    
}
