/*
 * Keeps the first Singleton that wakes alive across scene loads. Any later one destroys its whole
 * GameObject in Awake, so Instance stays the first one.
 */
using UnityEngine;

public class Singleton : MonoBehaviour
{
    private static Singleton instance=null;
    
    public static Singleton Instance
    {
        get { return instance; }
    }

    void Awake()
    {
        if (instance != null && instance != this)
        {
            Destroy(this.gameObject);
            return;
        }
        else
        {               
            instance = this;
        }
        DontDestroyOnLoad(this.gameObject);
    }
}
