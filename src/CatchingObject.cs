/*
 * Base class for objects the Player can catch. Once Player sets isCatch, Update pulls the object
 * toward a point 0.8 below the player's camera at 15 units per second. Touching the Gun or the
 * Player hides the object and lets the player move again.
 */
using UnityEngine;
using UnityEngine.UI;

public abstract class CatchingObject : MonoBehaviour
{
    public Rigidbody rigidbody;
    public Collider collider;
    protected Player player;
    public bool isCatch;

    private void Start()
    {
        OnStart();
    }

    private void Update()
    {
        if (isCatch)
        {
            Catch();
        }
    }

    protected void Catch()
    {
        Vector3 target = player.camera.transform.position;
        target.y -= 0.8f;
        transform.position = Vector3.MoveTowards(transform.position, target, 15.0f * Time.deltaTime);
    }

    protected virtual void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "Gun" || other.gameObject.tag == "Player")
        {
            gameObject.SetActive(false);
            // Undoes the isMove = false that Player.Catch sets when the catch begins.
            player.isMove = true;
        }
    }

    protected void OnStart()
    {
        rigidbody = GetComponent<Rigidbody>();
        collider = GetComponent<Collider>();
        player = GameObject.Find("Player").GetComponent<Player>();
        isCatch = false;
    }

}
