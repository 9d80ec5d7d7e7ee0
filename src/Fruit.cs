/*
 * Catchable object that Player can throw: gravity is turned on, then forward and upward impulses
 * are applied.
 */
using UnityEngine;
using UnityEngine.UI;

public class Fruit : CatchingObject
{
    public void Throw()
    {
        rigidbody.useGravity = true;
        rigidbody.AddForce(transform.forward * 15, ForceMode.Impulse);
        rigidbody.AddForce(transform.up * 4, ForceMode.Impulse);
    }
}
