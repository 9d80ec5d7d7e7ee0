/*
 * Player controller. While isMove is true it moves and turns from two sticks and reads taps: a
 * single tap raycasts to catch a slime, donut or fruit, and a double tap throws the last caught
 * fruit. A catch turns isMove off until the caught object reaches the player. Every frame the
 * counters are written to the HUD and lives are checked for game over.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Player : MonoBehaviour
{

    private Rigidbody rigidbody;
    /// <summary>
    /// Set false by Catch, and back to true by CatchingObject when the caught object touches the
    /// Player or the Gun.
    /// </summary>
    public bool isMove = true;
    public Stick stick;
    public Stick rotate;
    public int number;
    public Camera camera;
    public Text text, donutsNumber;
    public GameObject dead;
    private СoncreteSlime сoncreteSlime;
    public GameObject target;
    public Image health;
    private UIController ui;
    private Slime slime;
    public int cn;
    /// <summary>
    /// Caught fruits; Throw takes the most recently caught one first.
    /// </summary>
    private List<Fruit> fruits;
    public Text fruitText;
    private SlimeManager manager;
    private float speed = 3.0f;
    private float sensitivity = 3.0f;
    private int lives = 5;
    private float isDoubleTap = 0.1f;
    /// <summary>
    /// Throw cooldown: Throw clears it and stopThrow sets it again one second later.
    /// </summary>
    private bool isThrow=true;
    

    private void Awake()
    {
        fruits = new List<Fruit>();
        rigidbody = GetComponent<Rigidbody>();
        manager = GameObject.Find("Manager").GetComponent<SlimeManager>();
    }
    
    
    private void Start()
    {
        if (rigidbody != null)
        {
            rigidbody.freezeRotation = true;
        }
        ui = GameObject.Find("Canvas").GetComponent<UIController>();
        camera = GetComponentInChildren<Camera>();
        
    }

    private void Update()
    {
        

        if (isMove) {
            Move();
            Rotate();
            foreach (Touch touch in Input.touches)
            {
                // tapCount stays the same for every frame of a touch, so these calls repeat.
                // Repeats are stopped by isMove turning off after a catch and by the throw
                // cooldown.
                if (touch.tapCount == 1)
                {
                    Catch(touch);
                }
                else if (touch.tapCount == 2)
                {
                    Throw();
                }

            }
            
        }
        

        text.text = number.ToString();
        donutsNumber.text = cn.ToString();
        fruitText.text = fruits.Count.ToString();

        // Once lives reach zero, GameOver is called again on every later frame.
        if (lives <= 0)
        {
            GameOver();
        } 
    }

    private void Move()
    {
        float horizontal;
        float vertical = stick.Vertical();
        horizontal = stick.Horizontal();
        Vector3 direction = new Vector3(horizontal, 0.0f, vertical);
        // Translate works in local space, so the stick moves the player relative to where it
        // faces, at up to 3 units per second.
        transform.Translate(direction * speed * Time.deltaTime);


    }

    private void Rotate()
    {
        if (rotate.Horizontal() != 0)
        {
            float yRotation = rotate.Horizontal() * sensitivity;
            yRotation += transform.rotation.y;
            transform.Rotate(0, yRotation, 0);
        }

    }

    private void Catch(Touch touch)
    {
        Ray ray = camera.ScreenPointToRay(touch.position);
        RaycastHit hit;

        if (Physics.Raycast(ray, out hit))
        {

            // Catching is skipped whenever Time.timeScale is anything other than exactly 1.
            if (Time.timeScale == 1.0f)
            {
                
                if (Vector3.Distance(transform.position, hit.collider.transform.position) <= 15)
                {

                    if ((hit.collider.gameObject.tag == "Slime" || hit.collider.gameObject.tag == "Donuts" ||
                        hit.collider.gameObject.tag == "Fruit"))
                    {
                        CatchingObject currentObject = hit.collider.gameObject.GetComponent<CatchingObject>();
                        currentObject.rigidbody.useGravity = false;
                        if (!currentObject.isCatch)
                        {
                            if (hit.collider.gameObject.tag == "Slime")
                            {
                                number++;

                            }
                            else if (hit.collider.gameObject.tag == "Fruit")
                            {
                                fruits.Add(currentObject as Fruit);
                            }
                            else
                            {
                                cn++;
                                // A caught donut goes back to SlimeManager's pool at once, while
                                // it is still flying toward the player.
                                manager.backToList(hit.collider.gameObject);
                            }

                            currentObject.rigidbody.velocity = Vector3.zero;
                            // As a trigger, the object reaches CatchingObject.OnTriggerEnter on
                            // touching the Player instead of colliding with it.
                            currentObject.collider.isTrigger = true;
                            currentObject.isCatch = true;

                            isMove = false;

                        }

                    }

                }

            }
        }
    }

    private void Throw()
    {
        if (fruits.Count > 0)
        {
            if (isThrow)
            {
                fruits[fruits.Count - 1].isCatch = false;
                // The fruit was hidden when it reached the player, so it is moved to target and
                // made solid and active again before its impulses.
                fruits[fruits.Count - 1].transform.position = target.transform.position;
                fruits[fruits.Count - 1].collider.isTrigger = false;
                fruits[fruits.Count - 1].transform.forward = target.transform.forward;
                fruits[fruits.Count - 1].gameObject.SetActive(true);
                fruits[fruits.Count - 1].Throw();
                fruits.Remove(fruits[fruits.Count - 1]);
                isThrow = false;
                StartCoroutine(stopThrow());
            }

        }
    }

    IEnumerator stopThrow() {
        yield return new WaitForSeconds(1.0f);
        isThrow = true;
    }

    private void GameOver()
    {
        dead.SetActive(true);
        ui.EndGame();
    }

    /// <summary>
    /// A donut that bumps into the player's body is counted and hidden without going back to the
    /// pool.
    /// </summary>
    private void OnCollisionEnter(Collision collision)
    {
        if (collision.gameObject.tag == "Donuts")
        {
            cn++;
            collision.gameObject.SetActive(false);
        }
    }


    private void OnTriggerEnter(Collider other)
    {
        // Matches the name Unity gives an instance of a prefab named DangerModel; it empties
        // health and ends the game at once.
        if (other.gameObject.name == "DangerModel(Clone)")
        {
            health.fillAmount = 0;
            GameOver();
        }
    }

    public void GetDamage()
    {
        lives--;
        // Five hits take a full bar from 1 to 0 in steps of 0.2, matching the five lives; a full
        // bar reads 0.8 after one hit.
        health.fillAmount = health.fillAmount - 0.2f;
    }
}
