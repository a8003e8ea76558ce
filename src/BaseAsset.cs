/*
 * A value type holding five resource counts, with arithmetic, equality by field, and text and icon
 * forms.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public struct BaseAsset
{
    public int money;
    public int oil;
    public int iron;
    public int rare;
    public int gold;

    /// <summary>
    /// The parameter order (oil, iron, rare, money, gold) differs from the field order, so
    /// positional calls must follow the constructor.
    /// </summary>
    public BaseAsset(int oil, int iron, int rare, int money, int gold)
    {
        this.oil = oil;
        this.iron = iron;
        this.rare = rare;
        this.money = money;
        this.gold = gold;
    }

    /// <summary>
    /// All five fields are 0, the same as default(BaseAsset).
    /// </summary>
    public static BaseAsset Zero
    {
        get { return new BaseAsset(); }
    }

    /// <summary>
    /// The largest single field, for example 7 for oil 3 and money 7. It is negative if every field
    /// is negative.
    /// </summary>
    public int Max
    {
        get { return Mathf.Max(oil, iron, rare, money, gold); }
    }

    public static BaseAsset operator +(BaseAsset l, BaseAsset r)
    {
        return new BaseAsset(l.oil + r.oil, l.iron + r.iron, l.rare + r.rare, l.money + r.money, l.gold + r.gold);
    }

    public static BaseAsset operator -(BaseAsset l, BaseAsset r)
    {
        return l + (-r);
    }

    public static BaseAsset operator -(BaseAsset a)
    {
        return new BaseAsset(-a.oil, -a.iron, -a.rare, -a.money, -a.gold);
    }

    /// <summary>
    /// Multiplies each field separately. In an unchecked context, overflow wraps silently.
    /// </summary>
    public static BaseAsset operator *(BaseAsset a, int n)
    {
        return new BaseAsset(a.oil * n, a.iron * n, a.rare * n, a.money * n, a.gold * n);
    }

    /// <summary>
    /// Integer division per field, truncating toward zero: oil 7 / 2 gives 3, and -7 / 2 gives -3.
    /// n = 0 throws DivideByZeroException.
    /// </summary>
    public static BaseAsset operator /(BaseAsset a, int n)
    {
        return new BaseAsset(a.oil / n, a.iron / n, a.rare / n, a.money / n, a.gold / n);
    }

    public static bool operator ==(BaseAsset l, BaseAsset r)
    {
        return l.oil == r.oil && l.iron == r.iron && l.rare == r.rare && l.money == r.money && l.gold == r.gold;
    }

    public static bool operator !=(BaseAsset l, BaseAsset r)
    {
        return !(l == r);
    }

    public override bool Equals(object obj)
    {
        return obj is BaseAsset && this == (BaseAsset)obj;
    }

    public override int GetHashCode()
    {
        // Equal assets give equal hashes, because == compares the same five fields.
        return oil ^ (iron << 6) ^ (rare << 12) ^ (money << 18) ^ (gold << 24);
    }

    /// <summary>
    /// Keys are lowercase and case-sensitive, and diamonds are "gold". Any other string leaves the
    /// asset unchanged.
    /// </summary>
    public void SetValueByType(string type, int value)
    {
        switch (type)
        {
            case "oil":
                oil = value;
                break;
            case "iron":
                iron = value;
                break;
            case "rare":
                rare = value;
                break;
            case "money":
                money = value;
                break;
            case "gold":
                gold = value;
                break;
        }
    }

    /// <summary>
    /// This order matches names and the sprite index i + 1: oil 1, iron 2, rare 3, money 4, gold 5.
    /// </summary>
    int[] Values()
    {
        return new int[] { oil, iron, rare, money, gold };
    }

    static readonly string[] names = { "Oil", "Iron", "Rare", "Money", "Diamond" };

    /// <summary>
    /// With oil 5 and the rest 0, skipZero true gives "Oil:5". False gives "Oil:5 Iron:0 Rare:0
    /// Money:0 Diamond:0". An all-zero asset with skipZero gives an empty string.
    /// </summary>
    public string ToDescription(bool skipZero)
    {
        List<string> parts = new List<string>();
        int[] values = Values();
        for (int i = 0; i < values.Length; i++)
        {
            if (!skipZero || values[i] != 0)
            {
                parts.Add(names[i] + ":" + values[i]);
            }
        }
        return string.Join(" ", parts.ToArray());
    }

    /// <summary>
    /// Only positive counts get an icon; zero and negative values are left out.
    /// </summary>
    public List<DialogIconListPane.IconObj> GetIconList()
    {
        List<DialogIconListPane.IconObj> list = new List<DialogIconListPane.IconObj>();
        int[] values = Values();
        for (int i = 0; i < values.Length; i++)
        {
            if (values[i] > 0)
            {
                list.Add(new DialogIconListPane.IconObj(SpriteMgr.GetResSprite(i + 1), "x" + values[i], names[i]));
            }
        }
        return list;
    }

    public override string ToString()
    {
        return ToDescription(false);
    }
}
