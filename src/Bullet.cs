/*
 * Projectile that moves along its direction each frame and damages the Player on contact. It is
 * removed on touching the Player, on hitting ground, or after three seconds.
 */
using UnityEngine;

public class Bullet : MonoBehaviour
{
    public Vector3 direction;
    private Player player;

    private void Start()
    {
        player = GameObject.Find("Player").GetComponent<Player>();
        Destroy(gameObject, 3.0f);
    }

    private void Update()
    {
        transform.Translate(direction * 3.0f * Time.deltaTime);
    }

    private void OnTriggerEnter(Collider other)
    {
        // Slime-tagged colliders are ignored, so a bullet spawned at a slime's position passes out
        // of that slime.
        if (other.gameObject.tag != "Slime")
        {
            if (other.gameObject.tag == "Player")
            {
                player.GetDamage();
                Destroy(gameObject);
            }
            if (other.gameObject.tag == "Ground") {
                Destroy(gameObject);
            }
           
        }
    }
}
