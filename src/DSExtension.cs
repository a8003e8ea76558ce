/*
 * Layout and parsing helpers: sizing a grid's RectTransform from its item count, and reading a
 * Vector3 from text.
 */
using System.Globalization;
using UnityEngine;

public static class DSExtension
{
    public static void SetSizeForGridLayout(this RectTransform rt, RectTransform.Edge edge, float cellSize, int count, float defaultSize, int columns)
    {
        // Ceiling division: 7 items in 3 columns give 3 rows, and columns must be above zero.
        int rows = (count + columns - 1) / columns;
        rt.SetInsetAndSizeFromParentEdge(edge, 0, Mathf.Max(defaultSize, rows * cellSize));
    }

    public static Vector3 Parse(Vector3 value, string text)
    {
        // Outer parentheses and spaces are stripped, so "(1, 2.5, 3)" splits into three parts; any
        // other part count returns value unchanged.
        string[] parts = text.Trim('(', ')', ' ').Split(',');
        if (parts.Length != 3)
        {
            return value;
        }
        return new Vector3(float.Parse(parts[0], CultureInfo.InvariantCulture), float.Parse(parts[1], CultureInfo.InvariantCulture), float.Parse(parts[2], CultureInfo.InvariantCulture));
    }
}
