/*
 * One dialog per scene, reached through the static Instance that Awake sets, so the static Show
 * methods need that object to have awoken. Each Show goes through Open, which sets the texts,
 * stores the OK and cancel callbacks and hides the icon list. The OK and Cancel buttons end in
 * Close, which runs only the matching callback. LogWarning shows a separate warning banner that
 * hides itself after a delay.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Dialog : MonoBehaviour
{
    public static Dialog Instance;

    [SerializeField]
    private BaseUIPanel pane;
    [SerializeField]
    private Text titleText;
    [SerializeField]
    private Text contentText;
    [SerializeField]
    private Text okText;
    [SerializeField]
    private Text cancelText;
    [SerializeField]
    private GameObject cancelButton;
    [SerializeField]
    private DialogIconListPane iconListPane;
    [SerializeField]
    private GameObject warning;
    [SerializeField]
    private Text warningText;

    private Action onOK;
    private Action onCancel;

    private void Awake()
    {
        Instance = this;
    }

    public static void ShowMessagePane(string title, string content)
    {
        Instance.Open(title, content, null, null, "OK", null);
    }

    public static void ShowConfirmCancelPane(string title, string content, Action ok, Action cancel, string okText, string cancelText)
    {
        Instance.Open(title, content, ok, cancel, okText, cancelText);
    }

    public static void ShowIconListPane(string title, string tips, List<DialogIconListPane.IconObj> icons)
    {
        Instance.Open(title, tips, null, null, "OK", null);
        // The list is shown after Open because Open hides it.
        Instance.iconListPane.Show(icons);
    }

    private void Open(string title, string content, Action ok, Action cancel, string okLabel, string cancelLabel)
    {
        titleText.text = title;
        contentText.text = content;
        okText.text = okLabel;
        // A null cancel label hides the cancel button, giving a single-button message.
        cancelButton.SetActive(cancelLabel != null);
        cancelText.text = cancelLabel == null ? string.Empty : cancelLabel;
        onOK = ok;
        onCancel = cancel;
        iconListPane.Hide();
        pane.Show();
    }

    public void OK()
    {
        Close(onOK);
    }

    public void Cancel()
    {
        Close(onCancel);
    }

    private void Close(Action action)
    {
        // Both callbacks are cleared before the action runs, so an action that opens a new dialog
        // keeps its new callbacks.
        onOK = null;
        onCancel = null;
        pane.Hide();
        if (action != null)
        {
            action();
        }
    }

    public void LogWarning(string text)
    {
        LogWarning(text, 2f);
    }

    public void LogWarning(string text, float seconds)
    {
        warningText.text = text;
        warning.SetActive(true);
        // Cancelling the pending hide restarts the timer, so each new warning stays for its full
        // time, 2 seconds by default.
        CancelInvoke("HideWarning");
        Invoke("HideWarning", seconds);
    }

    private void HideWarning()
    {
        warning.SetActive(false);
    }
}
