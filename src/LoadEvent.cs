/*
 * Hides the liad object at start, then re-enables it half a second later.
 */
using UnityEngine;

public class LoadEvent : MonoBehaviour
{
    public GameObject liad;
    void Start()
    {
        liad.SetActive(false);
        // Invoke finds Timed by its name string, so renaming it breaks this.
        Invoke("Timed",0.5f);
    }
    void Timed()
    {
        liad.SetActive(true);
    }
}
