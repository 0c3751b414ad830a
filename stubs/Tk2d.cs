// Stand-in for the 2D Toolkit plug-in (tk2d): sprites and text meshes keep their colour, scale,
// sprite name and text without drawing them; a button raises its events when the host touches it.
using UnityEngine;

public class tk2dSpriteCollectionData : MonoBehaviour { }

public class tk2dSprite : MonoBehaviour
{
    public Color color = new Color(1, 1, 1, 1);
    public Vector3 scale = new Vector3(1, 1, 1);
    public string spriteName;

    public void SetSprite(string name)
    {
        spriteName = name;
    }

    public void SetSprite(tk2dSpriteCollectionData collection, string name)
    {
        spriteName = name;
    }
}

public class tk2dTextMesh : MonoBehaviour
{
    public string text = "";
    public Color color = new Color(1, 1, 1, 1);
    public Vector3 scale = new Vector3(1, 1, 1);

    public void Commit() { }
}

public class tk2dButton : MonoBehaviour
{
    public delegate void ButtonHandlerDelegate(tk2dButton source);

    public Camera viewCamera;
    public event ButtonHandlerDelegate ButtonDownEvent;
    public event ButtonHandlerDelegate ButtonUpEvent;
    public event ButtonHandlerDelegate ButtonPressedEvent;

    /// <summary>The host's touch goes down on the button.</summary>
    public void Press()
    {
        ButtonDownEvent?.Invoke(this);
    }

    /// <summary>The host's touch is lifted from the button.</summary>
    public void Release()
    {
        ButtonUpEvent?.Invoke(this);
        ButtonPressedEvent?.Invoke(this);
    }
}
