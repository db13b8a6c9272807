// Stand-in for the 2D Toolkit (tk2d) components that the game uses. Nothing is drawn: sprite name,
// text, colour, scale and dimensions are held as data; the UI items pass clicks on as tk2d does.
using System;
using UnityEngine;

public class tk2dSprite : MonoBehaviour
{
    public Color color = Color.white;
    public Vector3 scale = Vector3.one;

    public string spriteName { get; private set; }

    public void SetSprite(string name) { spriteName = name; }
}

public class tk2dSlicedSprite : MonoBehaviour
{
    public Color color = Color.white;
    public Vector2 dimensions = new Vector2(100f, 100f);
}

public class tk2dTextMesh : MonoBehaviour
{
    public string text = "";
    public Color color = Color.white;
    public Vector3 scale = Vector3.one;
}

/// <summary>A clickable item: its events, then the message to its target with itself.</summary>
public class tk2dUIItem : MonoBehaviour
{
    public GameObject sendMessageTarget;
    public string SendMessageOnClickMethodName = "";

    public event Action OnClick;
    public event Action<tk2dUIItem> OnClickUIItem;

    public void SimulateClick()
    {
        if (OnClick != null)
        {
            OnClick();
        }
        if (OnClickUIItem != null)
        {
            OnClickUIItem(this);
        }
        if (sendMessageTarget != null && SendMessageOnClickMethodName.Length > 0)
        {
            sendMessageTarget.SendMessage(SendMessageOnClickMethodName, this, SendMessageOptions.RequireReceiver);
        }
    }
}

/// <summary>A click on the item beside it flips IsOn and sends the toggle to its target.</summary>
public class tk2dUIToggleButton : MonoBehaviour
{
    public GameObject sendMessageTarget;
    public string SendMessageOnToggleMethodName = "";

    public bool IsOn { get; set; }

    void Awake()
    {
        GetComponent<tk2dUIItem>().OnClick += Toggle;
    }

    void Toggle()
    {
        IsOn = !IsOn;
        if (sendMessageTarget != null && SendMessageOnToggleMethodName.Length > 0)
        {
            sendMessageTarget.SendMessage(SendMessageOnToggleMethodName, this, SendMessageOptions.RequireReceiver);
        }
    }
}

public class tk2dUIToggleControl : tk2dUIToggleButton { }

public class tk2dUITextInput : MonoBehaviour
{
    public string Text { get; set; } = "";
}

/// <summary>Choosing an item sets Index and sends the menu to its target.</summary>
public class tk2dUIDropDownMenu : MonoBehaviour
{
    public GameObject sendMessageTarget;
    public string SendMessageOnSelectedItemChangeMethodName = "";

    public int Index { get; set; }

    void ItemSelected(int index)
    {
        Index = index;
        if (sendMessageTarget != null && SendMessageOnSelectedItemChangeMethodName.Length > 0)
        {
            sendMessageTarget.SendMessage(SendMessageOnSelectedItemChangeMethodName, this, SendMessageOptions.RequireReceiver);
        }
    }
}
