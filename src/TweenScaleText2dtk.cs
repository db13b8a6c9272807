using UnityEngine;

/// <summary>
/// Tweens the scale of a 2D Toolkit text mesh.
/// </summary>
public class TweenScaleText2dtk : UITweener
{
    public Vector3 from = Vector3.one;
    public Vector3 to = Vector3.one;

    public Vector3 value
    {
        get { return GetComponent<tk2dTextMesh>().scale; }
        set { GetComponent<tk2dTextMesh>().scale = value; }
    }

    protected override void OnUpdate(float factor, bool isFinished)
    {
        value = Vector3.Lerp(from, to, factor);
    }
}
