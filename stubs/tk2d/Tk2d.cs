// Stand-in for 2D Toolkit: sprites and text meshes hold their values (no drawing); UI items deliver clicks by name.
using System;
using System.Linq;
using UnityEngine;

public class tk2dBaseSprite : MonoBehaviour
{
    public string spriteName;
    public Color color = Color.white;
    public string sortingLayerName;
    public int SortingOrder;
    public void SetSprite(string name) { spriteName = name; }
}

public class tk2dSprite : tk2dBaseSprite { }

public class tk2dClippedSprite : tk2dBaseSprite
{
    public Rect ClipRect = new Rect(0, 0, 1, 1);
}

public class tk2dTextMesh : MonoBehaviour
{
    public string text = "";
    public Color color = Color.white;
    public void Commit() { }
}

public class tk2dCamera : MonoBehaviour
{
    public float ZoomFactor = 1f;
}

public class tk2dUITextInput : MonoBehaviour
{
    // The label that shows what the player typed, as tk2d's input field links it.
    public tk2dTextMesh inputLabel;
    public string Text
    {
        get { return inputLabel == null ? "" : inputLabel.text; }
        set { if (inputLabel != null) inputLabel.text = value; }
    }
}

public class tk2dUIItem : MonoBehaviour
{
    // What the editor sets on a button: the object that gets the click and the method's name.
    public GameObject sendMessageTarget;
    public string SendMessageOnClickMethodName;

    // A click as a player makes it: only on an active item whose collider is enabled.
    public bool SimulateClick()
    {
        var col = GetComponent<Collider>();
        if (!gameObject.activeInHierarchy || col == null || !col.enabled || sendMessageTarget == null) return false;
        bool sent = false;
        foreach (var mb in sendMessageTarget.components.OfType<MonoBehaviour>().ToList()) sent |= Engine.Send(mb, SendMessageOnClickMethodName, this);
        return sent;
    }
}

public class tk2dSpriteAnimationClip
{
    public string name;
    public float duration = 1f;
    // Times (seconds into the clip) of the frames that carry an event.
    public float[] eventTimes = new float[0];
}

public class tk2dSpriteAnimator : MonoBehaviour
{
    public tk2dSpriteAnimationClip DefaultClip;
    public event Action<tk2dSpriteAnimator, tk2dSpriteAnimationClip, int> AnimationEventTriggered;
    public event Action<tk2dSpriteAnimator, tk2dSpriteAnimationClip> AnimationCompleted;
    float time = -1;

    void Update()
    {
        if (DefaultClip == null || time >= DefaultClip.duration) return;
        float last = time < 0 ? 0 : time;
        time = last + Time.deltaTime;
        for (int i = 0; i < DefaultClip.eventTimes.Length; i++)
            if (DefaultClip.eventTimes[i] >= last && DefaultClip.eventTimes[i] < time) AnimationEventTriggered?.Invoke(this, DefaultClip, i);
        if (time >= DefaultClip.duration) AnimationCompleted?.Invoke(this, DefaultClip);
    }
}
