using UnityEngine;

/// <summary>
/// Slime spawn point: every delay seconds it releases a slime from the pool at its own position,
/// until count, shared by all spawn points, reaches maxCount.
/// </summary>
public class SlimeCount : MonoBehaviour
{
    public static int count;
    public float delay;
    public int maxCount;
    private float timer;
    private SlimeManager manager;

    private void Start()
    {
        manager = GameObject.Find("Manager").GetComponent<SlimeManager>();
    }

    private void Update()
    {
        timer += Time.deltaTime;
        if (timer >= delay && count < maxCount)
        {
            timer = 0;
            GameObject slime = manager.getSlime();
            slime.transform.position = transform.position;
            slime.SetActive(true);
            count++;
        }
    }
}
