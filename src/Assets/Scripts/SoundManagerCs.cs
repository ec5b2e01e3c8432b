/*
 * Global audio player created on first use of Instance. A new object that survives scene loads
 * holds one AudioSource for effects and one for looping music, with clips loaded from Resources.
 * Effects check the SoundStatus pref on every call, while music plays or stops only through
 * SetMusicStatus. The same object saves the current time as the quit time when the app pauses or
 * quits.
 */
using UnityEngine;

public class SoundManagerCs : MonoBehaviour {
	/// <summary>
	/// All state is static and shared by the single instance built in the Instance getter.
	/// </summary>
	private static SoundManagerCs minstance;
	private static AudioSource SoundAudioSource = null;
	private static AudioSource MusicAudioSource;
	
	private static AudioClip _clickSound;
	private static AudioClip _rightSound;
	private static AudioClip _wrongSound;
	
	public static SoundManagerCs Instance
	{

		get {
			if (minstance == null)
			{
				GameObject obj = new GameObject();
				obj.name = "ButtonSoundManager";
				DontDestroyOnLoad(obj);
				
				minstance = obj.AddComponent<SoundManagerCs>();
				SoundAudioSource = obj.AddComponent<AudioSource>();
				SoundAudioSource.transform.position = new Vector3(0,0,-11);
				SoundAudioSource.volume = 1;
				
				MusicAudioSource = obj.AddComponent<AudioSource>();
				MusicAudioSource.transform.position = new Vector3(0,0,-11);
				MusicAudioSource.volume = 1;
				MusicAudioSource.clip = Resources.Load("Sound/Tune") as AudioClip;
				//Loading sounds	
				_clickSound = Resources.Load("Sound/BtnClick") as AudioClip;
				_rightSound = Resources.Load("Sound/RightTap") as AudioClip;
				_wrongSound = Resources.Load("Sound/WrongTap") as AudioClip;
			}
			
			return minstance;
		}
	}

	/// <summary>
	/// Index 1 is a click, 2 a correct tap and 3 a wrong tap; any other index replays whatever clip
	/// was last assigned. Does nothing while sound effects are off.
	/// </summary>
	public void PlayButtonSound (int index)
	{
		if(PlayerPrefs.GetInt(PF.SoundStatus) == 0)
		{
			return;
		}
		
		if(index == 1)	
		{	
			SoundAudioSource.clip = _clickSound;
		}
		else if(index == 2)	
		{	
			SoundAudioSource.clip = _rightSound;
		}
		else if(index == 3)	
		{	
			SoundAudioSource.clip = _wrongSound;
		}
		SoundAudioSource.Play();
		SoundAudioSource.loop = false;
	}
	
	public void SetMusicStatus (int status)
	{
		// Status 1 starts the music and any other value stops it; looping is enabled either way.
		if(status == 1)
		{	
			MusicAudioSource.Play();
		
		}
		else
		{
			MusicAudioSource.Stop();
			
		}
		MusicAudioSource.loop = true;
	}
	
	void OnApplicationPause(bool pauseStatus)
	{
		print("--------------------->pause called-->"+pauseStatus);
		// Only the pause event records the time, not the resume.
		if(pauseStatus == true)
		{
			print("--------------------->pause called");
			PlayerPrefs.SetString(PF.QuitTime , System.DateTime.Now.ToString());
		}
	}
	
	void OnApplicationQuit()
	{
		print("--------------------->quit called-->");
		print("--------------------->quit called");
		PlayerPrefs.SetString(PF.QuitTime , System.DateTime.Now.ToString());
	}
}
