/*
 * Destroys its game object four seconds after Kill is called.
 */
using UnityEngine;

public class DestoyBody : MonoBehaviour
{
    public void Kill()
    {
        Invoke("DestroyB",4f);
        
    }

    public void DestroyB()
    {
        Destroy(gameObject);
    }
}
