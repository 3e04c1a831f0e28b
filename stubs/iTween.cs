// Small working replacement for the iTween plug-in: MoveTo with "y", "islocal" and "time" only,
// moving the object's (local) y there at an even pace over that many seconds of game time.
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
    float from, to, duration, elapsed;
    bool local;

    public static Hashtable Hash(params object[] args)
    {
        Hashtable table = new Hashtable();
        for (int i = 0; i + 1 < args.Length; i += 2)
        {
            table[args[i]] = args[i + 1];
        }
        return table;
    }

    /// <summary>A new move replaces the one the object is making.</summary>
    public static void MoveTo(GameObject target, Hashtable args)
    {
        iTween running = target.GetComponent<iTween>();
        if (running != null)
        {
            Destroy(running);
        }
        iTween tween = target.AddComponent<iTween>();
        tween.local = args.ContainsKey("islocal") && (bool)args["islocal"];
        tween.to = (float)args["y"];
        tween.duration = (float)args["time"];
        tween.from = tween.local ? target.transform.localPosition.y : target.transform.position.y;
    }

    void Update()
    {
        elapsed += Time.deltaTime;
        Vector3 place = local ? transform.localPosition : transform.position;
        place.y = elapsed >= duration ? to : from + (to - from) * elapsed / duration;
        if (local)
        {
            transform.localPosition = place;
        }
        else
        {
            transform.position = place;
        }
        if (elapsed >= duration)
        {
            Destroy(this);
        }
    }
}
