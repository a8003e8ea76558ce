using System;
using System.Collections.Generic;

public class GameUtilities
{
    public static object CreateInstance(string typeName, Dictionary<string, object> param)
    {
        Type type = null;
        foreach (System.Reflection.Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
        {
            type = assembly.GetType(typeName);
            if (type != null)
            {
                break;
            }
        }
        object instance = Activator.CreateInstance(type);
        if (param != null)
        {
            foreach (KeyValuePair<string, object> kv in param)
            {
                type.GetField(kv.Key).SetValue(instance, kv.Value);
            }
        }
        return instance;
    }

    public static string IntToRoman(int number)
    {
        int[] values = { 1000, 900, 500, 400, 100, 90, 50, 40, 10, 9, 5, 4, 1 };
        string[] numerals = { "M", "CM", "D", "CD", "C", "XC", "L", "XL", "X", "IX", "V", "IV", "I" };
        string roman = string.Empty;
        for (int i = 0; i < values.Length; i++)
        {
            while (number >= values[i])
            {
                roman += numerals[i];
                number -= values[i];
            }
        }
        return roman;
    }
}
