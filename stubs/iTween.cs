// Small replacement for the iTween tweening library (Hash, MoveTo, ShakeRotation): a tween ends at
// once where it would come to rest.
using System;
using System.Collections;
using UnityEngine;

public class iTween
{
    public enum EaseType
    {
        easeOutQuad
    }

    /// <summary>
    /// Pairs of name and value.
    /// </summary>
    public static Hashtable Hash(params object[] args)
    {
        Hashtable table = new Hashtable();
        for (int i = 0; i + 1 < args.Length; i += 2)
            table[args[i]] = args[i + 1];
        return table;
    }

    /// <summary>
    /// Leaves the object at the tween's end: x, in local space when "islocal" is true.
    /// </summary>
    public static void MoveTo(GameObject target, Hashtable args)
    {
        bool local = args.ContainsKey("islocal") && (bool)args["islocal"];
        Vector3 p = local ? target.transform.localPosition : target.transform.position;
        if (args.ContainsKey("x"))
            p.x = Convert.ToSingle(args["x"]);
        if (local)
            target.transform.localPosition = p;
        else
            target.transform.position = p;
    }

    /// <summary>
    /// A shake comes back to where it started, so the rotation is left as it was.
    /// </summary>
    public static void ShakeRotation(GameObject target, Hashtable args)
    {
        Console.WriteLine("Shaken: " + target.name);
    }
}
