/*
 * Shows a hit target: a beam hit reports to MapDataManager and, the first time, swaps the frame
 * texture and reveals the ghost.
 */
using UnityEngine;

public class TargetUnit : UnitBehavior
{
    public Texture2D frameWithGhost;
    public Texture2D frameNoGhost;

    public Renderer frame;
    public GameObject ghost;
    /// <summary>
    /// The ghost starts hidden, and its local Y angle is the negation of the unit's. For example, a
    /// unit at 90 gives the ghost −90.
    /// </summary>
    protected override void Start()
    {
        base.Start();
        ghost.SetActive(false);

        var revTransRot = GetComponent<Transform>().localEulerAngles;
        revTransRot.y = -revTransRot.y;
        ghost.GetComponent<Transform>().localEulerAngles = revTransRot;
    }

    public void LightHit()
    {
        // Counts before the activeSelf check, so every lighting pass that reaches this target is
        // counted, not just the first.
        mapDataManager.IsClear();
        
        if (ghost.activeSelf)
        {
            return;
        }

        // Changes the frame's _MainTex texture.
        frame.material.SetTexture("_MainTex", frameNoGhost);
        ghost.SetActive(true);
    }
}
