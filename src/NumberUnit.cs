using UnityEngine;

/// <summary>
/// Holds no members and is not referenced by the other scripts.
/// </summary>
public class NumberUnit
{
    
}
