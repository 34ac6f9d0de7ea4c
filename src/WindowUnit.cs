/*
 * Window units inherit the click handling, but clicks do nothing because OnClickAct stays empty.
 */
using UnityEngine;

public class WindowUnit : UnitBehavior
{
    

}
