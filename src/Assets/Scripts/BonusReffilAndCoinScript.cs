/*
 * Works out the rewards tied to a player level and shows them as images. Start reads the saved
 * level. If no "LevelUpPopUp(Clone)" object exists, it looks one level ahead, so the same code
 * either grants the rewards for a level just reached or previews the next level's rewards. The
 * unlock checks fill RewardArray slots 0 to 4, the refill checks fill slots 5 to 9 and the coin
 * check fills slot 10. Refills and coins are written to PlayerPrefs only while the level-up pop-up
 * exists. SetRewardsStatus then turns the non-zero slots into textured images in unlockImage, in
 * slot order.
 */
using UnityEngine;

public class BonusReffilAndCoinScript : MonoBehaviour {

	/// <summary>
	/// The level the rewards are computed for: the saved level, or the saved level plus one when no
	/// level-up pop-up is found.
	/// </summary>
	int level;
	/// <summary>
	/// Found by name in Start; being non-null is what switches the script from previewing rewards
	/// to actually granting refills and coins.
	/// </summary>
	GameObject levelUpObj;
	/// <summary>
	/// Display slots, filled front to back by SetRewardsStatus. Each unlock takes three consecutive
	/// slots and each refill or coin reward takes one, so the array must have at least as many
	/// entries as the slots a level can use.
	/// </summary>
	public GameObject[] unlockImage = new GameObject[4];
	/// <summary>
	/// Slots 0 to 4 hold the highest item number unlocked for hair, apparel, eye shadow, lip and
	/// accessory; 5 to 9 hold the refill amount for the same categories; 10 holds the coin bonus.
	/// Zero means no reward in that slot.
	/// </summary>
	int[] RewardArray = new int[11];
	// Use this for initialization
	void Start () {
		level = PlayerPrefs.GetInt(PF.Level);
		print ("bonus reffil script called---->");
		RewardArray = new int[11];
		
		// The lookup uses the instantiated prefab's "(Clone)" name, so a renamed pop-up would make
		// every call take the preview path.
		levelUpObj= GameObject.Find("LevelUpPopUp(Clone)");
		
	
		// Without the level-up pop-up, the rewards shown are those of the coming level, and
		// nothing further down is saved.
		if(!levelUpObj)
		{
			level++;
		}
		
		// The results are ignored; the calls only fill RewardArray slots 0 to 4. They must run
		// before the refill writes below, because SetUpdatedValuesInUsesPlayerPrefs uses those
		// slots to decide how many items get refilled.
		if(IsHairUnlockedAtLevel()){}
		if(IsApparelUnlockedAtLevel()){}
		if(IsEyeShadowUnlockedAtLevel()){}
		if(IsLipUnlockedAtLevel()){}
		if(IsAccessoryUnlockedAtLevel()){}
		
		// The second argument of each SetUpdatedValuesInUsesPlayerPrefs call is that category's
		// unlock slot, not its refill slot: 0 for hair through 4 for accessory.
		if(SldProvideBonusReffilForHair(2) && levelUpObj)
		{
			SetUpdatedValuesInUsesPlayerPrefs(PF.HairRefill,0);
		}
		if(SldProvideBonusReffilForApparel(2) && levelUpObj)
		{
			SetUpdatedValuesInUsesPlayerPrefs(PF.ApparelRefill,1);
		}
		if(SldProvideBonusReffilForEyeShadow(2) && levelUpObj)
		{
			SetUpdatedValuesInUsesPlayerPrefs(PF.EyeShadowRefill,2);
		}
		if(SldProvideBonusReffilForLip(2) && levelUpObj)
		{
			SetUpdatedValuesInUsesPlayerPrefs(PF.LipRefill,3);
		}
		if(SldProvideBonusReffilForAccessory(2) && levelUpObj)
		{
			SetUpdatedValuesInUsesPlayerPrefs(PF.AccessoryRefill,4);
		}
		// The coin check must come before SetRewardsStatus so that slot 10 is filled when the
		// display is built.
		CheckBonusCoin();
		SetRewardsStatus(RewardArray);
		
		for(int i=0; i<11;i++)
		{
			print("reward value "+i+" -->\n"+RewardArray[i]);
		}
		
		
	}
	
	
	/// <summary>
	/// Expects pfStr to hold a comma-separated list of integers, one use count per item. It adds 2
	/// to each of the first RewardArray[index]+3 counts, caps each at 10, and writes the list back
	/// in the same order.
	/// </summary>
	void SetUpdatedValuesInUsesPlayerPrefs(string pfStr,int index)
	{
		string str=PlayerPrefs.GetString(pfStr);
		string[] strArr= str.Split(','); 
		// Example: with no hair unlock this level, RewardArray[0] is 0, so only the first 3
		// entries change: "5,9,1,3" becomes "7,10,3,3", since 9+2 is capped at 10. At level 10,
		// RewardArray[0] is 6, so up to 9 entries are topped up.
		for(int i=0;i<RewardArray[index]+3 && i<strArr.Length;i++) //3 is for reserving 3 items from unlock level upt to unlock level + 3 items
		{
			strArr[i] = (int.Parse(strArr[i])+2).ToString();
			if(int.Parse(strArr[i])>10)
				strArr[i]="10";
		}
		
		
		// The list is rebuilt with the original separator so the next read splits it the same way.
		str = strArr[0];
		for(int j=1; j < strArr.Length; j ++) {
			str = str + "," + strArr[j];
		}
		
		
		
		PlayerPrefs.SetString(pfStr,str);
		
		print("PlayerPrefs.GetString(pfStr)"+PlayerPrefs.GetString(pfStr));
		
	}
	
	
	
	/// <summary>
	/// Hair refills come at levels 3, 8 and 14, then at every multiple of 5 from 20, for example
	/// 20, 25 and 30. The chosen value lands in RewardArray[5].
	/// </summary>
	bool SldProvideBonusReffilForHair(int value)
	{
		bool isLevelUp = false;
		//hair
		if(level == 3 || level == 8 || level == 14)
		{
			RewardArray[5]=value;
			isLevelUp = true;
		}
		else if(level >= 20 && level % 5 == 0)
		{
			RewardArray[5]=value;
			isLevelUp = true;
		}	
		
		return isLevelUp;
	}
	
	/// <summary>
	/// Apparel refills come at level 5, then at levels where (level-5) is a multiple of 3, such as
	/// 8, 11 and 14. Above 20 they also come where (level-4) is a multiple of 3, such as 22 and 25.
	/// Above 35 there are extra levels, checked only when the earlier rules fail.
	/// </summary>
	bool SldProvideBonusReffilForApparel(int value)
	{
		bool isLevelUp = false;
		//apparel
		if(level == 5 )
		{
			RewardArray[6]=value;
			isLevelUp = true;
			
		}
		else if(level >5 && (level-5) % 3 == 0)
		{
			RewardArray[6]=value;
			isLevelUp = true;
		}
		
		else if(level >20 && (level-4) % 3 == 0)
		{
			RewardArray[6]=value;
			isLevelUp = true;
		}
		else if(level> 35 )
		{
			if((level-6)%5 == 0 || (level-3) % 5 == 0)
			{
				RewardArray[6]=value;
				isLevelUp = true;
			}	
		}
		
		return isLevelUp;
	}
	/// <summary>
	/// Eye shadow refills come at 3, 5, 9 and 15, then at 16, 21, 26 and so on ((level-1)%5 == 0).
	/// From 27 they also come at 27, 32 and so on ((level-2)%5 == 0).
	/// </summary>
	bool SldProvideBonusReffilForEyeShadow(int value)
	{
		bool isLevelUp = false;
		///eye shadow
		if(level == 3 || level == 5 ||  level == 9 || level == 15)
		{
			RewardArray[7]=value;
			isLevelUp = true;
		}
		else if(level >15 && (level - 1) % 5 == 0)
		{
			RewardArray[7]=value;
			isLevelUp = true;
		}
		else if(level >26 && (level-2) % 5 == 0)
		{
			RewardArray[7]=value;
			isLevelUp = true;
		}
		
		return isLevelUp;
	}
	/// <summary>
	/// Lip refills follow the eye shadow rules above 15, but below that they come only at 9 and 15.
	/// </summary>
	bool SldProvideBonusReffilForLip(int value)
	{
		bool isLevelUp = false;
		//lips
		if(level == 9 || level == 15)
		{
			RewardArray[8]=value;
			isLevelUp = true;
		}
		else if(level >15 && (level - 1) % 5 == 0)
		{
			RewardArray[8]=value;
			isLevelUp = true;
		}
		else if(level >26 && (level-2) % 5 == 0)
		{
			RewardArray[8]=value;
			isLevelUp = true;
		}
		
		return isLevelUp;
	}
	
	/// <summary>
	/// Accessory refills come at 11, 17 and 22, then at 23, 28, 33 and so on ((level-3)%5 == 0).
	/// </summary>
	bool SldProvideBonusReffilForAccessory(int value)
	{
		bool isLevelUp = false;
		//accessories
		if(level == 11 || level == 17 ||  level == 22)
		{
			RewardArray[9]=value;
			isLevelUp = true;
		}
		else if(level >22 && (level- 3) % 5 == 0)
		{
			RewardArray[9]=value;
			isLevelUp = true;
		}
		
		return isLevelUp;
	}
	
	/// <summary>
	/// Picks the coin bonus for the level: 100 at 7, 200 at 12 and 18, and from 24 onward a bonus
	/// at every level ending in 4 or 9.
	/// </summary>
	void CheckBonusCoin()
	{
		int currentEarning = 0;
		if(level == 7)
		{
			currentEarning = 100;
		}
		else if(level == 12 || level == 18)
		{
			currentEarning = 200;
		}
		else if (level>21 && (level + 1) % 5 == 0)
		{
			
			// Integer division makes the bonus step up every ten levels: level 24 gives (2+1)*100
			// = 300, 29 gives 300, and 34 gives 400.
			currentEarning = (level/10+1)*100;
		}
		
		if(currentEarning != 0)
		{
			// Coins are credited only on a real level-up. The on-screen coin counter is refreshed
			// only if a "GamePlayScreen" object exists.
			if(levelUpObj)
			{
				PlayerPrefs.SetInt (PF.Coin,PlayerPrefs.GetInt(PF.Coin)+currentEarning);
				if(GameObject.Find("GamePlayScreen"))
					GameObject.Find("GamePlayScreen").GetComponent<GamePlayManagerScript>().SetCoin();
			}
			// The amount is recorded even in preview mode, so the display can show it.
			RewardArray[10]=currentEarning;
		}
		
	}
	
	
	/// <summary>
	/// Each unlock check stores the highest item number of a batch of three. Hair unlocks at 10, 23
	/// and 40, storing 6, 9 and 12.
	/// </summary>
	bool IsHairUnlockedAtLevel()
	{
		bool isLevelUp=false;
		
		//hair
		if(level ==10){
			RewardArray[0]=6;
			isLevelUp = true;}
		else if(level ==23){
			RewardArray[0]=9;
			isLevelUp = true;}
		else if(level ==40){
			RewardArray[0]=12;
			isLevelUp = true;}
		
		
		
		return isLevelUp;
	}
	
	bool IsApparelUnlockedAtLevel()
	{
		bool isLevelUp=false;
		
		//apaprel
		if(level ==10){
			RewardArray[1]=6;
			isLevelUp = true;}
		else if(level ==23){
			RewardArray[1]=9;
			isLevelUp = true;}
		else if(level ==45){
			RewardArray[1]=12;
			isLevelUp = true;}
		
		return isLevelUp;
	}
	
	/// <summary>
	/// Eye shadow batches start at level 2 with item 3, so later batches end at items 6, 9 and 12.
	/// </summary>
	bool IsEyeShadowUnlockedAtLevel()
	{
		bool isLevelUp=false;
		
		//eyes
		if(level ==2){
			RewardArray[2]=3;
			isLevelUp = true;}
		else if(level ==13){
			RewardArray[2]=6;
			isLevelUp = true;}
		else if(level ==27){
			RewardArray[2]=9;
			isLevelUp = true;}
		else if(level ==50){
			RewardArray[2]=12;
			isLevelUp = true;}
		
		return isLevelUp;
	}
	
	bool IsLipUnlockedAtLevel()
	{
		bool isLevelUp=false;
		//lip
		if(level ==4){
			RewardArray[3]=3;
			isLevelUp = true;}
		else if(level ==16){
			RewardArray[3]=6;
			isLevelUp = true;}
		else if(level ==31){
			RewardArray[3]=9;
			isLevelUp = true;}
		else if(level ==55){
			RewardArray[3]=12;
			isLevelUp = true;}
		
		return isLevelUp;
	}
	
	bool IsAccessoryUnlockedAtLevel()
	{
		bool isLevelUp=false;
		
		//Accesories
		
		if(level ==6){
			RewardArray[4]=3;
			isLevelUp = true;}
		else if(level ==19){
			RewardArray[4]=6;
			isLevelUp = true;}
		else if(level ==35){
			RewardArray[4]=9;
			isLevelUp = true;}
		else if(level ==60){
			RewardArray[4]=12;
			isLevelUp = true;}
		
		return isLevelUp;
	}
	
	/// <summary>
	/// Walks the reward slots in index order, advancing i for every image slot it turns on. i
	/// therefore ends as the number of slots used, and that count chooses the final layout.
	/// </summary>
	public void SetRewardsStatus(int[] rewardArray)
	{
		int i=0;
		
		// Switched to "Buton" whenever a refill or coin reward is shown. The layout code below
		// uses it to decide whether to turn on each slot's first child.
		string str="TexTure";
		
		// An unlock value N loads textures N-2, N-1 and N. For example, hair value 6 shows Hair/4,
		// Hair/5 and Hair/6.
		if(rewardArray[0]!=0)
		{
			
			unlockImage[i].SetActive(true);
			unlockImage[i++].renderer.material.mainTexture=(Texture2D)Resources.Load("Hair/"+(rewardArray[0]-2));
			
			
			unlockImage[i].SetActive(true );
			unlockImage[i++].renderer.material.mainTexture=(Texture2D)Resources.Load("Hair/"+(rewardArray[0]-1));
			
			
			unlockImage[i].SetActive(true);
			unlockImage[i++].renderer.material.mainTexture=(Texture2D)Resources.Load("Hair/"+(rewardArray[0]));
		}
		
		
		if(rewardArray[1]!=0)
		{
			
			unlockImage[i].SetActive(true);
			unlockImage[i++].renderer.material.mainTexture=(Texture2D)Resources.Load("Apparel/"+(rewardArray[1]-2));
			
			unlockImage[i].SetActive(true);
			unlockImage[i++].renderer.material.mainTexture=(Texture2D)Resources.Load("Apparel/"+(rewardArray[1]-1));
			
			unlockImage[i].SetActive(true);
			unlockImage[i++].renderer.material.mainTexture=(Texture2D)Resources.Load("Apparel/"+(rewardArray[1]));
		}
		
		
		
		if(rewardArray[2]!=0)
		{
			
			unlockImage[i].SetActive(true);
			// Eye shadow, lip and accessory images are drawn at half height.
			unlockImage[i].transform.localScale = new Vector3(1f,0.5f,1);
			unlockImage[i++].renderer.material.mainTexture=(Texture2D)Resources.Load("EyeShadow/"+(rewardArray[2]-2));
			
			unlockImage[i].SetActive(true);
			unlockImage[i].transform.localScale = new Vector3(1f,0.5f,1);
			unlockImage[i++].renderer.material.mainTexture=(Texture2D)Resources.Load( "EyeShadow/"+(rewardArray[2]-1) );
			
			unlockImage[i].SetActive(true);
			unlockImage[i].transform.localScale = new Vector3(1f,0.5f,1);
			unlockImage[i++].renderer.material.mainTexture=(Texture2D)Resources.Load("EyeShadow/"+(rewardArray[2]));
			print("EyeShadow/"+(rewardArray[2]-2) );
		}
		
		
		
		if(rewardArray[3]!=0)
		{
			
			unlockImage[i].SetActive(true);
			unlockImage[i].transform.localScale = new Vector3(1f,0.5f,1);
			unlockImage[i++].renderer.material.mainTexture=(Texture2D)Resources.Load("Lip/"+(rewardArray[3]-2));
			
			unlockImage[i].SetActive(true);
			unlockImage[i].transform.localScale = new Vector3(1f,0.5f,1);
			unlockImage[i++].renderer.material.mainTexture=(Texture2D)Resources.Load( "Lip/"+(rewardArray[3]-1) );
			
			
			unlockImage[i].SetActive(true);
			unlockImage[i].transform.localScale = new Vector3(1f,0.5f,1);
			unlockImage[i++].renderer.material.mainTexture=(Texture2D)Resources.Load("Lip/"+(rewardArray[3]));
		}
		
		
		
		
		if(rewardArray[4]!=0)
		{
			
			unlockImage[i].SetActive(true);
			unlockImage[i].transform.localScale = new Vector3(1f,0.5f,1);
			unlockImage[i++].renderer.material.mainTexture=(Texture2D)Resources.Load("Accessories/"+(rewardArray[4]-2));
			
			unlockImage[i].SetActive(true);
			unlockImage[i].transform.localScale = new Vector3(1f,0.5f,1);
			unlockImage[i++].renderer.material.mainTexture=(Texture2D)Resources.Load( "Accessories/"+(rewardArray[4]-1) );
			
			unlockImage[i].SetActive(true);
			unlockImage[i].transform.localScale = new Vector3(1f,0.5f,1);
			unlockImage[i++].renderer.material.mainTexture=(Texture2D)Resources.Load("Accessories/"+(rewardArray[4]));
		}
		
		
		
		// activate relavent scroll popup setup
		
		
		if(rewardArray[5]!=0)
		{
			
			// Refill rewards take one slot each and load a fixed texture per category from
			// ScrollPopUp.
			unlockImage[i].SetActive(true);
			unlockImage[i++].renderer.material.mainTexture=(Texture2D)Resources.Load("ScrollPopUp/Hair");
			str="Buton";
		}
		
		if(rewardArray[6]!=0)
		{
			
			unlockImage[i].SetActive(true);
			unlockImage[i++].renderer.material.mainTexture=(Texture2D)Resources.Load("ScrollPopUp/Apparel");
			str="Buton";
		}
		
		if(rewardArray[7] !=0)
		{
			
			unlockImage[i].SetActive(true);
			unlockImage[i].transform.localScale = new Vector3(1f,0.5f,1f);
			unlockImage[i++].renderer.material.mainTexture=(Texture2D)Resources.Load("ScrollPopUp/EyeShadow");
			str="Buton";
		}
		
		
		if(rewardArray[8] !=0)
		{
			
			unlockImage[i].SetActive(true);
			unlockImage[i].transform.localScale = new Vector3(1f,0.5f,1);
			unlockImage[i++].renderer.material.mainTexture=(Texture2D)Resources.Load("ScrollPopUp/Lip");
			str="Buton";
		}
		
		if(rewardArray[9] !=0)
		{
			
			unlockImage[i].SetActive(true);
			unlockImage[i].transform.localScale = new Vector3(1f,0.5f,1);
			unlockImage[i++].renderer.material.mainTexture=(Texture2D)Resources.Load("ScrollPopUp/Accessory");
			str="Buton";
		}
		
		if(rewardArray[10] !=0)
		{
			
			// The coin slot loads no texture; it only becomes visible.
			unlockImage[i++].SetActive(true);
			str="Buton";
		}
		
		
		// Because an unlock always takes three slots, a count of 1 or 2 can only come from refill
		// or coin rewards, and in those cases str is "Buton".
		if(i==2)//if there are 2 unlock/rewards
		{
			if(str=="Buton")
			{
				unlockImage[0].transform.GetChild(0).gameObject.SetActive(true);
			}
			
			if(str=="Buton")
			{
				unlockImage[1].transform.GetChild(0).gameObject.SetActive(true);
			}
			
			float yPos= unlockImage[0].transform.localPosition.y;
			print("posy--->"+yPos);
			// The two rewards are placed side by side at x -1.2 and 1.2, keeping the first slot's
			// height.
			unlockImage[0].transform.localPosition = new Vector3 (-1.2f,yPos,-0.55f);
			unlockImage[1].transform.localPosition = new Vector3 (1.2f,yPos,-0.55f);
			
		}
		else if(i==1 && str=="Buton")
		{
			// A single refill or coin reward is moved left and enlarged by 1.5. Its first child is
			// shown, and the child's TextMesh is set to the coin amount from slot 10.
			unlockImage[0].transform.GetChild(0).gameObject.SetActive(true);
			unlockImage[0].transform.GetChild(0).localPosition = new Vector3(1f,0,-4.19f);
			unlockImage[0].transform.GetChild(0).GetComponent<TextMesh>().text = ""+rewardArray[10];
			
			float yPos= unlockImage[0].transform.localPosition.y;
			unlockImage[0].transform.localPosition = new Vector3 (-0.7f,yPos,-0.55f);
			unlockImage[0].transform.localScale = new Vector3 (1.5f,1.5f,1);
		}
		
	}
	
	
	
	
}
