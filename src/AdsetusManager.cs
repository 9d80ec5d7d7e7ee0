/*
 * Component whose Start is empty, so it adds no behavior.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class AdsetusManager : MonoBehaviour
{
    private void Start()
    
    {
    }
}
