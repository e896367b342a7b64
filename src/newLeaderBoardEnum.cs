/// <summary>
/// Panel indices of the team leaderboards in mainMenu; 0-8 are the classic, infinite and battle boards.
/// </summary>
public enum newLeaderBoardEnum
{
	teamFriends = 9,
	teamWorld = 10,
	teamAllTime = 11
}
