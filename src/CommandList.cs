/*
 * Defines fixed string codes that name commands and payload fields, grouped by feature: lobby and
 * account, classic, infinite and battle play, missions, shop, invites, messages, cards,
 * leaderboards, tutorial, skins, tournaments and teams. Every member is a public const string
 * holding a decimal number, so nothing is created or shared at run time, and callers read each
 * value through the type name. A code matches only by exact string equality, so its text, not its
 * numeric size, is what both sides must agree on. Nothing in the class keeps the values unique.
 */
using UnityEngine;

/// <summary>
/// Only constants live here. A const string is compiled into the code that reads it, so after a
/// value changes, every user of it must be rebuilt before the new text takes effect.
/// </summary>
public class CommandList
{
	/// <summary>
	/// The constructor does nothing. Every member is const, so an instance carries no data, and
	/// codes are reached as CommandList.ZONE_REQUEST and so on without one.
	/// </summary>
	public CommandList( )
	{
	}
	
	
	/// <summary>
	/// Request and response codes come in adjacent pairs, with the response one above its request:
	/// ZONE_REQUEST "1" and ZONE_RESPONSE "2" here. The same holds for the data, classic, infinite,
	/// battle, create-room and team-room pairs below.
	/// </summary>
	public const string ZONE_REQUEST		= "1";
	public const string ZONE_RESPONSE		= "2";
	
	public const string ZONE_UPDATE		= "3";

	public const string REQUEST_DATA				= "4";
	public const string RESPONSE_DATA		= "5";
	
	public const string GET_TIME				= "6";
	
	public const string CLASSIC_GAME_REQUEST	= "7";
	public const string CLASSIC_GAME_RESPONSE	= "8";
	
	public const string INFINITE_GAME_REQUEST	= "9";
	public const string INFINITE_GAME_RESPONSE	= "10";
	
	public const string BATTLE_GAME_REQUEST	= "11";
	public const string BATTLE_GAME_RESPONSE	= "12";
	
	public const string NOT_ENAUGH_BANANA		= "13";
	public const string CREATE_SINGLE_GAME_OK = "14";
	public const string CREATE_ROOM_REQUEST	= "15";
	public const string CREATE_ROOM_RESPONSE	= "16";
	
	public const string ON_CREATING_ROOM		= "17";
	
	public const string COIN_REWARD				= "18";
	public const string CARD_REWARD				= "19";
	
	/// <summary>
	/// PLAY_CLASSIC_GAME starts at 21 because no constant holds 20. This is one of several gaps in
	/// the numbering, so a new code must be checked against the whole list rather than taken as the
	/// number after a neighbour.
	/// </summary>
	public const string PLAY_CLASSIC_GAME		= "21";
	public const string PLAY_INFINITE_GAME		= "22";
	
	public const string PLAY_BATTLE_GAME_RANDOM	= "23";
	public const string PLAY_BATTLE_GAME_CREATE	= "24";
	
	/// <summary>
	/// ACCEPT_BATTLE_INVITATION and DECLINE_BATTLE_INVITATION sit here at 25 and 26, while the
	/// other invite-battle codes sit at 590 to 594. One feature can span distant ranges.
	/// </summary>
	public const string ACCEPT_BATTLE_INVITATION  = "25";
	public const string DECLINE_BATTLE_INVITATION = "26";
	
	public const string CANCEL_WAITING_BATTLE     = "27";
	
	/// <summary>
	/// IAB_ORDER_ID, IAB_PRODUCT_ID, IAB_ORDER_TIME and IAB_DEV_PAYLOAD line up one to one with the
	/// orderId, productId, purchaseTime and developerPayload fields that IAPManager reads from a
	/// GooglePurchase.
	/// </summary>
	public const string VERIFIED_IAB           = "28";
	public const string VERIFIED_IAP           = "29";
	public const string IAB_ORDER_ID           = "30";
	public const string IAB_PRODUCT_ID         = "31";
	public const string IAB_ORDER_TIME         = "32";
	public const string IAB_DEV_PAYLOAD        = "33";
	public const string CONSUME_IAB        = "34";
	
	public const string IAP_RECEIPT        = "35";
	public const string IAP_PRODUCT_ID     = "36";
	
	public const string IS_DEBUG     = "37";
	
	public const string PASS_BEST_SCORE     = "38";
	public const string REDEEM_COUPON     = "39";
	public const string REDEEM_FAILED     = "40";
	public const string REDEEM_DONE     = "41";
	
	/// <summary>
	/// The three WORLD_ keys and the three VALUE_ keys follow the same classic, infinite, battle
	/// order. Each mode's pair therefore differs by three: 43 and 46, 44 and 47, 45 and 48.
	/// </summary>
	public const string GET_WORLD_RANKING				= "42";
	public const string WORLD_CLASSIC				= "43";
	public const string WORLD_INFINITE				= "44";
	public const string WORLD_BATTLE				= "45";
	public const string VALUE_CLASSIC				= "46";
	public const string VALUE_INFINITE				= "47";
	public const string VALUE_BATTLE				= "48";
	
	public const string GET_TOURNAMENT_PRIZE				= "49";
	public const string PRIZE_ID = "50";
	
	public const string GET_SYSTEM_DATA				= "51";
	public const string GET_ALL_USER_DATA				= "52";
	public const string GET_ALL_MONKEY_CARD				= "53";
	public const string GET_ALL_MISSION				= "54";
	
	public const string GET_TOTAL_NEW_MESSAGES				= "55";
	
	public const string CHECK_BANANA_TIMER				= "56";

	
	public const string SET_CARD_SLOT				= "57";
	public const string CARD_ID				= "58";
	public const string CARD_SLOT_ID				= "59";
	
	public const string BATTLE_GAME_TYPE				= "60";
	
	/// <summary>
	/// The CREATE_ codes fill 61 to 76 without a gap. CREATE_ROOM_REQUEST and CREATE_ROOM_RESPONSE
	/// sit far lower at 15 and 16, so room handling spans two ranges.
	/// </summary>
	public const string CREATE_ADD_USERS				= "61";
	public const string CREATE_TOTAL_ADD				= "62";
	public const string CREATE_USER_READY				= "63";
	public const string CREATE_PREPARE_BATTLE				= "64";
	public const string CREATE_LEAVE_ROOM				= "65";
	public const string CREATE_KICK_USER				= "66";
	public const string CREATE_LEADER_LEAVE				= "67";
	public const string CREATE_JOIN_RANDOM				= "68";
	public const string CREATE_OPEN_RANDOM				= "69";
	public const string CREATE_CANCEL_RANDOM				= "70";
	public const string CREATE_KICKED				= "71";
	public const string CREATE_SEND_CHAT				= "72";
	public const string CREATE_GET_CHAT				= "73";
	
	public const string CREATE_USER_ID				= "74";
	public const string CREATE_START_GAME				= "75";
	public const string CREATE_ALL_DATA				= "76";
	public const string UNABLE_TO_JOIN_INVITE_ROOM				= "77";
	
	public const string BACK_TO_LOBBY_FROM_GAME				= "78";
	
	/// <summary>
	/// TEAM_ROOM_RESPONSE at 80 is the top of the low block. No constant uses 81 to 101, and the
	/// mode-specific blocks begin at 102.
	/// </summary>
	public const string TEAM_ROOM_REQUEST				= "79";
	public const string TEAM_ROOM_RESPONSE				= "80";
	
	/// <summary>
	/// The CLASSIC_ codes sit in the 100s and the INFINITE_ codes in the 200s. Only START_GAME and
	/// ON_PRESSED share their last two digits (102 and 202, 103 and 203). TIME_PRESSED is 105
	/// against 207, and GAME_FINISHED is 106 against 205, so one mode's code cannot be derived from
	/// the other's.
	/// </summary>
	public const string CLASSIC_START_GAME				= "102";
	public const string CLASSIC_ON_PRESSED				= "103";
	public const string CLASSIC_TIME_PRESSED				= "105";
	public const string CLASSIC_GAME_FINISHED				= "106";
	public const string CLASSIC_IDLE_TOO_LONG				= "107";
	public const string CLASSIC_PRESSED_NUMBER				= "108";
	
	public const string INFINITE_REQUEST_NUMBER				= "201";
	public const string INFINITE_START_GAME				 = "202";
	public const string INFINITE_ON_PRESSED				= "203";
	public const string INFINITE_POSITION_PRESSED				= "204";
	public const string INFINITE_GAME_FINISHED				= "205";
	public const string INFINITE_PRESSED_NUMBER				= "206";
	public const string INFINITE_TIME_PRESSED				= "207";
	
	public const string TEAM_GAME_REQUEST				= "271";
	public const string TEAM_GAME_RESPONSE				= " 272";
	public const string BATTLE_FORCE_SWITCH_TURN				= "273";
	public const string BATTLE_FRIEND_HINT				= "274";
	
	/// <summary>
	/// Each GET and OTHER_GET joke pair is adjacent, with the GET value first: panorama 281 and
	/// 282, banana 290 and 291, ice 292 and 293, joker char 295 and 296.
	/// </summary>
	public const string BATTLE_GET_PANORAMA_JOKE				= "281";
	public const string BATTLE_OTHER_GET_PANORAMA_JOKE				= "282";
	
	public const string BATTLE_INFO				= "283";
	public const string BATTLE_INFO_ID				= "284";
	public const string BATTLE_INFO_SENDER				= "285";
	public const string BATTLE_INFO_TOTAL_RECEIVER				= "286";
	public const string BATTLE_RECEIVER				= "287";
	
	public const string BATTLE_GET_BANANA_JOKE				= "290";
	public const string BATTLE_OTHER_GET_BANANA_JOKE							= "291";
	
	public const string BATTLE_GET_ICE_JOKE				= "292";
	public const string BATTLE_OTHER_GET_ICE_JOKE				= "293";
	public const string BATTLE_OTHER_GET_SHOOT				= "294";
	
	public const string BATTLE_GET_JOKER_CHAR				= "295";
	public const string BATTLE_OTHER_GET_JOKER_CHAR				= "296";
	
	public const string BATTLE_OTHER_GET_FLAME				= "297";
	public const string BATTLE_OTHER_GET_SILENCE				= "298";
	
	/// <summary>
	/// No constant uses 307 to 309 or 311 in this run, so BATTLE_DEFFENDER is 310 and
	/// BATTLE_ATTACKER is 312.
	/// </summary>
	public const string BATTLE_READY				= "301";
	public const string BATTLE_REQUEST_NUMBER				= "302";
	public const string BATTLE_GAME_USER_IDS				= "303";
	public const string BATTLE_START_GAME				= "304";
	public const string BATTLE_GAME_FINISHED				= "305";
	public const string BATTLE_FINAL_RUSH				= "306";
	public const string BATTLE_DEFFENDER				= "310";
	public const string BATTLE_ATTACKER				= "312";
	public const string BATTLE_TOTAL_NUMBER				= "313";
	public const string BATTLE_USER_AFFECTED				= "314";
	public const string BATTLE_EFFECT_DURATION				= "315";
	public const string BATTLE_ON_PRESSED				= "320";
	public const string BATTLE_OTHER_USER_PRESSED				= "321";
	public const string BATTLE_POSITION_PRESSED				= "322";
	public const string BATTLE_NEXT_SHOW_NUMBER				= "323";
	public const string BATTLE_WRONG_CLICK				= "324";
	public const string BATTLE_WINNERS				= "330";
	public const string BATTLE_COINS				= "331";
	public const string BATTLE_SCORES				= "332";
	public const string BATTLE_LOGIN_NAMES				= "333";
	public const string BATTLE_LOGIN_IDS				= "334";
	public const string BATTLE_NUMBERS				= "335";
	public const string BATTLE_EMBLEMS				= "336";
	public const string BATTLE_CARD_IDS				= "337";
	
	public const string BATTLE_SILENCE_ALL				= "340";
	public const string BATTLE_USE_ITEM_BOX				= "341";
	public const string BATTLE_GET_FLAME_ATTACK				= "342";
	public const string BATTLE_ATTACK_WITH_FLAME				= "343";
	
	/// <summary>
	/// The GET_*_ATTACK and ATTACK_WITH_* codes list flip, mix, banana bomb and back in the same
	/// order, so each pair differs by four: 344 and 348, 347 and 351. Flame differs by one (342 and
	/// 343), shoot differs by four the other way (384 and 388) and silence by two (387 and 389). No
	/// offset holds for every attack.
	/// </summary>
	public const string BATTLE_GET_FLIP_ATTACK				= "344";
	public const string BATTLE_GET_MIX_ATTACK				= "345";
	public const string BATTLE_GET_BANANA_BOMB_ATTACK				= "346";
	public const string BATTLE_GET_BACK_ATTACK				= "347";
	public const string BATTLE_ATTACK_WITH_FLIP				= "348";
	public const string BATTLE_ATTACK_WITH_MIX				= "349";
	public const string BATTLE_ATTACK_WITH_BANANA_BOMB				= "350";
	public const string BATTLE_ATTACK_WITH_BACK				= "351";
	
	public const string BATTLE_OTHER_USE_MONKEY				= "352";
	public const string BATTLE_USE_MONKEY				= "353";
	public const string BATTLE_FRIEND_GET_ITEM_HINT				= "354";
	public const string BATTLE_FRIEND_GET_ITEM_LIGHT				= "355";
	public const string BATTLE_FRIEND_GET_SHIELD				= "356";
	public const string BATTLE_FRIEND_GET_SUPER_SHIELD				= "357";
	public const string BATTLE_FRIEND_USE_MONKEY_CARD				= "358";
	
	public const string BATTLE_FRIEND_WRONG_CLICK				= "359";
	public const string BATTLE_FRIEND_USE_SHIELD				= "360";
	public const string BATTLE_FRIEND_USE_SUPER_SHIELD				= "361";
	public const string BATTLE_FRIEND_USE_EXTRA_SHIELD				= "362";
	public const string BATTLE_FRIEND_USE_ITEM_BOX				= "363";
	
	/// <summary>
	/// ON_ codes take the even value and OTHER_ codes the next odd value for backward, mix, forward
	/// and flip (370 to 377). BATTLE_OTHER_BANANA_BOMB at 378 has no ON_ partner, and 379 is
	/// unused.
	/// </summary>
	public const string BATTLE_ON_BACKWARD				= "370";
	public const string BATTLE_OTHER_BACKWARD				= "371";
	public const string BATTLE_ON_MIX				= "372";
	public const string BATTLE_OTHER_MIX				= "373";
	public const string BATTLE_ON_FORWARD				= "374";
	public const string BATTLE_OTHER_FORWARD				= "375";
	public const string BATTLE_ON_FLIP				= "376";
	public const string BATTLE_OTHER_FLIP				= "377";
	public const string BATTLE_OTHER_BANANA_BOMB				= "378";
	public const string BATTLE_BANANA_JOKE				= "380";
	public const string BATTLE_ICE_JOKE				= "381";
	public const string BATTLE_PANORAMA_JOKE				= "382";
	public const string BATTLE_REAL_JOKE				= "383";
	public const string BATTLE_ATTACK_WITH_SHOOT				= "384";
	public const string BATTLE_SHOOT_1ST_DURATION				= "385";
	public const string BATTLE_SHOOT_2ND_DURATION				= "386";
	
	public const string BATTLE_ATTACK_WITH_SILENCE				= "387";
	
	public const string BATTLE_GET_SHOOT_ATTACK				= "388";
	
	public const string BATTLE_GET_SILENCE_ATTACK				= "389";
	public const string BATTLE_LEADER_BONUS				= "390";
	public const string BATTLE_LEADER_STEP				= "391";
	public const string BATTLE_ATTACK_WITH_MONKEY_JOKE				= "392";
	public const string BATTLE_TOTAL_CHAR_JOKE				= "393";
	public const string BATTLE_CHAR_JOKE				= "394";
	public const string BATTLE_CHAR_JOKE_DURATION				= "395";
	public const string BATTLE_SHIELD_PERCENTAGE				= "396";
	public const string BATTLE_SUPER_SHIELD_PERCENTAGE				= "397";
	
	/// <summary>
	/// The CLAIM_ keys after TYPE_CLAIM_MISSION run without a gap: seven MAIN entries at 403 to
	/// 409, five DAILY at 410 to 414 and four WEEKLY at 415 to 418.
	/// </summary>
	public const string SEND_MISSION_CLAIM				= "401";
	public const string TYPE_CLAIM_MISSION				= "402";
	public const string CLAIM_MAIN_RANDOMMATCH				= "403";
	public const string CLAIM_MAIN_FRIENDMATCH				= "404";
	public const string CLAIM_MAIN_DISCOVERMONKEY				= "405";
	public const string CLAIM_MAIN_DISCOVERSTARMONKEY				= "406";
	public const string CLAIM_MAIN_ITEM_BOX				= "407";
	public const string CLAIM_MAIN_FRIENDPLAY				= "408";
	public const string CLAIM_MAIN_COMBINEMONKEY				= "409";
	public const string CLAIM_DAILY_LOGIN				= "410";
	public const string CLAIM_DAILY_BATTLE				= "411";
	public const string CLAIM_DAILY_SINGLE				= "412";
	public const string CLAIM_DAILY_5BANANA				= "413";
	public const string CLAIM_DAILY_10BANANA				= "414";
	public const string CLAIM_WEEKLY_LOGIN				= "415";
	public const string CLAIM_WEEKLY_BATTLE				= "416";
	public const string CLAIM_WEEKLY_SINGLE				= "417";
	public const string CLAIM_WEEKLY_BANANA				= "418";
	
	/// <summary>
	/// RETURN_MISSION_CLAIM through COUNT_NMONKEYTYPE continue the mission block from 419 to 426
	/// with no gap.
	/// </summary>
	public const string RETURN_MISSION_CLAIM				= "419";
	public const string TYPE_RETURN_MISSION_REWARD				= "420";
	public const string AMOUNT_RETURN_MISSION_REWARD				= "421";
	public const string RESET_RETURN_MISSION_WIN				= "422";
	
	public const string ID_MISSION_FINISH				= "423";
	public const string ID_RETURN_MISSION_WIN				= "424";
	public const string VALUE_ID_MISSION_FINISH				= "425";
	public const string COUNT_NMONKEYTYPE = "426";
	
	/// <summary>
	/// The shop block from 450 to 459 is contiguous. FROM_CLIENT_ID_BOUGHT_ITEM_DAY, which shares a
	/// stem with FROM_CLIENT_ID_BOUGHT_ITEM, sits far later at 638.
	/// </summary>
	public const string BUY_SHOP_ITEM			= "450";
	public const string FROM_CLIENT_ID_BOUGHT_ITEM			= "451";
	public const string RETURN_BUY_SHOP_ITEM			= "452";
	public const string NAME_BOUGHT_ITEM			= "453";
	public const string TYPE_BOUGHT_ITEM			= "454";
	public const string COUNT_BOUGHT_ITEM			= "455";
	public const string PRICE_BOUGHT_ITEM			= "456";
	public const string TYPE_PRICE_BOUGHT_ITEM			= "457";
	public const string TIME_START_BOUGHT_ITEM			= "458";
	public const string SEND_BACK_WHAT_YOU_BUY			= "459";

	
	
	public const string FACEBOOK_INVITE_FRIEND 					= "480";
	public const string SEND_INVITED_FRIEND 					= "481";
	public const string RETURN_INVITED_FRIEND_ID 					= "482";
	public const string GET_ALL_ALREADY_INVITED 					= "483";
	public const string RETURN_TOTAL_INVITED_FRIEND 					= "484";
	
	public const string GET_MESSAGE_ID 					= "490";
	public const string GET_MESSAGE_TEXT 					= "491";
	public const string GET_MESSAGE_SENDER_ID 					= "492";
	public const string GET_MESSAGE_IS_GUEST 					= "493";
	public const string GET_MESSAGE_SENDER_NAME 					= "494";
	
	public const string ACCEPT_MESSAGE_REQUEST 					= "500";
	public const string CURRENT_ACCEPT_MESSAGE 					= "501";
	public const string RETURN_REWARD_MESSAGE 					= "502";
	public const string RETURN_TYPE_REWARD_MESSAGE 					= "503";
	
	/// <summary>
	/// GOT_TYPE_MONKEY_CARD and GOT_AMOUNT_MONKEY_CARD at 510 and 511 stand apart from the combine
	/// block, which runs from 520 to 529 without a gap.
	/// </summary>
	public const string GOT_TYPE_MONKEY_CARD 					= "510";
	public const string GOT_AMOUNT_MONKEY_CARD 					= "511";
	
	
	public const string COMBINE_MONKEY_CARD 					= "520";
	public const string CURRENT_COMBINED_MONKEY_CARD 					= "521";
	public const string CHANCE_COMBINE_MONKEY 					= "522";
	public const string AMOUNT_CHANCE_COMBINE_MONKEY 					= "523";
	public const string AMOUNT_COST_COMBINE_MONKEY 					= "524";
	public const string RETURN_ALL_MONKEY_CARD 					= "525";
	public const string RETURN_ALL_MONKEY_CARD_AMOUNT 					= "526";
	public const string RETURN_NCOMBINEMONKEY = "527";
	
	public const string GET_DISCOVERMONKEY = "528";
	public const string IS_TUTORIAL_COMBINE = "529";
	
	/// <summary>
	/// The leaderboard keys do not share one range. They sit at 531 to 533, at 552
	/// (FB_ID_USER_LEADERBOARD), and at 570 and 571 (ISGUEST_ and LEAGUE_USER_LEADERBOARD), so
	/// related keys must be found by name, not by number.
	/// </summary>
	public const string GET_FRIEND_LEADERBOARD = "530";
	public const string ID_USER_LEADERBOARD = "531";
	public const string NAME_USER_LEADERBOARD = "532";
	public const string ID_USER_RECEIVED_BANANA_LEADERBOARD = "533";
	
	
	
	/// <summary>
	/// Each BEST key takes the even value and its CURRENT partner the next odd value, in score,
	/// infinite, classic order (534 to 539).
	/// </summary>
	public const string ALL_SCORE_BEST = "534";
	public const string ALL_SCORE_CURRENT = "535";
	public const string ALL_INFINITE_BEST = "536";
	public const string ALL_INFINITE_CURRENT = "537";
	public const string ALL_CLASSIC_BEST = "538";
	public const string ALL_CLASSIC_CURRENT = "539";
	
	/// <summary>
	/// SEND_BANANA_REQUEST through GET_ANIM_BANANA fill 540 to 546. Values 547 to 549 are unused
	/// before the friend-install codes start at 550.
	/// </summary>
	public const string SEND_BANANA_REQUEST = "540";
	public const string SEND_TO_THIS_USER = "541";
	public const string YOUR_CURRENT_BANANA = "542";
	public const string RECEIVED_BANANA_REQUEST = "543";
	
	public const string MISSION_DAILY_BANANA = "544";
	public const string MISSION_WEEKLY_BANANA = "545";
	
	public const string GET_ANIM_BANANA = "546";
	
	public const string SEND_FRIEND_INSTALL_APP_REQUEST = "550";
	public const string FRIEND_LIST_INSTALLED_APP = "551";
	public const string FB_ID_USER_LEADERBOARD = "552";
	
	public const string MISSION_MAIN_FRIENDPLAY = "553";
	
	/// <summary>
	/// The six ALL_ keys from ALL_IS_USER_ACTIVE to ALL_USER_STATUS take 554 to 559 in a row.
	/// </summary>
	public const string ALL_IS_USER_ACTIVE = "554";
	public const string ALL_USER_1ST = "555";
	public const string ALL_USER_2ND = "556";
	public const string ALL_USER_3RD = "557";
	public const string ALL_SLOT1 = "558";
	public const string ALL_USER_STATUS = "559";
	
	
	public const string FROM_GUEST_TO_FB = "560";
	public const string FB_ID = "561";
	public const string FB_NAME = "562";
	public const string ALREADY_REGISTERED_FB = "563";
	
	public const string ISGUEST_USER_LEADERBOARD = "570";
	
	public const string LEAGUE_USER_LEADERBOARD = "571";
	
	
	/// <summary>
	/// FINISH_TUTORIAL through IS_SUPER_MONKEY_CARD fill 575 to 579. GOT_MONKEY_CARD_TUTORIAL sits
	/// apart at 600.
	/// </summary>
	public const string FINISH_TUTORIAL = "575";
	public const string REWARD_AMOUNT = "576";
	public const string TOTAL_AMOUNT = "577";
	public const string TYPE_REWARD = "578";
	
	public const string IS_SUPER_MONKEY_CARD = "579";
	
	public const string SEND_CHOOSE_MONKEY_CARD = "580";
	public const string CHOOSE_SLOT_1 = "581";
	public const string CHOOSE_SLOT_2 = "582";

	
	public const string INVITE_BATTLE_REQUEST = "590";
	public const string ID_INVITE_BATTLE = "591";
	public const string NAME_SEND_INVITE_BATTLE = "592";
	public const string STATUS_INVITE = "593";
	public const string SHOW_POP_UP_INVITE_BATTLE = "594";
	
	public const string GOT_MONKEY_CARD_TUTORIAL = "600";
	public const string GET_ALL_USER_SKIN = "605";
	public const string SEND_CHOOSE_SKIN_REQUEST = "606";
	public const string CHOOSE_THIS_SKIN = "607";
	public const string GET_JOKER_CHAR_REQUEST = "610";
	public const string JOKER_CHAR = "611";
	public const string SET_JOKER_CHAR_REQUEST = "612";
	
	public const string SEND_VIEW_TOURNAMENT_RESULT = "615";
	public const string CLAIM_TOURNAMENT_REWARD_REQUEST = "616";
	public const string TYPE_TOURNAMENT = "617";
	public const string ALL_RANK_LEAGUE = "620";
	public const string ALL_RANK_STATUS = "621";
	
	/// <summary>
	/// No constant uses 633 or 634, so SET_STATUS_REQUEST is 635 while UPDATE_BANANA_REQUEST is
	/// 632.
	/// </summary>
	public const string GET_RESET_TIME_MAIN_MENU_REQUEST = "625";
	public const string RESET_TIME_MAIN_MENU = "626";
	public const string UPDATE_PROFILE_DATA_REQUEST = "627";
	
	public const string UPDATE_MISSION_DATA_REQUEST = "628";
	public const string UPDATE_INVITE_FRIEND_REQUEST = "629";
	public const string CLAIM_REWARD_WELCOME_BACK_REQUEST = "630";
	public const string TYPE_WELCOME_BACK = "631";
	public const string UPDATE_BANANA_REQUEST = "632";
	public const string SET_STATUS_REQUEST = "635";
	public const string TYPE_SECOND_REWARD = "636";
	
	public const string AMOUNT_SECOND_REWARD = "637";
	public const string FROM_CLIENT_ID_BOUGHT_ITEM_DAY = "638";
	public const string GET_SKIN_TIME_START = "639";
	public const string GET_SKIN_TIME_USE = "640";
	/// <summary>
	/// Each _1 and _2 pair is adjacent, with _1 even and _2 odd: USER 642 and 643, USER_NAME 644
	/// and 645, LOGIN_ID 646 and 647.
	/// </summary>
	public const string GET_ALL_TEAM_ID = "641";
	public const string GET_ALL_TEAM_USER_1 = "642";
	public const string GET_ALL_TEAM_USER_2 = "643";
	public const string GET_ALL_TEAM_USER_NAME_1 = "644";
	public const string GET_ALL_TEAM_USER_NAME_2 = "645";
	public const string GET_ALL_TEAM_LOGIN_ID_1 = "646";
	public const string GET_ALL_TEAM_LOGIN_ID_2 = "647";
		
	public const string GET_ALL_TEAM_SCORE_TYPE = "648";
	public const string GET_ALL_TEAM_SCORE = "649";
	
	public const string GOT_FB_BANANA_REQUEST = "650";
	/// <summary>
	/// These three keys extend the world-ranking keys at 43 to 48, but they sit in a separate
	/// range.
	/// </summary>
	public const string WORLD_BATTLE_TEAM_1		= "651";
	public const string WORLD_BATTLE_TEAM_2		= "652";
	public const string VALUE_BATTLE_TEAM			= "653";
	
	public const string SEND_FB_BANANA_REQUEST = "654";
	public const string GET_THIS_FRIEND_PROFILE_DATA = "655";
	/// <summary>
	/// Each plain ALL_SUBMIT key is even and its _BEST partner odd, in battle, classic, infinite
	/// order (656 to 661). ALL_SUBMIT_TEAM at 662 has no _BEST partner.
	/// </summary>
	public const string ALL_SUBMIT_BATTLE = "656";
	public const string ALL_SUBMIT_BATTLE_BEST = "657";
	public const string ALL_SUBMIT_CLASSIC = "658";
	public const string ALL_SUBMIT_CLASSIC_BEST = "659";
	public const string ALL_SUBMIT_INFINITE = "660";
	public const string ALL_SUBMIT_INFINITE_BEST = "661";
	public const string ALL_SUBMIT_TEAM = "662";
	public const string REMOVE_ALL_FB_BANANA_REQUEST = "663";
	/// <summary>
	/// FB_EMAIL at 664 is the highest value in the class, so any value above it is free of every
	/// existing code.
	/// </summary>
	public const string FB_EMAIL = "664";
}
