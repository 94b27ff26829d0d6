/*
 * Destroys any object that collides with this one in 2D when its tag matches an entry in _other.
 */
using UnityEngine;

public class Gai : MonoBehaviour {

    public string[] _other;
    void OnCollisionEnter2D(Collision2D other)
    {
        for(int i =0; i< _other.Length;i++)
        if(other.transform.tag == _other[i])
        {
                Destroy(other.transform.gameObject);
        }
    }
}
