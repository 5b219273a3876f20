/*
 * Wraps the Text component on the same GameObject; OnCreate caches it, so SetText and GetText only
 * work after creation.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIText : UIElement
{
    public Text board;
    protected override void OnCreate()
    {
        base.OnCreate();
        board = GetComponent(typeof(Text)) as Text;
    }

    public void SetText(string words)
    {
        board.text = words;
    }

    public string GetText()
    {
        return board.text;
    }
}
