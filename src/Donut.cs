/*
 * Catchable object that uses CatchingObject's behavior unchanged.
 */
using UnityEngine;
using UnityEngine.UI;

public class Donut : CatchingObject
{
    
}
