/// <summary>
/// Request kinds sent to the external interface handler, covering purchases, ad display, analytics,
/// native popups and network. Values follow declaration order from zero, so inserting a member
/// shifts every later value.
/// </summary>
public enum eEXTERNAL_REQ_TYPE 
{
    //In-App Purchase
    InAppConsumable = 0,
    InAppNonConsumable, 
	
	//Display At Runtime
    Show_Banner_Top_Ads,
    Show_Banner_Bottom_Ads,
    Show_FullScreen_Ads,
    Hide_Banner_Ads,
	
	//Analytic
    Send_Flurry,
	
	//Native Popup
    RateApplication,
    RateFromMenuPage,
    MoreGames,
    
    //Network
    CheckNetConnection,
    AirDropSharing,
    GoogleAnalytics,
    
    CheckVideoBeforeShowing,
    AskFriends,
	Hide_FullScreen_Ads,
    ShowVideoAdds
};
