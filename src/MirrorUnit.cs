/*
 * Clicking rotates the mirror over rotateTime and then swaps its code between slash and backslash,
 * re-lighting the map at the start and end of the turn.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MirrorUnit : UnitBehavior
{
    public float rotateTime;
    public Vector3 rotateAngle;
    private Transform tf;
    private bool isRolling;

    protected override void OnClickAct()
    {
        // Ignores clicks while a turn is running, so one click means one code swap.
        if (isRolling)
        {
            return;
        }
        isRolling = true;
        StartCoroutine(RotateMirror());
    }

    
    IEnumerator RotateMirror()
    {
        // The code is read before it is overwritten, because it decides the next mirror type.
        var stat = mapDataManager.GetMapData()[unitPosition.x, unitPosition.y];
        // During the turn the cell counts as a wall, so beams stop here instead of reflecting from
        // a half-turned mirror.
        mapDataManager.SetUnitData(unitPosition, MapDataManager.UNIT_CODE.WALL);


        
        tf = GetComponent<Transform>();
        var startAngle = tf.localEulerAngles;
        
        float time = 0;
        while (time < rotateTime)
        {
            // Linear interpolation: with rotateTime 0.5 and rotateAngle (0,90,0), at time 0.25 the
            // angle is startAngle + 45 on Y.
            tf.localEulerAngles = startAngle + rotateAngle * (time / rotateTime);
            time += Time.deltaTime;
            
            yield return null;
        }

        // Snaps to the exact end angle, because the loop stops before time reaches rotateTime.
        tf.localEulerAngles = startAngle + rotateAngle;
        MapDataManager.UNIT_CODE nextUnitCode;
        // Any code other than MIRROR_SRASH becomes MIRROR_SRASH.
        if(stat == MapDataManager.UNIT_CODE.MIRROR_SRASH)
        {
            nextUnitCode = MapDataManager.UNIT_CODE.MIRROR_BACKSRASH;
        }
        else
        {
            nextUnitCode = MapDataManager.UNIT_CODE.MIRROR_SRASH;
        }

        // If the level was cleared meanwhile, SetUnitData returns early and the cell stays WALL.
        mapDataManager.SetUnitData(unitPosition, nextUnitCode);


        isRolling=false;

        yield return null;
    }
}
