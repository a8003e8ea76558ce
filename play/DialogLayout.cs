// The Dialog object: one pane for messages, confirmations and "not enough" icon lists, and a
// warning line.
using UnityEngine;
using UnityEngine.UI;
using static Layout;

public static class DialogLayout
{
    public static GameObject Lay()
    {
        // The Dialog is returned inactive; BootScene activates it along with the rest of kept.
        // Pane, IconList and Warning are also created inactive.
        Dialog dialog = Go("Dialog", null, false).AddComponent<Dialog>();
        Transform t = dialog.transform;
        BaseUIPanel pane = Go("Pane", t, false).AddComponent<BaseUIPanel>();
        Button ok = Button(pane.transform, "OK");
        Button cancel = Button(pane.transform, "Cancel");
        DialogIconListPane icons = Go("IconList", pane.transform, false).AddComponent<DialogIconListPane>();
        Set(icons, "listText", Text(icons.transform, "List"));
        GameObject warning = Go("Warning", t, false);
        Set(dialog,
            "pane", pane,
            "titleText", Text(pane.transform, "Title"),
            "contentText", Text(pane.transform, "Content"),
            "okText", ok.GetComponentInChildren<Text>(true),
            "cancelText", cancel.GetComponentInChildren<Text>(true),
            "cancelButton", cancel.gameObject,
            "iconListPane", icons,
            "warning", warning,
            "warningText", Text(warning.transform, "Text"));
        return dialog.gameObject;
    }
}
