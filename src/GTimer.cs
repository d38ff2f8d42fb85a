/*
 * Counts down from a set duration each frame while enabled and mirrors the remaining fraction onto
 * two optional fill images. On reaching zero it stops, records a timeout failure reason and raises
 * TimerFinished once.
 */
using UnityEngine;
using UnityEngine.UI;

public class GTimer : MonoBehaviour 
{
	public Text timerLabel;
	public Image timerImage;
	public Image timerBar;
	[SerializeField]
	private float CurrentTime;
	public bool TimerEnabled;
	public float time = 1;

	public event System.Action TimerFinished;

	void Start () 
	{
		ResetTimer ();
	}

	void Update()
	{
		if(TimerEnabled)
		{
			// The fill drops linearly: with time 60, after 15 seconds CurrentTime is 45 and both
			// fills show 0.75.
			CurrentTime -= Time.deltaTime;

			if(timerImage)
				timerImage.fillAmount = CurrentTime/time;
			if(timerBar)
				timerBar.fillAmount = CurrentTime/time;

			if(CurrentTime <= 0)
			{
				// Disabling and clamping here stops this branch from running again until the timer
				// is restarted.
				TimerEnabled = false;
				CurrentTime = 0;

				GameConstants.reasonOfFailure = (int)GameConstants.ReasonOfFailure.TimeOut;
				if (TimerFinished != null) 
				{
					TimerFinished ();
				}
			}
		}			
	}

	public void StartTimer(float m_time)
	{
		time = m_time;
		ResetTimer ();
		TimerEnabled = true;
	}

	public void SetTimer(float m_time)
	{
		time = m_time;
		ResetTimer ();
	}

	public void StartTimer()
	{
		StartTimer (this.time);
	}

	public void ResetTimer()
	{
		CurrentTime = time;

		if(timerImage)
			timerImage.fillAmount = 1;
		if(timerBar)
			timerBar.fillAmount = 1;
	}

	public float GetRemaingSeconds()
	{
		return CurrentTime;
	}

	/// <summary>
	/// The timer keeps running, so its next Update goes through the normal finish path.
	/// </summary>
	public void SkipTimer()
	{
		CurrentTime = 0;
	}

	public void ResetTimerAfterWatchingVideo(float m_time)
	{
		// Only replaces the remaining time when fewer than 30 seconds are left.
		if (CurrentTime < 30)
			CurrentTime = m_time;
	}
}
