/*
 * Shows one pending tournament prize for the local player and sends the claim for it to the
 * server. ArrangePanel checks the prize flags in userData in a fixed order: world infinite,
 * classic and battle, then friend infinite, classic and battle, then world team and friend team.
 * For the first flag found it fills the mode, tab and star animations and the reward and rank
 * labels, and stores that flag key in claimRewardStr. If no prize is found it destroys
 * parentDestroy instead. ClickToClaim later sends the stored key in a SmartFox extension request,
 * so ArrangePanel must have run first.
 */
using UnityEngine;

public class winningTournament : MonoBehaviour {

	/// <summary>
	/// Static handle set in Awake and cleared in OnDestroy, so it is null while no panel exists.
	/// </summary>
	public static winningTournament instance;

	/// <summary>
	/// Object destroyed by ArrangePanel when no prize applies.
	/// </summary>
	public GameObject		parentDestroy;
	
	public My2dAnimasi		animMode;
	public My2dAnimasi		animTab;
	public My2dAnimasi		animStar;

	public UILabel			txReward;
	public UILabel			txRank;
	
	public BoxCollider		btOK;

	//===========
	
	private string claimRewardStr;

	/// <summary>
	/// Runs before Start, so other scripts can reach instance as soon as the panel is created.
	/// </summary>
	void Awake() {

		instance = this;
	}

	void Start() 
	{
		// The listener is added only here, so calling ArrangePanel again refreshes the panel
		// without adding a second claim handler.
		UIEventListener.Get(btOK.gameObject).onClick += ClickToClaim;

		ArrangePanel ();	
	}

	/// <summary>
	/// Public so it can be called again to rebuild the panel. Each call resets the button and
	/// claimRewardStr, then picks at most one prize.
	/// </summary>
	public void ArrangePanel () 
	{
		// Turns the button back on after ClickToClaim has turned it off following a send.
		btOK.enabled = true;

		int len = 0;

		// Empty means no prize has been chosen yet. Every branch below tests it, and the final
		// check destroys the panel if it is still empty.
		claimRewardStr = string.Empty;

		if( 
			LocalData1ToSky.instance.userData["hasWorldInfinitePrize"] >= 1  &&
			string.IsNullOrEmpty(claimRewardStr)
		)
		{
			animMode.PlayAnimasi("infinite");
			animTab.PlayAnimasi("world");

			// The world list is ordered by rank, with index 0 as first place, so the player's
			// index plus one is the place shown.
			len = LocalData1ToSky.instance.idWorldInfiniteTournament.Count;

			// Stops at the first entry equal to userId. If the player is not in the list, the
			// labels keep their earlier text, but the flag key is still stored below.
			for( int x = 0; x < len; x++ )
			{
				if( LocalData1ToSky.instance.userId == LocalData1ToSky.instance.idWorldInfiniteTournament[x] )
				{
					// For example, index 1 plays the "2" star, and the switch sets "20" and "nd".
					// An index of 3 or more plays its star but leaves both labels unchanged.
					animStar.PlayAnimasi((x+1).ToString());
	
					switch( x )
					{
					case 0:
						txReward.text = "30";
						txRank.text = "st";
						break;
						
					case 1:
						txReward.text = "20";
						txRank.text = "nd";
						break;
						
					case 2:
						txReward.text = "10";
						txRank.text = "rd";
						break;
					}
					break;
				}
			}

			// Set whether or not a rank was found, so this prize is the one ClickToClaim sends.
			claimRewardStr = "hasWorldInfinitePrize";
		}
		else if( 
			LocalData1ToSky.instance.userData["hasWorldClassicPrize"] >= 1 &&
			string.IsNullOrEmpty(claimRewardStr)
		)
		{
			animMode.PlayAnimasi("classic");			
			animTab.PlayAnimasi("world");

			len = LocalData1ToSky.instance.idWorldClassicTournament.Count;

			for( int x = 0; x < len; x++ )
			{
				if( LocalData1ToSky.instance.userId == LocalData1ToSky.instance.idWorldClassicTournament[x] )
				{
					animStar.PlayAnimasi((x+1).ToString());
					
					switch( x )
					{
					case 0:
						txReward.text = "30";
						txRank.text = "st";
						break;
						
					case 1:
						txReward.text = "20";
						txRank.text = "nd";
						break;
						
					case 2:
						txReward.text = "10";
						txRank.text = "rd";
						break;
					}
					break;
				}
			}

			claimRewardStr = "hasWorldClassicPrize";
		}
		else if( 
			LocalData1ToSky.instance.userData["hasWorldBattlePrize"] >= 1 &&
			string.IsNullOrEmpty(claimRewardStr)
		)
		{
			animMode.PlayAnimasi("battle");			
			animTab.PlayAnimasi("world");
		
			len = LocalData1ToSky.instance.idWorldBattleTournament.Count;

			for( int x = 0; x < len; x++ )
			{
				if( LocalData1ToSky.instance.userId == LocalData1ToSky.instance.idWorldBattleTournament[x] )
				{
					animStar.PlayAnimasi((x+1).ToString());
					
					switch( x )
					{
					case 0:
						txReward.text = "30";
						txRank.text = "st";
						break;
						
					case 1:
						txReward.text = "20";
						txRank.text = "nd";
						break;
						
					case 2:
						txReward.text = "10";
						txRank.text = "rd";
						break;
					}
					break;
				}
			}
		
			claimRewardStr = "hasWorldBattlePrize";
		}
		else if( 
			LocalData1ToSky.instance.userData["hasFriendInfinitePrize"] >= 1 &&
			string.IsNullOrEmpty(claimRewardStr)
		)
		{
			// Friend prizes read the three ranked ids from userData keys rather than from lists,
			// with rewards of 5, 4 and 3.
			animMode.PlayAnimasi("infinite");			
			animTab.PlayAnimasi("friend");

			// Checked in order from 1 to 3. If userId matches none of them, the labels are not
			// changed, but the key below is still set.
			if( LocalData1ToSky.instance.userId == LocalData1ToSky.instance.userData["friendInfinite1"] )
			{
				animStar.PlayAnimasi("1");

				txReward.text = "5";
				txRank.text = "st";
			}
			else if( LocalData1ToSky.instance.userId == LocalData1ToSky.instance.userData["friendInfinite2"] )
			{
				animStar.PlayAnimasi("2");

				txReward.text = "4";
				txRank.text = "nd";
			}
			else if( LocalData1ToSky.instance.userId == LocalData1ToSky.instance.userData["friendInfinite3"] )
			{
				animStar.PlayAnimasi("3");

				txReward.text = "3";
				txRank.text = "rd";
			}

			claimRewardStr = "hasFriendInfinitePrize";
		}
		else if( 
			LocalData1ToSky.instance.userData["hasFriendClassicPrize"] >= 1 &&
			string.IsNullOrEmpty(claimRewardStr)
		)
		{
			animMode.PlayAnimasi("classic");			
			animTab.PlayAnimasi("friend");
			
			if( LocalData1ToSky.instance.userId == LocalData1ToSky.instance.userData["friendClassic1"] )
			{
				animStar.PlayAnimasi("1");
				
				txReward.text = "5";
				txRank.text = "st";
			}
			else if( LocalData1ToSky.instance.userId == LocalData1ToSky.instance.userData["friendClassic2"] )
			{
				animStar.PlayAnimasi("2");
				
				txReward.text = "4";
				txRank.text = "nd";
			}
			else if( LocalData1ToSky.instance.userId == LocalData1ToSky.instance.userData["friendClassic3"] )
			{
				animStar.PlayAnimasi("3");
				
				txReward.text = "3";
				txRank.text = "rd";
			}
		
			claimRewardStr = "hasFriendClassicPrize";
		}
		else if( 
			LocalData1ToSky.instance.userData["hasFriendBattlePrize"] >= 1 &&
			string.IsNullOrEmpty(claimRewardStr)
		)
		{
			animMode.PlayAnimasi("battle");			
			animTab.PlayAnimasi("friend");
			
			if( LocalData1ToSky.instance.userId == LocalData1ToSky.instance.userData["friendBattle1"] )
			{
				animStar.PlayAnimasi("1");
				
				txReward.text = "5";
				txRank.text = "st";
			}
			else if( LocalData1ToSky.instance.userId == LocalData1ToSky.instance.userData["friendBattle2"] )
			{
				animStar.PlayAnimasi("2");
				
				txReward.text = "4";
				txRank.text = "nd";
			}
			else if( LocalData1ToSky.instance.userId == LocalData1ToSky.instance.userData["friendBattle3"] )
			{
				animStar.PlayAnimasi("3");
				
				txReward.text = "3";
				txRank.text = "rd";
			}
		
			claimRewardStr = "hasFriendBattlePrize";
		}
		else if( 
			LocalData1ToSky.instance.userData["hasWorldTeamPrize"] >= 1  &&
			string.IsNullOrEmpty(claimRewardStr)		
		)
		{
			// Team prizes check each place separately and set claimRewardStr only when the player
			// matches. A flag with no matching place leaves it empty, which lets the friend team
			// check below run.
			animMode.PlayAnimasi("team");
			animTab.PlayAnimasi("world");

			// The per-place claim flag is set to 1 when the prize is shown, so the same place is
			// skipped on a later call.
			if( LocalData1ToSky.instance.userData["hasClaimTeamWorldPrize1"] <= 0 )
			{
				// Either team's id at an index counts. Both team lists are read at indexes 0 to 2,
				// so each needs at least three entries.
				if( 
					( LocalData1ToSky.instance.userId == LocalData1ToSky.instance.idWorldBattleTeam1Tournament[0] )				||
					( LocalData1ToSky.instance.userId == LocalData1ToSky.instance.idWorldBattleTeam2Tournament[0] )
				)
				{
					animStar.PlayAnimasi("1");
	
					txReward.text = "30";
					claimRewardStr = "hasWorldTeamPrize";
					txRank.text = "st";

					LocalData1ToSky.instance.userData["hasClaimTeamWorldPrize1"] = 1; // to protect multiple claim
				}
			}

			// The empty check keeps a second place from overwriting a first place already chosen
			// above.
			if( LocalData1ToSky.instance.userData["hasClaimTeamWorldPrize2"] <= 0 && string.IsNullOrEmpty(claimRewardStr) )
			{
				if( 
					( LocalData1ToSky.instance.userId == LocalData1ToSky.instance.idWorldBattleTeam1Tournament[1] )				||
					( LocalData1ToSky.instance.userId == LocalData1ToSky.instance.idWorldBattleTeam2Tournament[1] )
				)
				{
					animStar.PlayAnimasi("2");
					
					txReward.text = "20";
					claimRewardStr = "hasWorldTeamPrize";
					txRank.text = "nd";

					LocalData1ToSky.instance.userData["hasClaimTeamWorldPrize2"] = 1; // to protect multiple claim
				}
			}

			if( LocalData1ToSky.instance.userData["hasClaimTeamWorldPrize3"] <= 0 && string.IsNullOrEmpty(claimRewardStr) )
			{
				if( 
					( LocalData1ToSky.instance.userId == LocalData1ToSky.instance.idWorldBattleTeam1Tournament[2] )				||
					( LocalData1ToSky.instance.userId == LocalData1ToSky.instance.idWorldBattleTeam2Tournament[2] )
				)
				{
					animStar.PlayAnimasi("3");
					
					txReward.text = "10";
					claimRewardStr = "hasWorldTeamPrize";
					txRank.text = "rd";

					LocalData1ToSky.instance.userData["hasClaimTeamWorldPrize3"] = 1; // to protect multiple claim

				}
			}
		}

		// Not part of the else-if chain, so it is also reached after the world team branch, but it
		// only acts when that branch picked nothing.
		if( 
			LocalData1ToSky.instance.userData["hasFriendTeamPrize"] >= 1  &&
			string.IsNullOrEmpty(claimRewardStr)		
		)
		{
			animMode.PlayAnimasi("team");
			animTab.PlayAnimasi("friend");

			if( LocalData1ToSky.instance.userData["hasClaimTeamFriendPrize1"] <= 0 )
			{
				if( 
					( LocalData1ToSky.instance.userId == LocalData1ToSky.instance.userData["friendTeam11"] )				||
					( LocalData1ToSky.instance.userId == LocalData1ToSky.instance.userData["friendTeam12"] )
				)
				{
					animStar.PlayAnimasi("1");
	
					txReward.text = "5";
					claimRewardStr = "hasFriendTeamPrize";
					txRank.text = "st";

					LocalData1ToSky.instance.userData["hasClaimTeamFriendPrize1"] = 1; // to protect multiple claim
				}
			}

			if( LocalData1ToSky.instance.userData["hasClaimTeamFriendPrize2"] <= 0 && string.IsNullOrEmpty(claimRewardStr) )
			{
				if( 
					( LocalData1ToSky.instance.userId == LocalData1ToSky.instance.userData["friendTeam21"] )				||
					( LocalData1ToSky.instance.userId == LocalData1ToSky.instance.userData["friendTeam22"] )
				)
				{
					animStar.PlayAnimasi("2");
					
					txReward.text = "4";
					claimRewardStr = "hasFriendTeamPrize";
					txRank.text = "nd";

					LocalData1ToSky.instance.userData["hasClaimTeamFriendPrize2"] = 1; // to protect multiple claim
				}
			}

			if( LocalData1ToSky.instance.userData["hasClaimTeamFriendPrize3"] <= 0 && string.IsNullOrEmpty(claimRewardStr) )
			{
				if( 
					( LocalData1ToSky.instance.userId == LocalData1ToSky.instance.userData["friendTeam31"] )				||
					( LocalData1ToSky.instance.userId == LocalData1ToSky.instance.userData["friendTeam32"] )
				)
				{
					animStar.PlayAnimasi("3");
					
					txReward.text = "3";
					claimRewardStr = "hasFriendTeamPrize";
					txRank.text = "rd";

					LocalData1ToSky.instance.userData["hasClaimTeamFriendPrize3"] = 1; // to protect multiple claim

				}
			}
		}

		// No prize was chosen, so the whole panel is removed and unused assets are freed.
		if(
			string.IsNullOrEmpty(claimRewardStr)
		)
		{
			Destroy (parentDestroy);
			Resources.UnloadUnusedAssets();
		}
	}

	/// <summary>
	/// Sends the flag key chosen by ArrangePanel. It does not change userData or close the panel.
	/// </summary>
	private void ClickToClaim (GameObject go)
	{
		Sfs2X.Entities.Data.SFSObject obj = new Sfs2X.Entities.Data.SFSObject ();

		// Puts one fixed key and value into the request, then the prize flag key under a second
		// fixed key.
		obj.PutUtfString ("1", "616");
		obj.PutUtfString ("617", claimRewardStr);

		// The extension command name is also a fixed string. No server reply is handled in this
		// class.
		SmartFoxManager.instance.smartFox.Send (new Sfs2X.Requests.ExtensionRequest ("1", obj));

		// Disables the collider so further clicks do not send the claim again until ArrangePanel
		// re-enables it.
		btOK.enabled = false;
	}

	/// <summary>
	/// Clears the static handle so it does not point at a destroyed panel.
	/// </summary>
	void OnDestroy()
	{
		instance = null;
	}

}
