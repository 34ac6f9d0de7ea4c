using UnityEngine;

/// <summary>
/// Holds no members and is not referenced by the shown code.
/// </summary>
public class NumberUnit
{
    
}
