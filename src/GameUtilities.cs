/*
 * Static helpers: creating an object from a type name by reflection, and converting integers to
 * Roman numerals.
 */
using System;
using System.Collections.Generic;

public class GameUtilities
{
    public static object CreateInstance(string typeName, Dictionary<string, object> param)
    {
        // Type.GetType returns null for a name it cannot resolve, and Activator.CreateInstance
        // then throws.
        return Activator.CreateInstance(Type.GetType(typeName));
    }

    public static string IntToRoman(int number)
    {
        int[] values = { 1000, 900, 500, 400, 100, 90, 50, 40, 10, 9, 5, 4, 1 };
        string[] numerals = { "M", "CM", "D", "CD", "C", "XC", "L", "XL", "X", "IX", "V", "IV", "I" };
        string roman = string.Empty;
        // Greedy subtraction from the largest value: 1994 gives M, CM, XC, IV, that is MCMXCIV,
        // while zero or negatives give an empty string.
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
