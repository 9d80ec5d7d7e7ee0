/*
 * Destroys its GameObject three seconds after it starts.
 */
using UnityEngine;

public class Message : MonoBehaviour
{
    private void Start()
    {
        Destroy(gameObject, 3.0f);
    }
}
