using UnityEngine;

/// <summary>
/// The coin-stars effect: each star flies from the given point to its own target.
/// </summary>
public class Stars : MonoSingleton<Stars>
{
    [SerializeField]
    private TweenPosition[] _tpStars;

    public void Tween(Vector3 from)
    {
        foreach (TweenPosition star in _tpStars)
        {
            star.from = from;
            star.ResetToBeginning();
            star.PlayForward();
        }
    }
}
