/*
 * A Button subtype with no members of its own; GetComponent<Button> also finds it.
 */
using UnityEngine.UI;

public class DGButton : Button
{
}
