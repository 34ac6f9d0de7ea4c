using UnityEngine;

/// <summary>
/// Stores a grid position; it is not referenced by the other scripts.
/// </summary>
public class Unit : MonoBehaviour
{
    Vector2Int position;

    public void SetPosition(Vector2Int position)
    {
        this.position = position;
    }

    public Vector2Int GetPosition()
    {
        return position;
    }
}
