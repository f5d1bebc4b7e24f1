// Stand-in for the iTween library (a Unity asset, not served): MoveTo slides an object's local
// position over "time" seconds of frames in a straight line, then sends "onComplete" to
// "onCompleteTarget". A new MoveTo replaces one still running on the same object, and a
// destroyed object's tween just stops.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
    private Vector3 _from;
    private Vector3 _to;
    private float _time;
    private float _elapsed;
    private string _onComplete;
    private GameObject _onCompleteTarget;

    public static Hashtable Hash(params object[] args)
    {
        Hashtable hash = new Hashtable(StringComparer.OrdinalIgnoreCase);
        for (int i = 0; i + 1 < args.Length; i += 2)
        {
            hash[args[i]] = args[i + 1];
        }
        return hash;
    }

    public static void MoveTo(GameObject target, Hashtable args)
    {
        foreach (iTween running in target.GetComponents<iTween>())
        {
            Destroy(running);
        }
        iTween tween = target.AddComponent<iTween>();
        tween._from = target.transform.localPosition;
        tween._to = (Vector3)args["position"];
        tween._time = args.ContainsKey("time") ? Convert.ToSingle(args["time"]) : 1f;
        tween._onComplete = args["onComplete"] as string;
        tween._onCompleteTarget = (args["onCompleteTarget"] as GameObject) ?? target;
    }

    private void Update()
    {
        _elapsed += Time.deltaTime;
        if (_elapsed + 0.0001f < _time)
        {
            transform.localPosition = Vector3.Lerp(_from, _to, _elapsed / _time);
            return;
        }
        transform.localPosition = _to;
        Destroy(this);
        if (_onComplete != null)
        {
            _onCompleteTarget.SendMessage(_onComplete);
        }
    }
}
