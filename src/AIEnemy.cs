/*
 * Drives a computer archer that aims at and shoots the single-game player in a loop. Start hands
 * off to CalculateRoutine, which runs one CalculateShooting cycle at a time, and each cycle ends
 * with an idle pause. A hit or the end of the ice effect stops both loop coroutines and starts a
 * fresh loop. Death stops every coroutine before the object is removed.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class AIEnemy : BaseUnit
{
	[Header("Fix Speed Enemy")]
	public float IdleTime = 1f;

	[Header("Fix Power AI")]
	[Range(0.1f, 1f)]
	[SerializeField] float MinPower = 0.6f;
	[Range(15, 60)]
	[SerializeField] private int RandomAngleMax = 30;

	private float angle;
	private float power;
	private Player target;
	public float currentAngle;

	/// <summary>
	/// Handle for the outer loop, kept so that hit and ice handling can stop it before they restart
	/// it.
	/// </summary>
	private IEnumerator CalculatShootor;
	
	private IEnumerator calculateShootingRator;
	// Use this for initialization
	public void Start()
	{
		if(SingleGame.Instance.currentPlayer == null) return;
		target = SingleGame.Instance.currentPlayer;
		CalculatShootor = CalculateRoutine();
		StartCoroutine(CalculatShootor);
	}

	private IEnumerator CalculateRoutine()
	{
		// The first shot waits for the difficulty's shoot interval, and a restart after a hit
		// waits this long again.
		yield return new WaitForSeconds(MapIncreamentHard.Instance.EnemyShootSpeed);
		while (target != null)
		{
			if (calculateShootingRator != null) StopCoroutine(calculateShootingRator);
			calculateShootingRator = CalculateShooting();
			yield return StartCoroutine(calculateShootingRator);
		}
	}

	private IEnumerator CalculateShooting()
	{
		if (currentBow.currentArrow != null)
		{
			angle = rightHand.localEulerAngles.z;

			// Random.Range with ints excludes the maximum, so targetAngle is 25 to 49 and
			// realAngle is 41 to 65; for example, 30 gives a hand goal of 60.
			int targetAngle = Random.Range(25, 50);

			int realAngle = 90 - targetAngle;
			float currentPower = 0;
			// Each frame the hand turns down 2 degrees and power rises by elapsed time, reaching 1
			// after about a second; going from 90 toward 60, the loop stops at 62 after 14 frames.
			while (Mathf.Abs(Mathf.DeltaAngle(angle, realAngle)) > 2)
			{

               currentPower += 1f * Time.deltaTime;
               currentPower = Mathf.Clamp01(currentPower);

                angle -= 2f;
				UpdateShooting(angle, currentPower);
				yield return null;
			}

			if (target != null && target.hipTranforms != null)
				ShootExactly(target.hipTranforms, targetAngle);

		}

		yield return StartCoroutine(RunIdleRoutine());
	}

	public override void Dead()
	{
		base.Dead();
		
		StopAllCoroutines();
		StartCoroutine(DeadRoutine(10));
	}

	private IEnumerator DeadRoutine(float delayTime)
    {
		yield return new WaitForSeconds(delayTime);

        ClearArrow();
        Destroy(gameObject);
    }

	private IEnumerator RunIdleRoutine()
	{
		yield return new WaitForSeconds(0.2f);
		RunIdle();
		yield return new WaitForSeconds(MapIncreamentHard.Instance.EnemyShootSpeed);

	}

	protected override void OnIceEffectComplete()
	{
        if (!IsDead)
        {
            if (CalculatShootor != null) StopCoroutine(CalculatShootor);
            if (calculateShootingRator != null) StopCoroutine(calculateShootingRator);
            CalculatShootor = CalculateRoutine();
            StartCoroutine(CalculatShootor);
        }
	}

	private IEnumerator beHitor;
	protected override void BeHit()
	{
		if (IsDead) return;
		if (beHitor != null)
			StopCoroutine(beHitor);
		beHitor = BeHitRoutine();
		StartCoroutine(beHitor);
	}

	private IEnumerator BeHitRoutine()
	{
		if (CalculatShootor != null) StopCoroutine(CalculatShootor);
		if (calculateShootingRator != null) StopCoroutine(calculateShootingRator);
        base.BeHit();
		yield return new WaitForSeconds(0.35f);
		CalculatShootor = CalculateRoutine();
        StartCoroutine(CalculatShootor);
	}
}
