/*
 * Slime that hops around on a timer and drops donuts now and then. It fires one bullet when the
 * player comes near, and after hitting a fruit it spits out five donuts. Its own Start and Update
 * replace CatchingObject's, and they call OnStart and Catch from the base class.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Slime : CatchingObject
{
    private float speed = 5.0f;
    private float force = 7.0f;
    private float timer;
    private float rndTime;
    private float minR = 45;
    private float maxR = 180;
    private float nextDonut;
    private bool isFire;
    private SlimeManager manager;
    private void Awake()
    {
        // The int Random.Range excludes its maximum, so the first donut comes after 40 to 49
        // seconds and later ones after 90 to 139.
        nextDonut = UnityEngine.Random.Range(40, 50) ;
        manager = GameObject.Find("Manager").GetComponent<SlimeManager>();
        rndTime = UnityEngine.Random.Range(5.0f, 8.0f);
    }
    private void Start()
    {
        OnStart();
        timer = 0.7f;
        isCatch = false;

    }

    private void Update()
    {
        if (isCatch)
        {
            Catch();

        }
        else
        {
            // The exact match holds only on the frame right after the turn below assigns rndTime.
            // Each cycle is therefore: count down, turn 45 to 180 degrees, hop on the next frame,
            // then count down about rndTime seconds again.
            if (timer == rndTime)
            {
                Move();
                timer -= Time.deltaTime;
            }
            else if (timer <= 0.0f)
            {
                float yRotation = UnityEngine.Random.Range(minR, maxR);
                transform.Rotate(0, yRotation, 0);
                timer = rndTime;
            }
            else
            {
                timer -= Time.deltaTime;
            }

            nextDonut -= Time.deltaTime;
            if (nextDonut < 0.0f)
            {
                GameObject donut = manager.getDonut();
                donut.transform.position = this.transform.position;
                donut.SetActive(true);
                nextDonut = UnityEngine.Random.Range(90, 140);
            }
            // isFire is only ever set to true, so each slime fires at most one bullet.
            if (Vector3.Distance(player.transform.position, transform.position) <= 7.5f & !isFire)
            {

                Bullet bullet = Resources.Load<Bullet>("Bullet");
                Bullet newBullet = Instantiate(bullet, transform.position, new Quaternion());
                // The offset is left unnormalized, so the Bullet's speed grows with the slime's
                // distance from the player.
                newBullet.direction = player.transform.position - transform.position;


                isFire = true;
            }
        }
    }
    IEnumerator Eat()
    {
        for(int i = 0; i<5; i++)
        {
            GameObject newDonut = manager.getDonut();
            newDonut.transform.position = this.transform.position;
            newDonut.SetActive(true);
            yield return new WaitForSeconds(0.2f);
        }
    }

    private void Move()
    {
        // Impulses upward and to the slime's right make a sideways hop relative to its facing.
        rigidbody.AddForce(transform.up * force, ForceMode.Impulse);
        rigidbody.AddForce(transform.right * speed, ForceMode.Impulse);

    }

    private void OnCollisionEnter(Collision collision)
    {
        if (collision.gameObject.tag == "Wall")
        {
            transform.Rotate(0, 180, 0);
        }
        if (collision.gameObject.tag == "Fruit")
        {
            StartCoroutine(Eat());
            // The fruit is destroyed outright rather than pooled.
            Destroy(collision.gameObject);
        }
    }
}
