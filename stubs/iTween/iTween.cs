// Stand-in for iTween (the tweening library): ValueTo and RotateTo, run on the stand-in engine's
// frames by a component on the tweened object that removes itself when done.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
    public enum EaseType
    {
        linear,
        easeOutBounce
    }

    Hashtable args;
    bool rotate, isLocal, ignoreTimeScale;
    EaseType easeType;
    float time, runningTime, from, to;
    Vector3 fromAngles, toAngles;

    public static void ValueTo(GameObject target, Hashtable args)
    {
        target.AddComponent<iTween>().args = args;
    }

    public static void RotateTo(GameObject target, Hashtable args)
    {
        // A new rotation replaces the one running on the object.
        foreach (iTween other in target.GetComponents<iTween>())
        {
            if (other.rotate) Destroy(other);
        }
        iTween tween = target.AddComponent<iTween>();
        tween.args = args;
        tween.rotate = true;
    }

    void Start()
    {
        // A missing "time" converts to 0 here, so the tween jumps to its end on its first Update,
        // whereas iTween itself falls back to 1 second.
        time = Convert.ToSingle(args["time"]);
        object ease = args["easetype"];
        easeType = ease is string ? (EaseType)Enum.Parse(typeof(EaseType), (string)ease, true) : (EaseType)ease;
        ignoreTimeScale = args["ignoretimescale"] is true;
        if (rotate)
        {
            isLocal = args["islocal"] is true;
            fromAngles = isLocal ? transform.localEulerAngles : transform.eulerAngles;
            Vector3 end = (Vector3)args["rotation"];
            toAngles = new Vector3(Nearest(fromAngles.x, end.x), Nearest(fromAngles.y, end.y), Nearest(fromAngles.z, end.z));
        }
        else
        {
            // Only numbers are tweened here, whereas iTween's ValueTo also takes Vector2, Vector3,
            // Color and Rect values for from and to.
            from = Convert.ToSingle(args["from"]);
            to = Convert.ToSingle(args["to"]);
        }
    }

    void Update()
    {
        if (runningTime < time)
        {
            Apply(runningTime / time);
            runningTime += ignoreTimeScale ? Time.unscaledDeltaTime : Time.deltaTime;
        }
        else
        {
            Apply(1);
            Send("oncomplete", args["oncompleteparams"]);
            Destroy(this);
        }
    }

    void Apply(float percentage)
    {
        if (rotate)
        {
            Quaternion rotation = Quaternion.Euler(Ease(fromAngles.x, toAngles.x, percentage), Ease(fromAngles.y, toAngles.y, percentage), Ease(fromAngles.z, toAngles.z, percentage));
            if (isLocal)
            {
                transform.localRotation = rotation;
            }
            else
            {
                transform.rotation = rotation;
            }
            Send("onupdate", args["onupdateparams"]);
        }
        else
        {
            // ValueTo hands its current value to onupdate.
            Send("onupdate", Ease(from, to, percentage));
        }
    }

    void Send(string callback, object value)
    {
        if (args.Contains(callback))
        {
            GameObject target = args.Contains(callback + "target") ? (GameObject)args[callback + "target"] : gameObject;
            target.SendMessage((string)args[callback], value, SendMessageOptions.DontRequireReceiver);
        }
    }

    // The end angle taken the short way round from start.
    static float Nearest(float start, float end)
    {
        float d = end - start;
        return d < -180 ? end + 360 : d > 180 ? end - 360 : end;
    }

    float Ease(float start, float end, float value)
    {
        if (easeType == EaseType.linear) return Mathf.Lerp(start, end, value);
        end -= start;
        if (value < 1 / 2.75f) return end * (7.5625f * value * value) + start;
        if (value < 2 / 2.75f)
        {
            value -= 1.5f / 2.75f;
            return end * (7.5625f * value * value + .75f) + start;
        }
        if (value < 2.5f / 2.75f)
        {
            value -= 2.25f / 2.75f;
            return end * (7.5625f * value * value + .9375f) + start;
        }
        value -= 2.625f / 2.75f;
        return end * (7.5625f * value * value + .984375f) + start;
    }
}
