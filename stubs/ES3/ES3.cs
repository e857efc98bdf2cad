// Stand-in for Easy Save 3: a Transform's position and rotation kept under a key in a save file.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;

public static class ES3
{
    public static string FilePath = Path.Combine(AppContext.BaseDirectory, "SaveFile.es3");

    // One line a key: key,px,py,pz,rx,ry,rz,rw
    static Dictionary<string, float[]> Read() => !File.Exists(FilePath) ? new Dictionary<string, float[]>()
        : File.ReadAllLines(FilePath).Select(l => l.Split(','))
            .ToDictionary(f => f[0], f => f.Skip(1).Select(v => float.Parse(v, CultureInfo.InvariantCulture)).ToArray());

    public static void Save<T>(string key, T value) where T : Transform
    {
        var data = Read();
        Vector3 p = value.position;
        Quaternion r = value.rotation;
        data[key] = new[] { p.x, p.y, p.z, r.x, r.y, r.z, r.w };
        File.WriteAllLines(FilePath, data.Select(kv => kv.Key + "," + string.Join(",", kv.Value.Select(v => v.ToString("R", CultureInfo.InvariantCulture)))));
    }

    // Like ES3 loading a Transform without an instance to load into: a new object carries the saved pose.
    public static T Load<T>(string key) where T : Transform
    {
        float[] v = Read()[key];
        var go = new GameObject(key);
        go.transform.position = new Vector3(v[0], v[1], v[2]);
        go.transform.rotation = new Quaternion(v[3], v[4], v[5], v[6]);
        UnityEngine.Object.Destroy(go); // gone at the end of the frame; the returned pose stays readable
        return (T)go.transform;
    }

    public static void ResetState() => File.Delete(FilePath);
}
