/*
 * Pre-builds 150 inactive donuts and 25 inactive copies of each of six slime prefabs, then
 * shuffles the slimes. Both are handed out in list order. Once a list runs out, fresh instances
 * are loaded from Resources instead. slimeArray needs at least six entries.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Pools donuts and slimes; items before each list's index are handed out, items after it are
/// free.
/// </summary>
public class SlimeManager : MonoBehaviour
{

    private СoncreteSlime сoncreteSlime;
    private List<GameObject> slimeList = new List<GameObject>();
    private List<GameObject> donutList = new List<GameObject>();
    private int slimeIndex;
    private int donutIndex;

    public GameObject[] slimeArray;
    public GameObject donuts;
    
    
    private void Start()
    {
        for (int i = 0; i < 150; ++i)
        {
            GameObject temp = Instantiate(donuts);
            temp.SetActive(false);
            donutList.Add(temp);
        }

        for (int i = 0; i < 25; ++i)
        {
            GameObject temp = Instantiate(slimeArray[0]);
            temp.SetActive(false);
            slimeList.Add(temp);

            temp = Instantiate(slimeArray[1]);
            temp.SetActive(false);
            slimeList.Add(temp);

            temp = Instantiate(slimeArray[2]);
            temp.SetActive(false);
            slimeList.Add(temp);

            temp = Instantiate(slimeArray[3]);
            temp.SetActive(false);
            slimeList.Add(temp);

            temp = Instantiate(slimeArray[4]);
            temp.SetActive(false);
            slimeList.Add(temp);

            temp = Instantiate(slimeArray[5]);
            temp.SetActive(false);
            slimeList.Add(temp);
        }

        // Fisher–Yates shuffle: the int Random.Range(0, i + 1) gives j from 0 to i, so every order
        // of the 150 slimes is equally likely.
        for (int i = slimeList.Count - 1; i >= 1; --i)
        {
            int j = UnityEngine.Random.Range(0, i + 1);
            GameObject temporary = slimeList[j];
            slimeList[j] = slimeList[i];
            slimeList[i] = temporary;
        }

    }

    public GameObject getSlime()
    {
        GameObject slime;
        if (slimeIndex < slimeList.Count)
        {
            slime = slimeList[slimeIndex];
            ++slimeIndex;

            return slime;
        }
        else
        {
            // Casts a random int from 0 to 5 to the slime enum and loads the prefab named by its
            // text plus Model. This instance is not tracked by the pool.
            сoncreteSlime = (СoncreteSlime)UnityEngine.Random.Range(0, 6);

            slime = Resources.Load<GameObject>(сoncreteSlime.ToString() + "Model");
            return Instantiate(slime);
        }
    }

    public GameObject getDonut()
    {
        GameObject donut;

        if (donutIndex < donutList.Count)
        {
            donut = donutList[donutIndex];
            ++donutIndex;

            return donut;
        }
        else
        {
            // Overflow donuts stay outside donutList until backToList appends them to its free
            // part.
            donut = Resources.Load<GameObject>("Donuts");
            return Instantiate(donut);
        }
    }

    /// <summary>
    /// Moves the donut to the end of the list and shrinks the handed-out range by one; a donut made
    /// past the pool's end joins the free part.
    /// </summary>
    public void backToList(GameObject donut)
    {
        // Example: with donutIndex 3, returning donutList[1] removes it, so the old item 2 shifts
        // to index 1. The donut is then appended and donutIndex drops to 2, leaving two handed-out
        // items first.
        bool pooled = donutList.Remove(donut);
        donutList.Add(donut);

        if (pooled) --donutIndex;
    }
}
