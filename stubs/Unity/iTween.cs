// Stands in for the iTween library: Hash, MoveTo and ScaleFrom. Each call adds an iTween component that moves
// or scales its object over "time" seconds, then sends "oncomplete" and removes itself.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
    public enum EaseType
    {
        linear, easeInQuad, easeOutQuad, easeInOutCirc,
    }

    public string type;
    public float time = 1f;
    public bool isLocal;
    /// <summary>
    /// Default ease is easeOutQuad here, while iTween's own default is easeOutExpo.
    /// </summary>
    public EaseType easeType = EaseType.easeOutQuad;
    public Vector3 from;
    public Vector3 to;
    public string onComplete;

    Hashtable mArgs;
    float mElapsed;
    bool mBegun;

    /// <summary>
    /// An odd-length list drops its last argument here, while iTween's Hash logs an error and
    /// returns null.
    /// </summary>
    public static Hashtable Hash(params object[] args)
    {
        Hashtable hash = new Hashtable();
        for (int i = 0; i + 1 < args.Length; i += 2)
            hash[args[i].ToString().ToLowerInvariant()] = args[i + 1];
        return hash;
    }

    /// <summary>Moves to "position"; "islocal" moves in local space.</summary>
    public static void MoveTo(GameObject target, Hashtable args)
    {
        Launch(target, args, "move");
    }

    /// <summary>Sets the local scale to "scale" at once and scales back to the current one.</summary>
    public static void ScaleFrom(GameObject target, Hashtable args)
    {
        Vector3 current = target.transform.localScale;
        iTween tween = Launch(target, args, "scale");
        target.transform.localScale = (Vector3)tween.mArgs["scale"];
        tween.from = target.transform.localScale;
        tween.to = current;
        tween.mBegun = true;
    }

    /// <summary>
    /// This stub ignores keys such as "delay" and "oncompletetarget", which iTween honours, and
    /// always sends "oncomplete" to this object.
    /// </summary>
    static iTween Launch(GameObject target, Hashtable args, string type)
    {
        Hashtable hash = new Hashtable();
        foreach (DictionaryEntry e in args)
            hash[e.Key.ToString().ToLowerInvariant()] = e.Value;
        iTween tween = target.AddComponent<iTween>();
        tween.type = type;
        tween.mArgs = hash;
        if (hash.ContainsKey("time")) tween.time = Convert.ToSingle(hash["time"]);
        if (hash.ContainsKey("islocal")) tween.isLocal = (bool)hash["islocal"];
        if (hash.ContainsKey("easetype"))
            tween.easeType = hash["easetype"] is EaseType ? (EaseType)hash["easetype"] : (EaseType)Enum.Parse(typeof(EaseType), hash["easetype"].ToString(), true);
        tween.onComplete = hash["oncomplete"] as string;
        return tween;
    }

    void BeginMove()
    {
        from = isLocal ? transform.localPosition : transform.position;
        to = (Vector3)mArgs["position"];
    }

    void Update()
    {
        mElapsed += Time.deltaTime;
        if (!mBegun)
        {
            BeginMove();
            mBegun = true;
        }
        float t = time > 0f ? Mathf.Clamp01(mElapsed / time) : 1f;
        Vector3 value = from + (to - from) * Ease(easeType, t);
        if (type == "scale")
            transform.localScale = value;
        else if (isLocal)
            transform.localPosition = value;
        else
            transform.position = value;
        if (t < 1f)
            return;
        Destroy(this);
        if (!string.IsNullOrEmpty(onComplete))
            SendMessage(onComplete);
    }

    static float Ease(EaseType ease, float t)
    {
        switch (ease)
        {
            case EaseType.easeInQuad: return t * t;
            case EaseType.easeOutQuad: return t * (2f - t);
            case EaseType.easeInOutCirc:
                return t < 0.5f ? (1f - (float)Math.Sqrt(1f - 4f * t * t)) / 2f
                                : ((float)Math.Sqrt(1f - (2f * t - 2f) * (2f * t - 2f)) + 1f) / 2f;
            default: return t;
        }
    }
}
