// Stand-in for the iTween tween library: MoveBy and RotateBy, linear, once or ping-pong.
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
    Vector3 amount, from;
    bool rotate, pingPong;
    float time, delay, elapsed;

    public static Hashtable Hash(params object[] args)
    {
        Hashtable table = new Hashtable();
        for (int i = 0; i + 1 < args.Length; i += 2) table[args[i]] = args[i + 1];
        return table;
    }

    // Moves by "x"/"y"/"z" over "time" seconds (1 if absent) after "delay".
    public static void MoveBy(GameObject target, Hashtable args) { Launch(target, args, false); }

    // As MoveBy, with the amounts in whole turns (0.25 is 90 degrees).
    public static void RotateBy(GameObject target, Hashtable args) { Launch(target, args, true); }

    static void Launch(GameObject target, Hashtable args, bool rotate)
    {
        iTween tween = target.AddComponent<iTween>();
        tween.rotate = rotate;
        tween.amount = new Vector3(Number(args, "x", 0), Number(args, "y", 0), Number(args, "z", 0)) * (rotate ? 360 : 1);
        tween.time = Number(args, "time", 1);
        tween.delay = Number(args, "delay", 0);
        // Only "pingPong" repeats here; iTween's "loop" type, which restarts from the beginning,
        // plays once in this stub.
        tween.pingPong = "pingPong".Equals(args["loopType"]);
        tween.from = rotate ? target.transform.localEulerAngles : target.transform.localPosition;
    }

    static float Number(Hashtable args, string key, float absent)
    {
        return args.ContainsKey(key) ? System.Convert.ToSingle(args[key]) : absent;
    }

    void Update()
    {
        elapsed += Time.deltaTime;
        float t = (elapsed - delay) / time;
        if (t < 0) return;
        if (pingPong) t = t % 2 > 1 ? 2 - t % 2 : t % 2;
        else if (t >= 1) { t = 1; enabled = false; }
        if (rotate) transform.localEulerAngles = from + amount * t;
        else transform.localPosition = from + amount * t;
    }
}
