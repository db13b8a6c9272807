/*
 * Handles a button press: it optionally locks the screen, blinks the button by moving it far off
 * and back, then reports the press to OnClickButton listeners and by SendMessage to a target.
 */
using System;
using System.Collections;
using UnityEngine;

public class ButtonBlink : MonoBehaviour {
    private Transform _transform;
    private Vector3 _hidePosition = new Vector3(100f, 100f, 100f);
    private Vector3 _showPosition;//позиция для показа
    public GameObject sendMessageTarget;//цель для отправления цели с командой
    public string SendMessageOnDownMethodName = string.Empty;//имя команды SendMessage

	public float _delay = 0.1f;
	public bool _lockScreen = true;

    public event Action<ButtonBlink> OnClickButton;//отправить сообщение

    private void Start() {
        this._transform = base.transform;
    }

    private void OnPressButton()
    {

		if(_lockScreen){
			MonoSingleton<LockScreen>.Instance.OnLockScreen();
		}

        
        base.StartCoroutine(this.DoSendMessage());
    }

    private IEnumerator DoSendMessage()
    {
        if (this._delay > 0f)
        {
            // With the default _delay of 0.1 the blink takes about 0.05 + 0.1 + 0.1 seconds before
            // listeners hear of the press.
            yield return new WaitForSeconds(0.05f);
            this._showPosition = this._transform.localPosition;//запомнить позицию для показа
            this._transform.localPosition = this._hidePosition;//спрятать обьект
            yield return new WaitForSeconds(this._delay);
            this._transform.localPosition = this._showPosition;//показать обьект
            yield return new WaitForSeconds(this._delay);
        }
        if (this.OnClickButton != null)
        {
            this.OnClickButton(this);
        }
        if (this.sendMessageTarget != null && this.SendMessageOnDownMethodName.Length > 0)
        {
            // RequireReceiver makes Unity log an error when the target has no method of that name;
            // this ButtonBlink is passed as its argument.
            this.sendMessageTarget.SendMessage(this.SendMessageOnDownMethodName, this, SendMessageOptions.RequireReceiver);
        }
    }
}
