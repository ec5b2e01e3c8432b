/*
 * Keeps one lazily created component that turns string keys into display text for the chosen
 * language. SetLanguage stores a language name, LoadStrings reads the INI text asset named after
 * that language from Resources into a sorted map, and GetString looks keys up in that map. Each
 * key is read from a fixed INI section, and an English default text is passed in with it, so every
 * successful load puts the same key set into the map. Calls must come in the order SetLanguage,
 * LoadStrings, GetString; the popups in this document read their titles this way.
 */
using UnityEngine;
using System.Collections.Generic;

public class GameString : MonoBehaviour
{
	/// <summary>
	/// Language name that becomes the asset file name. It starts as a single space, so calling
	/// LoadStrings before SetLanguage looks for a file named by that space.
	/// </summary>
	string mLang = " ";
	/// <summary>
	/// Keys have the form "Section.Name", for example "Settings.Title". Only LoadStrings fills this
	/// map.
	/// </summary>
	SortedDictionary<string,string> mStringsMap = new SortedDictionary<string, string>();
	
	static GameString mInstance = null;

	// Use this for initialization
	void Start ()
	{
	}
	
	/// <summary>
	/// Created on first access: a new GameObject named GameString is kept across scene loads with
	/// DontDestroyOnLoad, and the component is added to it. mInstance is set only here, so every
	/// later call returns that one component.
	/// </summary>
	public static GameString Instance
	{
		get {
			if(mInstance == null)
			{
				GameObject obj = new GameObject();
				obj.name = "GameString";
				DontDestroyOnLoad(obj);
				mInstance = obj.AddComponent<GameString>();
			}
			return mInstance;
		}
	}
	
	/// <summary>
	/// Only stores the name. Strings already in the map stay until LoadStrings runs again.
	/// </summary>
	public void SetLanguage(string sLang)
	{
		if(mLang != sLang)
			mLang = sLang;
	}
	
	public void LoadStrings()
	{
		// For example, "English" gives the Resources path "Language/English.ini".
		string spath = "Language/" + mLang + ".ini";
		print("spath -->"+ spath);
		TextAsset sLangAsset = Resources.Load(spath) as TextAsset;
		
		// If no asset is found, the map is left as it was. GetString then keeps returning the
		// previous language's text, or throws if nothing was ever loaded.
		if(sLangAsset != null)
        {
			print ("sLangAsset != null");
			INIParser ini = new INIParser();
			
			ini.Open(sLangAsset);
			
			// Clearing first lets LoadStrings run more than once, because Add throws on a key that
			// already exists.
			mStringsMap.Clear();
			
			// MainMenu
			string sScene = "MAINMENU";
			// Each entry is read from the section named in sScene under the same key it gets in
			// the map. The English text is passed as the third argument to ReadValue.
			mStringsMap.Add ("MainMenu.Play",			ini.ReadValue(sScene, "MainMenu.Play", "Play"));			
			mStringsMap.Add ("MainMenu.MoreGames",		ini.ReadValue(sScene, "MainMenu.MoreGames", "More Games"));			
			mStringsMap.Add ("MainMenu.Name",			ini.ReadValue(sScene, "MainMenu.Name", "Fashion Salon"));
			mStringsMap.Add ("MainMenu.Loading",		ini.ReadValue(sScene, "MainMenu.Loading", "Loading"));
			
			// GameRecord
			sScene = "GAMERECORD";
			mStringsMap.Add ("GameRecord.OrderProcessed",	ini.ReadValue(sScene, "GameRecord.OrderProcessed", "Total orders processed today"));			
			mStringsMap.Add ("GameRecord.CoinEarned",		ini.ReadValue(sScene, "GameRecord.CoinEarned", "Total coins earned today"));			
			mStringsMap.Add ("GameRecord.StarEarned",		ini.ReadValue(sScene, "GameRecord.StarEarned", "Total stars earned today"));
			mStringsMap.Add ("GameRecord.Reward",			ini.ReadValue(sScene, "GameRecord.Reward", "Rewards on level completion"));			
			
			// Settings
			sScene = "SETTINGS";
			mStringsMap.Add ("Settings.Title",			ini.ReadValue(sScene, "Settings.Title", "Settings"));			
			mStringsMap.Add ("Settings.ChangeName",		ini.ReadValue(sScene, "Settings.ChangeName", "Change Name"));			
			mStringsMap.Add ("Settings.Connected",		ini.ReadValue(sScene, "Settings.Connected", "Connected"));			
            mStringsMap.Add ("Settings.DisConnected",	ini.ReadValue(sScene, "Settings.DisConnected", "DisConnected"));			
			mStringsMap.Add ("Settings.Language",		ini.ReadValue(sScene, "Settings.Language", "Language"));			
			
			// CoinPurchase
			sScene = "COINPURCHASE";
			mStringsMap.Add ("CoinPurchase.Title",		ini.ReadValue(sScene, "CoinPurchase.Title", "GET MORE COINS!"));			
			
			// LanguageSelect
			sScene = "LANGUAGE";
			mStringsMap.Add ("Language.Title",			ini.ReadValue(sScene, "Language.Title", "SELECT LANGUAGE"));			
			
			// Informations
			sScene = "INFORMATIONS";
			mStringsMap.Add ("Informations.Title",		ini.ReadValue(sScene, "Informations.Title", "ABOUT"));			
			mStringsMap.Add ("Informations.InfoLine1",	ini.ReadValue(sScene, "Informations.InfoLine1", "Fashion Salon V.1.0"));			
			mStringsMap.Add ("Informations.InfoLine2",	ini.ReadValue(sScene, "Informations.InfoLine2", "Telvator Edutainment Pvd Ltd"));			
			
			// Orders
			sScene = "ORDERS";
			mStringsMap.Add ("Orders.Title",			ini.ReadValue(sScene, "Orders.Title", "ORDERS"));			
            mStringsMap.Add ("Orders.WaitMessage",		ini.ReadValue(sScene, "Orders.WaitMessage", "This order isn't\navailable. Wait or\nspeed up!"));			
			
			// GamePlay
			sScene = "GAMEPLAY";
			mStringsMap.Add ("GamePlay.Name",			ini.ReadValue(sScene, "GamePlay.Name", "Fashion Salon"));			
			mStringsMap.Add ("GamePlay.Unlock",			ini.ReadValue(sScene, "GamePlay.Unlock", "Unlocks at Level"));			
			
			// LevelUp
			sScene = "LEVELUP";
			mStringsMap.Add ("LevelUp.Title",			ini.ReadValue(sScene, "LevelUp.Title", "LEVELUP!"));			
			mStringsMap.Add ("LevelUp.CongText",		ini.ReadValue(sScene, "LevelUp.CongText", "Congratulations!"));			
			mStringsMap.Add ("LevelUp.LevelReachMsg",	ini.ReadValue(sScene, "LevelUp.LevelReachMsg", "You are now at level"));			
			mStringsMap.Add ("LevelUp.AchievementText",	ini.ReadValue(sScene, "LevelUp.AchievementText", "Achievements"));			
			
			// Reffil
			sScene = "REFFIL";
			mStringsMap.Add ("Reffil.Reffil",			ini.ReadValue(sScene, "Reffil.Reffil", "Reffil"));			
			mStringsMap.Add ("Reffil.ReffilAll",		ini.ReadValue(sScene, "Reffil.ReffilAll", "ReffilAll!"));			
            
            //VideoScene
            sScene = "VIDEOADS";
            mStringsMap.Add ("VideoAds.TitleHead",      ini.ReadValue(sScene, "VideoAds.TitleHead", "NIGHT AT THE MOVIES"));
            mStringsMap.Add ("VideoAds.AfterFourVideos",ini.ReadValue(sScene, "VideoAds.AfterFourVideos", "Next reward will be available in"));
            mStringsMap.Add ("VideoAds.WatchTrailerText",ini.ReadValue(sScene, "VideoAds.WatchTrailerText", "WANT TO COLLECT ANOTHER REWARD?"));
            mStringsMap.Add ("VideoAds.RewardText",     ini.ReadValue(sScene, "VideoAds.RewardText", "Recommended rewards are"));
			mStringsMap.Add ("VideoAds.OrText",     	ini.ReadValue(sScene, "VideoAds.OrText", "Or"));
			mStringsMap.Add ("VideoAds.ClaimRewardText",ini.ReadValue(sScene, "VideoAds.ClaimRewardText", "Claim reward"));
            mStringsMap.Add ("VideoAds.YouGotText",     ini.ReadValue(sScene, "VideoAds.YouGotText", "You got:"));
            mStringsMap.Add ("VideoAds.GreatTimeText",  ini.ReadValue(sScene, "VideoAds.GreatTimeText", "YOU HAD A GREAT TIME!"));
            mStringsMap.Add ("VideoAds.ThanksText",     ini.ReadValue(sScene, "VideoAds.ThanksText", "THANKS FOR WATCHING THE TRAILER!"));
			mStringsMap.Add ("VideoAds.AskGiftsFromFriendsText",ini.ReadValue(sScene, "VideoAds.AskGiftsFromFriendsText", "For more rewards"));
			mStringsMap.Add ("VideoAds.AskFriendsForGiftText",ini.ReadValue(sScene, "VideoAds.AskFriendsForGiftText", "Request friends"));
			mStringsMap.Add ("VideoAds.NextTrailerText",ini.ReadValue(sScene, "VideoAds.NextTrailerText", "We are trying to fetch trailers"));
			
			// Tutorial
			sScene = "TUTORIAL";
			mStringsMap.Add ("Tutorial.Msg1",			ini.ReadValue(sScene, "Tutorial.Msg1", ""));
			mStringsMap.Add ("Tutorial.Msg2",			ini.ReadValue(sScene, "Tutorial.Msg2", ""));
			mStringsMap.Add ("Tutorial.Msg3",			ini.ReadValue(sScene, "Tutorial.Msg3", ""));
			mStringsMap.Add ("Tutorial.Msg4",			ini.ReadValue(sScene, "Tutorial.Msg4", ""));
			mStringsMap.Add ("Tutorial.Msg5",			ini.ReadValue(sScene, "Tutorial.Msg5", ""));
			mStringsMap.Add ("Tutorial.Msg6",			ini.ReadValue(sScene, "Tutorial.Msg6", ""));
			mStringsMap.Add ("Tutorial.Msg7",			ini.ReadValue(sScene, "Tutorial.Msg7", ""));
			mStringsMap.Add ("Tutorial.Msg8",			ini.ReadValue(sScene, "Tutorial.Msg8", ""));
			
			// All values are copied into the map by now, so the parser is closed and the asset
			// released.
			ini.Close();
			
			Resources.UnloadAsset(sLangAsset);
		}
	}
	
	public string GetString(string sKey)
	{
		// Uses the indexer, so a key that is not in the map throws KeyNotFoundException instead of
		// returning null.
		return mStringsMap[sKey];
	}
	
	// Update is called once per frame
	void Update ()
	{
	}
    
}
