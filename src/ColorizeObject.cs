/*
 * Cycles a tk2dSprite through GUIColorize's flicker colors, one every _delay seconds, from each
 * enable until StopColorCoroutine.
 */
using System.Collections;
using UnityEngine;

public class ColorizeObject : MonoBehaviour
{
    private tk2dSprite _sprite;
    [SerializeField]
    private float _delay = 0.2f;

    private void OnEnable()
    {
        // Started by name so that StopCoroutine with the same name can end it.
        base.StartCoroutine("SetColor");
    }

    public void StopColorCoroutine()
    {
        base.StopCoroutine("SetColor");
    }

    private IEnumerator SetColor()
    {
        if (this._sprite == null)
        {
            this._sprite = base.GetComponent<tk2dSprite>();
        }
        int _counter = 0;
        // The count is read once; flicker needs at least one color, and with three the index runs
        // 0, 1, 2, 0.
        int _counterMax = MonoSingleton<GUIColorize>.Instance.flicker.Length;
        while(true)
        {
            this._sprite.color = MonoSingleton<GUIColorize>.Instance.flicker[_counter];
            _counter++;
            if (_counter >= _counterMax)
            {
                _counter = 0;
            }
            yield return new WaitForSeconds(this._delay);
        }

    }
}
