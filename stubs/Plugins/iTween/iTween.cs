// Stand-in for the iTween plug-in. This is this project's own code, written from the game's calls;
// it is not iTween's code.
using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// A tween, added as a component to the object it runs on. It advances by Time.deltaTime in Update
/// while isRunning is true. Keys of the argument table are read without regard to case:
/// time (seconds, default 1), easetype (EaseType or its name; others run linear),
/// looptype ("loop" or "pingPong"; default none), onupdate / onupdatetarget,
/// oncomplete / oncompletetarget (the targets default to the tween's object).
/// ScaleTo: scale (Vector3), tweens transform.localScale from its value at the call.
/// ValueTo: from / to (numbers or Vector3); onupdate gets the value (float or Vector3) each frame.
/// oncomplete is sent without a value.
/// At the end the last value is applied, oncomplete is sent and the tween removes itself;
/// a looping tween never ends.
/// </summary>
public class iTween : MonoBehaviour
{
    public enum EaseType
    {
        linear,
        easeOutBack,
        easeInExpo,
    }

    /// <summary>
    /// False stops the tween where it is.
    /// </summary>
    public bool isRunning;

    private Hashtable args;
    private bool isScale;
    private Vector3 fromVector;
    private Vector3 toVector;
    private bool isFloat;
    private float duration;
    private EaseType easeType;
    private string loopType;
    private float elapsed;
    private bool reverse;

    /// <summary>
    /// A table from key, value pairs.
    /// </summary>
    public static Hashtable Hash(params object[] args)
    {
        Hashtable table = new Hashtable(StringComparer.OrdinalIgnoreCase);
        for (int i = 0; i + 1 < args.Length; i += 2)
        {
            table[args[i]] = args[i + 1];
        }
        return table;
    }

    /// <summary>
    /// Tweens target's localScale to args["scale"].
    /// </summary>
    public static void ScaleTo(GameObject target, Hashtable args)
    {
        Launch(target, args, true);
    }

    /// <summary>
    /// Tweens a value from args["from"] to args["to"], reported through onupdate.
    /// </summary>
    public static void ValueTo(GameObject target, Hashtable args)
    {
        Launch(target, args, false);
    }

    private static void Launch(GameObject target, Hashtable args, bool isScale)
    {
        iTween tween = target.AddComponent<iTween>();
        tween.args = new Hashtable(args, StringComparer.OrdinalIgnoreCase);
        tween.isScale = isScale;
        if (isScale)
        {
            tween.fromVector = target.transform.localScale;
            tween.toVector = (Vector3)tween.args["scale"];
        }
        else
        {
            object from = tween.args["from"];
            tween.isFloat = !(from is Vector3);
            tween.fromVector = tween.isFloat ? new Vector3(Convert.ToSingle(from), 0f, 0f) : (Vector3)from;
            object to = tween.args["to"];
            tween.toVector = tween.isFloat ? new Vector3(Convert.ToSingle(to), 0f, 0f) : (Vector3)to;
        }
        tween.duration = tween.args.ContainsKey("time") ? Convert.ToSingle(tween.args["time"]) : 1f;
        EaseType ease;
        tween.easeType = tween.args.ContainsKey("easetype") && Enum.TryParse(tween.args["easetype"].ToString(), true, out ease)
            ? ease : EaseType.linear;
        tween.loopType = tween.args.ContainsKey("looptype") ? tween.args["looptype"].ToString().ToLowerInvariant() : "none";
        tween.isRunning = true;
    }

    void Update()
    {
        if (!isRunning)
        {
            return;
        }
        elapsed += Time.deltaTime;
        float percent = duration > 0f ? System.Math.Min(elapsed / duration, 1f) : 1f;
        Apply(reverse ? 1f - percent : percent);
        if (percent < 1f)
        {
            return;
        }
        if (loopType == "loop" || loopType == "pingpong")
        {
            elapsed -= duration;
            reverse = loopType == "pingpong" && !reverse;
            return;
        }
        isRunning = false;
        Send("oncomplete", null);
        Destroy(this);
    }

    /// <summary>
    /// Sets the eased value for the fraction t of the way and sends onupdate.
    /// </summary>
    private void Apply(float t)
    {
        float k = Ease(easeType, t);
        Vector3 value = new Vector3(
            fromVector.x + (toVector.x - fromVector.x) * k,
            fromVector.y + (toVector.y - fromVector.y) * k,
            fromVector.z + (toVector.z - fromVector.z) * k);
        if (isScale)
        {
            transform.localScale = value;
        }
        else if (isFloat)
        {
            Send("onupdate", value.x);
        }
        else
        {
            Send("onupdate", value);
        }
    }

    /// <summary>
    /// Sends the method named by args[key] to args[key + "target"] or this object.
    /// </summary>
    private void Send(string key, object value)
    {
        if (!args.ContainsKey(key))
        {
            return;
        }
        GameObject target = args.ContainsKey(key + "target") ? (GameObject)args[key + "target"] : gameObject;
        if (value == null)
        {
            target.SendMessage((string)args[key]);
        }
        else
        {
            target.SendMessage((string)args[key], value);
        }
    }

    /// <summary>
    /// The fraction of the change reached at the fraction t of the time.
    /// </summary>
    private static float Ease(EaseType type, float t)
    {
        switch (type)
        {
            case EaseType.easeInExpo:
                return (float)Math.Pow(2, 10 * (t - 1));
            case EaseType.easeOutBack:
                float s = 1.70158f;
                t -= 1f;
                return t * t * ((s + 1f) * t + s) + 1f;
            default:
                return t;
        }
    }
}
