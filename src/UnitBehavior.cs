/*
 * Base for clickable grid units. It tags itself for UnitClickManager's raycast and forwards clicks
 * to OnClickAct while the unit is alive.
 */
using UnityEngine;


/// <summary>
/// Requires a Rigidbody on every unit object.
/// </summary>
[RequireComponent(typeof(Rigidbody))]

public class UnitBehavior : MonoBehaviour
{
    protected MapDataManager mapDataManager;
    protected Vector2Int unitPosition;
    protected int unitType;
    protected int unitStatus;
    protected bool isAlive;

    protected virtual void Start()
    {
        // UnitClickManager only sends OnClick to colliders with the "Respawn" tag, so this tag is
        // what makes a unit clickable.
        tag = "Respawn";
        isAlive = true;
    }

    /// <summary>
    /// UnitUpdater calls this right after Instantiate, before Start runs.
    /// </summary>
    public void SetInitialize(MapDataManager _mdm, Vector2Int _p, int _ut,int _us)
    {
        mapDataManager = _mdm;
        unitPosition = _p;
        unitType = _ut;
        unitStatus = _us;
    }

    /// <summary>
    /// Reached through SendMessage from UnitClickManager.
    /// </summary>
    public virtual void OnClick()
    {
        if (isAlive == false)
        {
            return;
        }
        OnClickAct();
    }

    protected virtual void OnClickAct()
    {
        
    }

}
