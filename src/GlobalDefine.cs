/// <summary>
/// Values kept across scene loads: where to return to, which shop panel to open, one-shot popup and
/// warning flags, and the tutorial step. -5 means "none", as the scripts that consume a value reset it.
/// </summary>
public class GlobalDefine
{
	public static GlobalDefine Instance = new GlobalDefine();

	public bool FIRST_LOGIN = false;
	public bool FIRST_COME_FROM_MAINSCENE = false;
	public bool FROM_GUEST_TO_FB = false;
	public int CURRENT_TUTORIAL = 0;

	public string LAST_SCENE = string.Empty;
	public string LAST_SCENE_SHOP2SCENE = string.Empty;
	public string NEED_TO_BACK_HERE = string.Empty;
	public int PANEL_SHOP_SCENE = -5;
	public int PANEL_SHOP2SCENE = -5;
	public int LAST_SHOP_ITEM_INDEX = 0;

	public int POP_UP_BUY_ITEM = 0;
	public int POP_UP_BUY_ITEM_DAY = 0;
	public string POP_UP_CONFIRM_BUY_STRING = string.Empty;
	public bool POP_UP_INVITE_BATTLE = false;
	public string INVITE_BATTLE_NAME = string.Empty;
	public bool LOAD_LEVEL_BANANA_REQUEST = false;
	public bool SHOW_POP_UP_CONGRAT_MISSION = false;
	public bool SHOW_POP_UP_JOKER = false;
	public bool SHOW_POP_UP_QUIT_MAIN_MENU = false;
	public bool WARNING_LOGOUT_FIRST = false;
	public bool WARNING_OK_ROOM_CREATOR_INVITE = false;

	public int CHOOSE_JOKER_CARD = -5;
	public int FRIEND_PROFILE_USER_ID = -5;
	public int SHOW_DIVISION = 0;
}
