// Stand-in for Easy Save 2 (ES2): keeps each named int array in a text file under Application.persistentDataPath.
using System;
using System.IO;
using System.Linq;
using UnityEngine;

public static class ES2
{
    static string PathOf(string name) => Path.Combine(Application.persistentDataPath, name);

    public static bool Exists(string name) => File.Exists(PathOf(name));

    public static void Save(int[] data, string name)
    {
        Directory.CreateDirectory(Application.persistentDataPath);
        File.WriteAllText(PathOf(name), string.Join(",", data));
    }

    public static T[] LoadArray<T>(string name) => File.ReadAllText(PathOf(name)).Split(',').Select(item => (T)Convert.ChangeType(item, typeof(T))).ToArray();

    public static void Delete(string name) => File.Delete(PathOf(name));
}
