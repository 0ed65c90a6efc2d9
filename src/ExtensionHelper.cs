/*
 * Small extension helpers: splitting a string on a whole separator string, deep-copying an object
 * by a JSON round trip, and moving an element within a list in place.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;

public static class StringExtension
{
    public static string[] strSplit(this string toSplit, string splitOn)
    {
        // StringSplitOptions.None keeps empty pieces, so "a,,b".strSplit(",") yields "a", "", "b".
        return toSplit.Split(new string[] { splitOn }, StringSplitOptions.None);
    }
}

public static class SystemExtension
{
    public static T Clone<T>(this T source)
    {
        var serialized = JsonConvert.SerializeObject(source);
        // Only members that Json.NET serializes are carried into the new object graph; anything it
        // skips is not copied.
        return JsonConvert.DeserializeObject<T>(serialized);
    }
}
public static class EnumerableExtended
{
    public static void Move<T>(this List<T> list, int oldIndex, int newIndex)
    {
        T item = list[oldIndex];

        list.RemoveAt(oldIndex);

        // After the removal every later index shifts down by one. For [A,B,C,D], Move(0,3) removes
        // A, lowers 3 to 2 and gives [B,C,A,D], while Move(3,0) gives [D,A,B,C].
        if (newIndex > oldIndex) newIndex--;

        list.Insert(newIndex, item);
    }

    public static void Move<T>(this List<T> list, T item, int newIndex)
    {
        // A null item, or an item not found in the list, leaves the list unchanged.
        if (item != null)
        {
            int oldIndex = list.IndexOf(item);
            if (oldIndex > -1)
            {
                list.RemoveAt(oldIndex);

                if (newIndex > oldIndex) newIndex--;

                // the actual index could have shifted due to the removal
                list.Insert(newIndex, item);
            }
        }
    }
}
