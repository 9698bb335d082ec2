/*
 * Animates a coin popup toward a UI target through chained calls: StartMoveTo bounces it up to
 * double scale, then MoveRoutine glides it at Speed while shrinking it, runs the OnCompletion
 * action and hides it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class MoveCoin : MonoBehaviour
{
    [HideInInspector]
    public int Coin = 1;
    [SerializeField] private Text coinText;
	[SerializeField] private float Speed;

	private Transform uiTranform;
	private Action CompleteAction;

	public MoveCoin SetCoin(int coin)
	{
		coinText.text = coin.ToString();
		return this;
    }

	public MoveCoin StartMoveTo(Transform t)
	{
		Debug.Log("Move Coin");
		uiTranform = t;
		transform.localScale = Vector3.one;
		transform.DOScale(2, .2f).Play().SetEase(Ease.InOutBounce).OnComplete(()=> { StartCoroutine(MoveRoutine()); });
		return this;
    }

    public MoveCoin OnCompletion(Action action)
    {
		CompleteAction = action;
		return this;
    }

	private IEnumerator MoveRoutine()
	{
		yield return new WaitForSeconds(0.2f);
		// The target's position is read once here, so later movement of the target is not
		// followed.
		Vector2 worldPos = uiTranform.position;
        float maxDistance = Vector2.Distance(transform.position, worldPos);
        float distance = maxDistance;

        while (distance > .1f)
        {
            yield return null;
            distance = Vector2.Distance(transform.position, worldPos);
			// Lerp clamps its t, so this equals distance/maxDistance kept within 0–1; with half
			// the distance left, the scale is 1.
			float fraction = Mathf.Lerp(0, maxDistance, distance / maxDistance) / maxDistance;

            transform.localScale = Vector3.one * fraction * 2;
            transform.position = Vector2.MoveTowards(transform.position, worldPos, Speed * Time.deltaTime);
        }
        yield return new WaitForSeconds(.1f);
		if(CompleteAction != null) CompleteAction();
        gameObject.SetActive(false);
    }


}
