/*
 * Moves a collider to the local origin, then back out to (100,100,100) after _delay seconds, or
 * after 1.8 seconds on game over.
 */
using UnityEngine;

public class LockScreen : MonoSingleton<LockScreen> 
{
	[SerializeField] Transform _colliderTransform;
	[SerializeField] float _delay = .5f;
	Vector3 _lockPosition = Vector3.zero;
	Vector3 _unlockPosition = new Vector3(100,100,100);

	public void OnLockScreen(){
		_colliderTransform.localPosition = _lockPosition;
		// Earlier invokes are not cancelled, so the first unlock scheduled is the one that fires.
		Invoke("UnlockScreen",_delay);
	}

	public void OnLockScreenOnGameOver(){
		_colliderTransform.localPosition = _lockPosition;
		Invoke("UnlockScreen",1.8f);
	}

	void UnlockScreen(){
		_colliderTransform.localPosition = _unlockPosition;
	}
}
