/*
 * Runs the cooldown after every fourth trailer claim. A once-per-second tick in Update counts
 * hours, minutes and seconds down and writes them to three labels found by name. StartCountDown
 * begins a cooldown that grows 15 minutes for each one already run that day. SetDataBeforeQuit
 * saves the remaining time with a timestamp, and ResumeTimer and checkVideoAvailability subtract
 * the real time passed since it. StopVideoAds is 1 while a cooldown is pending and is cleared when
 * time runs out.
 */
using System;
using UnityEngine;


public class VideoCallTimeManagerScr : MonoBehaviour
{
	private int m_hour;

	private int m_second;

	private int m_minute;

	private bool TimeFlag;

	private GameObject _TimeSecond;

	private GameObject _TimeMinute;

	private GameObject _TimeHour;

	private GameObject _videoTrailor;

	private float m_timeCounter;

	private void Start()
	{
	}

	private void Update()
	{
		if (TimeFlag)
		{
			// Ticks once a whole second has accumulated. The counter resets to zero, so any
			// fraction over one second is dropped.
			m_timeCounter += Time.deltaTime;
			if (m_timeCounter >= 1f)
			{
				m_timeCounter = 0f;
				m_second--;
				if (m_second >= 0)
				{
					if (_TimeSecond && _TimeMinute && _TimeHour)
					{
						_TimeSecond.GetComponent<GUIText>().text = string.Empty + m_second;
						_TimeMinute.GetComponent<GUIText>().text = string.Empty + m_minute + " :";
						_TimeHour.GetComponent<GUIText>().text = string.Empty + m_hour + " :";
					}
				}
				else
				{
					// Seconds below zero wrap to 59 and borrow a minute; minutes below zero wrap
					// to 59 and borrow an hour.
					m_second = 59;
					m_minute--;
					if (m_minute >= 0)
					{
						if (_TimeSecond && _TimeMinute && _TimeHour)
						{
							_TimeMinute.GetComponent<GUIText>().text = string.Empty + m_minute + " :";
							_TimeSecond.GetComponent<GUIText>().text = " " + 59;
							_TimeHour.GetComponent<GUIText>().text = string.Empty + m_hour + " :";
						}
					}
					else
					{
						m_hour--;
						m_minute = 59;
						if (_TimeSecond && _TimeMinute && _TimeHour)
						{
							_TimeMinute.GetComponent<GUIText>().text = string.Empty + m_minute + " :";
							_TimeSecond.GetComponent<GUIText>().text = string.Empty + m_second;
							_TimeHour.GetComponent<GUIText>().text = string.Empty + m_hour + " :";
						}
					}
				}
			}
			// Example: 0:00:01 ticks to 0:00:00 and this check ends the countdown, clears the
			// limit and asks any live popup to restart.
			if (m_hour <= 0 && m_minute <= 0 && m_second <= 0)
			{
				TimeFlag = false;
				PlayerPrefs.SetInt("StopVideoAds", 0);
				checkForTheSameDay();
				_videoTrailor = GameObject.Find("VideoAdsPopUp(Clone)");
				if (_videoTrailor)
				{
					_videoTrailor.GetComponent<VideoAddsManagerCs>().RestartTheTrailerFromBeg();
				}
			}
		}
	}

	/// <summary>
	/// VideoTime is written only when no cooldown is pending. Example: on the same day with
	/// VideoCountInADay at 3, the minutes become 29 + 45 = 74, giving 1 h 14 min 59 s. On a new day
	/// it uses 29:59 and sets the counter to 1.
	/// </summary>
	public void StartCountDown()
	{
		_TimeHour = GameObject.Find("TimeHour");
		_TimeMinute = GameObject.Find("TimeMinutes");
		_TimeSecond = GameObject.Find("TimeSeconds");
		if (PlayerPrefs.GetInt("StopVideoAds") == 0)
		{
			PlayerPrefs.SetInt("StopVideoAds", 1);
			PlayerPrefs.SetString("VideoTime", DateTime.Now.ToString());
		}
		print("inside start count down");
		TimeFlag = true;
		TimeSpan sinceDayOne = DateTime.Now - DateTime.Parse(PlayerPrefs.GetString("DAYONE"));
		if ((int)sinceDayOne.TotalDays > 0)
		{
			m_minute = 29;
			m_second = 59;
			m_hour = 0;
			PlayerPrefs.SetInt("VideoCountInADay", 1);
			PlayerPrefs.SetString("DAYONE", DateTime.Now.ToString());
		}
		else
		{
			m_second = 59;
			m_minute = 29 + PlayerPrefs.GetInt("VideoCountInADay") * 15;
			if (m_minute >= 60)
			{
				m_hour = m_minute / 60;
				m_minute %= 60;
			}
			PlayerPrefs.SetInt("VideoCountInADay", PlayerPrefs.GetInt("VideoCountInADay") + 1);
			print("Video counter is------->" + PlayerPrefs.GetInt("VideoCountInADay"));
		}
	}

	public void SetDataBeforeQuit()
	{
		print("SetDataBeforeQuit Quting Time is====>" + m_hour + m_minute + m_second);
		PlayerPrefs.SetInt("VideoMin", m_minute);
		PlayerPrefs.SetInt("VideoSec", m_second);
		PlayerPrefs.SetInt("VideoHour", m_hour);
		PlayerPrefs.SetString("VideoTime", DateTime.Now.ToString());
	}

	/// <summary>
	/// Rebuilds the countdown from the saved time minus the seconds passed since VideoTime.
	/// Example: 0:10:00 saved with 250 s passed leaves 350 s, which is 0 h 5 min 50 s. At zero or
	/// below it ends the cooldown instead.
	/// </summary>
	public void ResumeTimer()
	{
		_TimeHour = GameObject.Find("TimeHour");
		_TimeMinute = GameObject.Find("TimeMinutes");
		_TimeSecond = GameObject.Find("TimeSeconds");
		TimeSpan elapsed = DateTime.Now - DateTime.Parse(PlayerPrefs.GetString("VideoTime"));
		int elapsedSeconds = (int)elapsed.TotalSeconds;
		int savedHour = PlayerPrefs.GetInt("VideoHour");
		int savedMinute = PlayerPrefs.GetInt("VideoMin");
		int savedSecond = PlayerPrefs.GetInt("VideoSec");
		int secondsLeft = savedSecond + savedMinute * 60 + savedHour * 60 * 60 - elapsedSeconds;
		if (secondsLeft <= 0)
		{
			checkForTheSameDay();
			PlayerPrefs.SetInt("StopVideoAds", 0);
			_videoTrailor = GameObject.Find("VideoAdsPopUp(Clone)");
			if (_videoTrailor)
			{
				_videoTrailor.GetComponent<VideoAddsManagerCs>().RestartTheTrailerFromBeg();
			}
			return;
		}
		m_hour = secondsLeft / 3600;
		m_minute = secondsLeft % 3600;
		if (m_minute >= 60)
		{
			print("inside if ");
			m_second = m_minute % 60;
			m_minute /= 60;
		}
		else
		{
			print("inside else ");
			m_second = m_minute;
			m_minute = 0;
		}
		TimeFlag = true;
	}

	/// <summary>
	/// Casting TotalDays to int counts whole days only, so the daily video counter resets once 24
	/// hours have passed since DAYONE.
	/// </summary>
	private void checkForTheSameDay()
	{
		TimeSpan sinceDayOne = DateTime.Now - DateTime.Parse(PlayerPrefs.GetString("DAYONE"));
		if ((int)sinceDayOne.TotalDays > 0)
		{
			PlayerPrefs.SetInt("VideoCountInADay", 0);
			PlayerPrefs.SetString("DAYONE", DateTime.Now.ToString());
		}
	}

	/// <summary>
	/// Only clears the limit flag once the saved time has elapsed; it starts no timer and updates
	/// no labels.
	/// </summary>
	public void checkVideoAvailability()
	{
		if (PlayerPrefs.GetInt("StopVideoAds") == 1)
		{
			TimeSpan elapsed = DateTime.Now - DateTime.Parse(PlayerPrefs.GetString("VideoTime"));
			int elapsedSeconds = (int)elapsed.TotalSeconds;
			int savedHour = PlayerPrefs.GetInt("VideoHour");
			int savedMinute = PlayerPrefs.GetInt("VideoMin");
			int savedSecond = PlayerPrefs.GetInt("VideoSec");
			int secondsLeft = savedSecond + savedMinute * 60 + savedHour * 60 * 60 - elapsedSeconds;
			print("total left seconds is-------->" + secondsLeft);
			if (secondsLeft <= 0)
			{
				PlayerPrefs.SetInt("StopVideoAds", 0);
			}
		}
	}
}
