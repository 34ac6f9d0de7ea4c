/*
 * Turns left clicks into OnClick messages on tagged units hit by a camera ray.
 */
using UnityEngine;

public class UnitClickManager : MonoBehaviour
{
    public Camera clickCamera;

    void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
            HitCheck(Input.mousePosition);
        }
    }

    void HitCheck(Vector3 clickPoint)
    {
        Ray ray = clickCamera.ScreenPointToRay(clickPoint);
        RaycastHit hit;

        // Only the first collider within 100 units counts; if it is untagged, the click does
        // nothing, even when a unit lies behind it.
        if (Physics.Raycast(ray, out hit, 100))
        {
            if (hit.collider.CompareTag("Respawn"))
            {
                hit.collider.gameObject.SendMessage("OnClick");
            }
        }
    }
}
