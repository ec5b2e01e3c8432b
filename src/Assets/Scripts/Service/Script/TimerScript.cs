/*
 * Counts an order cooldown down to a fixed end time, showing the remainder each frame and saving
 * its whole seconds under the given PlayerPrefs key. At zero it saves 0 and destroys its own
 * object, which OrderScript watches for.
 */
using UnityEngine;
using System.Text;
using System;

public class TimerScript : MonoBehaviour
{
	private DateTime mTimeLater;
	private string timerFormatted;
	public TextMesh _TimerText;
	public TextMesh Message;
	private string m_sRemainTime;

	void Start ()
	{
	}
	
	void OnEnable()
	{
		string msg = GameString.Instance.GetString("Orders.WaitMessage").Replace("NEWLINE", "\n");
		Message.text = msg;
	}
	
	public void SetTimeSpanAndStart(string pfString, int totalTime)
	{
		m_sRemainTime = pfString;
		// TimeSpan(0, 0, min, sec) takes days, hours, minutes and seconds, so 125 s becomes 2 min
		// 5 s.
		int min = totalTime / 60;
		int sec = totalTime % 60;
		mTimeLater = System.DateTime.Now.Add(new TimeSpan(0,0,min,sec));
	}
	
	public void TimerFn()
	{
		double secondLeft = (mTimeLater - System.DateTime.Now).TotalSeconds;
		TimeSpan time = System.TimeSpan.FromSeconds(secondLeft);	
		timerFormatted = string.Format("{0:D2}:{1:D2}", time.Minutes, time.Seconds);

		// The text reads like "2 MIN 05 SEC", or "45 SEC" under a minute; only the minutes
		// component is shown.
		if(string.Format("{0:D1}", time.Minutes) != "0")
		{
			timerFormatted = string.Format("{0:D1}", time.Minutes)+" MIN "+string.Format("{0:D2}", time.Seconds)+" SEC"; 
		}
		else
		{
			timerFormatted = string.Format("{0:D2}", time.Seconds)+" SEC"; 
		}
		
		if (secondLeft <= 0) 
		{
			_TimerText.text = "00:00";
			PlayerPrefs.SetInt (m_sRemainTime, 0);
			Destroy (this.gameObject);
		}
		else
		{
			_TimerText.text = timerFormatted;
			PlayerPrefs.SetInt (m_sRemainTime, (int)secondLeft);
		}
	}
	
	void Update ()
	{
		TimerFn();
	}
}
