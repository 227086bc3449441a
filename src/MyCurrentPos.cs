/*
 * Ranks the player and three bots by how many times each car's collider has entered a Start-tagged
 * trigger, storing places in PlayerTimer's static fields and writing them to four UILabels. When a
 * car's count rises above every other count, it takes the place in PlayerTimer._currentPos, the
 * counter moves on, and one of the Generate methods hands out the next places by count. Starting
 * from _currentPos 1, each such lead change gives out places 1 to 4, and CheckCurrentPositionVal
 * then returns the counter to 1 for the next one.
 */
using System.Linq;
using UnityEngine;

	/// <summary>
	/// One copy sits on each car's collider. The GameObject name picks which counter and labels
	/// this copy updates; the counts are shared by every copy.
	/// </summary>
	public class MyCurrentPos : MonoBehaviour
	{
		public int 			_mycurrentPos;
		/// <summary>
		/// Cleared in Start and set true only by CheckCurrentPositionVal when it wraps the counter.
		/// </summary>
		public static bool 		_start;
		/// <summary>
		/// A copy that ranks writes all four labels over one update, so each such copy needs all
		/// four set.
		/// </summary>
		public UILabel   		_posLevel;
		public UILabel   		_posLevelbot1;
		public UILabel   		_posLevelbot2;
		public UILabel   		_posLevelbot3;
	
		/// <summary>
		/// Pass counts are shared by every copy; each copy increments only the one its GameObject
		/// name selects.
		/// </summary>
		public static int wavePointCounterPlayer;
		public static int wavePointCounterBot1;
		public static int wavePointCounterBot2;
		public static int wavePointCounterBot3;
	
	// Use this for initialization
		void Start ()
		{
			// Every copy's Start resets the same statics to zero and the next place to 1, so the
			// order in which copies start does not matter.
			_start = false;
			wavePointCounterPlayer = 0;
			wavePointCounterBot1 = 0;
			wavePointCounterBot2 = 0;
			wavePointCounterBot3 = 0;

			PlayerTimer._currentPos = 1;
			PlayerTimer._playerCurrentPos = 0;
			PlayerTimer._player1CurrentPos = 0;
			PlayerTimer._player2CurrentPos = 0;
			PlayerTimer._player3CurrentPos = 0;
		}
	
	
		void OnTriggerEnter (Collider _other)
		{
			// Only Start-tagged triggers count; any other trigger leaves counts and labels as they
			// were.
			if (_other.gameObject.tag == "Start") {
				
				//counter for player's waypoint
				if(gameObject.name == "PlayerCollider") {
					wavePointCounterPlayer++;
					
					// The other three counts. The player must be strictly above all of them, so a
					// tie with a bot changes no place or label until someone leads outright.
					int[] wavePoints = new int[] {wavePointCounterBot1, wavePointCounterBot2, wavePointCounterBot3};
					
					// From a fresh race with _currentPos 1: the player passes first, 1 against
					// 0,0,0, so _yourPos = 1 and _currentPos = 2; GenerateBotRank gives bot1 place
					// 2, and since bot2 is not above bot3, bot3 gets 3 and bot2 gets 4, after
					// which the wrap sets _currentPos to 1 and _start to true.
					if(wavePointCounterPlayer > wavePoints.Max()) {
						// Takes the next place and then moves it on; the others follow by their
						// counts.
						PlayerTimer._yourPos = PlayerTimer._currentPos;
						
						PlayerTimer._currentPos = PlayerTimer._currentPos + 1;
						// Caps the place at 4, the number of cars ranked.
						if(PlayerTimer._yourPos >= 4) {
							PlayerTimer._yourPos = 4;
						}
						
						_posLevel.text = PlayerTimer._yourPos.ToString();
						
						GenerateBotRank(wavePoints);
					}
				}
				
				//counter for bot1's waypoint
				if(gameObject.name == "car1Collider") {
					// Same strict-lead rule for bot1 against the player and the other two bots.
					wavePointCounterBot1++;
					
					int[] wavePoints = new int[] {wavePointCounterPlayer, wavePointCounterBot2, wavePointCounterBot3};
					
					if(wavePointCounterBot1 > wavePoints.Max()) {
						PlayerTimer._player1Pos = PlayerTimer._currentPos;
						PlayerTimer._currentPos = PlayerTimer._currentPos + 1;
						
						if(PlayerTimer._player1Pos >= 4) {
							PlayerTimer._player1Pos = 4;
						}

						_posLevelbot1.text = PlayerTimer._player1Pos.ToString();
						
						GenerateOtherPlayerRankForPlayer1(wavePoints);
					}
				}
				
				//counter for bot2's waypoint
				if(gameObject.name == "car2Collider") {
					wavePointCounterBot2++;
					
					int[] wavePoints = new int[] {wavePointCounterPlayer, wavePointCounterBot1, wavePointCounterBot3};
					
					if(wavePointCounterBot2 > wavePoints.Max()) {
						// Bot2 and bot3 cap and label before moving _currentPos on; the order does
						// not change the result, since the place was already copied.
						PlayerTimer._player2Pos = PlayerTimer._currentPos;
						if(PlayerTimer._player2Pos >= 4) {
							PlayerTimer._player2Pos = 4;
						}
						_posLevelbot2.text = PlayerTimer._player2Pos.ToString();

						PlayerTimer._currentPos = PlayerTimer._currentPos + 1;
						
						GenerateOtherPlayerRankForPlayer2(wavePoints);
					}
				}
				
				//counter for bot3's waypoint
				if(gameObject.name == "car3Collider") {
					wavePointCounterBot3++;
					
					int[] wavePoints = new int[] {wavePointCounterPlayer, wavePointCounterBot1, wavePointCounterBot2};
					
					if(wavePointCounterBot3 > wavePoints.Max()) {
						PlayerTimer._player3Pos = PlayerTimer._currentPos;
						if(PlayerTimer._player3Pos >= 4) {
							PlayerTimer._player3Pos = 4;
						}
						_posLevelbot3.text = PlayerTimer._player3Pos.ToString();
						PlayerTimer._currentPos = PlayerTimer._currentPos + 1;
						GenerateOtherPlayerRankForPlayer3(wavePoints);
					}
				}
		
		}
		}
		
		/// <summary>
		/// After a full ranking _currentPos sits one past the last place given, 4 when starting
		/// from 1, so this returns it to 1 and marks _start.
		/// </summary>
		void CheckCurrentPositionVal() {
			if(PlayerTimer._currentPos > 3) {
				PlayerTimer._currentPos = 1;
				_start = true;
			}
		}
		
		// Update is called once per frame
		void Update ()
		{
			// Same wrap as CheckCurrentPositionVal but leaves _start alone; it runs every frame.
			if (PlayerTimer._currentPos > 3) {
				PlayerTimer._currentPos = 1;
			}
		}
		
		/// <summary>
		/// Used only after the player has taken a place: the bot with the most passes goes next (a
		/// tie goes to the first checked), then the remaining two by count.
		/// </summary>
		private void GenerateBotRank(int[] wavePoints) {
		
		//for bot 1
		if(wavePointCounterBot1 >= wavePoints.Max()) {
			// wavePoints holds the three bot counts here, so one of the three >= tests always
			// matches and exactly one branch runs.
			PlayerTimer._player1Pos = PlayerTimer._currentPos;
			PlayerTimer._currentPos = PlayerTimer._currentPos + 1;
			
			// A tie between bot2 and bot3 puts bot3 ahead, since only a strictly higher bot2 count
			// goes first.
			if(wavePointCounterBot2 > wavePointCounterBot3) {
				PlayerTimer._player2Pos = PlayerTimer._currentPos;
				PlayerTimer._currentPos = PlayerTimer._currentPos + 1;
				PlayerTimer._player3Pos = PlayerTimer._currentPos;
			}
			else {
				PlayerTimer._player3Pos = PlayerTimer._currentPos;
				PlayerTimer._currentPos = PlayerTimer._currentPos + 1;
				PlayerTimer._player2Pos = PlayerTimer._currentPos;
			}
			
			// _currentPos now sits three past the player's place, for example 1 to 4, which the
			// wrap returns to 1.
			CheckCurrentPositionVal();
			
		}
		
		//for bot2
		else if(wavePointCounterBot2 >= wavePoints.Max()) {
			// Reached only when bot1 is below the highest bot count.
			PlayerTimer._player2Pos = PlayerTimer._currentPos;
			PlayerTimer._currentPos = PlayerTimer._currentPos + 1;
			
			if(wavePointCounterBot1 > wavePointCounterBot3) {
				PlayerTimer._player1Pos = PlayerTimer._currentPos;
				PlayerTimer._currentPos = PlayerTimer._currentPos + 1;
				PlayerTimer._player3Pos = PlayerTimer._currentPos;
			}
			else {
				PlayerTimer._player3Pos = PlayerTimer._currentPos;
				PlayerTimer._currentPos = PlayerTimer._currentPos + 1;
				PlayerTimer._player1Pos = PlayerTimer._currentPos;
			}
			CheckCurrentPositionVal();
		}
		
		//for bot3
		else if(wavePointCounterBot3 >= wavePoints.Max()) {
			// Last fallback; with bot1 and bot2 both below the top count, bot3 must hold it.
			PlayerTimer._player3Pos = PlayerTimer._currentPos;
			PlayerTimer._currentPos = PlayerTimer._currentPos + 1;
			
			if(wavePointCounterBot1 > wavePointCounterBot2) {
				PlayerTimer._player1Pos = PlayerTimer._currentPos;
				PlayerTimer._currentPos = PlayerTimer._currentPos + 1;
				PlayerTimer._player2Pos = PlayerTimer._currentPos;
			}else {
				PlayerTimer._player2Pos = PlayerTimer._currentPos;
				PlayerTimer._currentPos = PlayerTimer._currentPos + 1;
				PlayerTimer._player1Pos = PlayerTimer._currentPos;
			}
			
			CheckCurrentPositionVal();
		}
		
		
		
		// Caps and shows all three bot places; the player's label was set by the caller.
		if(PlayerTimer._player1Pos >= 4) {
			PlayerTimer._player1Pos = 4;
		}
		
		_posLevelbot1.text = PlayerTimer._player1Pos.ToString();
		
		if(PlayerTimer._player2Pos >= 4) {
			PlayerTimer._player2Pos = 4;
		}
		
		_posLevelbot2.text = PlayerTimer._player2Pos.ToString();
		
		if(PlayerTimer._player3Pos >= 4) {
			PlayerTimer._player3Pos = 4;
		}
		
		_posLevelbot3.text = PlayerTimer._player3Pos.ToString();
		
		}
		
		/// <summary>
		/// Ranks the player, bot2 and bot3 after bot1 has taken a place. wavePoints holds their
		/// counts, so one of the three tests always matches, and because bot2 is checked first it
		/// takes second place in a three-way tie.
		/// </summary>
		private void GenerateOtherPlayerRankForPlayer1(int[] wavePoints) {
		
		//for bot 2
		if(wavePointCounterBot2 >= wavePoints.Max()) {
			PlayerTimer._player2Pos = PlayerTimer._currentPos;
			PlayerTimer._currentPos = PlayerTimer._currentPos + 1;
			// A tie between bot3 and the player puts the player ahead.
			if(wavePointCounterBot3 > wavePointCounterPlayer) {
				PlayerTimer._player3Pos = PlayerTimer._currentPos;
				PlayerTimer._currentPos = PlayerTimer._currentPos + 1;
				PlayerTimer._yourPos = PlayerTimer._currentPos;
				
			}
			else {
				PlayerTimer._yourPos = PlayerTimer._currentPos;
				PlayerTimer._currentPos = PlayerTimer._currentPos + 1;
				PlayerTimer._player3Pos = PlayerTimer._currentPos;			
			}
			CheckCurrentPositionVal();
			
		}
		
		//for bot3
		else if(wavePointCounterBot3 >= wavePoints.Max()) {
			PlayerTimer._player3Pos = PlayerTimer._currentPos;
			PlayerTimer._currentPos = PlayerTimer._currentPos + 1;
			
			if(wavePointCounterBot2 > wavePointCounterPlayer) {
				PlayerTimer._player2Pos = PlayerTimer._currentPos;
				PlayerTimer._currentPos = PlayerTimer._currentPos + 1;
				PlayerTimer._yourPos = PlayerTimer._currentPos;
			}else {
				PlayerTimer._yourPos = PlayerTimer._currentPos;
				PlayerTimer._currentPos = PlayerTimer._currentPos + 1;
				PlayerTimer._player2Pos = PlayerTimer._currentPos;
			}
			CheckCurrentPositionVal();
		}
		
		//for player
		else if(wavePointCounterPlayer >= wavePoints.Max()) {
			// Reached only when both bots are below the player's count.
			PlayerTimer._yourPos = PlayerTimer._currentPos;
			PlayerTimer._currentPos = PlayerTimer._currentPos + 1;
			
			if(wavePointCounterBot3 > wavePointCounterBot2) {
				PlayerTimer._player3Pos = PlayerTimer._currentPos;
				PlayerTimer._currentPos = PlayerTimer._currentPos + 1;
				PlayerTimer._player2Pos = PlayerTimer._currentPos;
			}else {
				PlayerTimer._player2Pos = PlayerTimer._currentPos;
				PlayerTimer._currentPos = PlayerTimer._currentPos + 1;
				PlayerTimer._player3Pos = PlayerTimer._currentPos;
			}
			
			CheckCurrentPositionVal();
		}
		
		// Bot1's own label is set in OnTriggerEnter; only the other three are capped and shown
		// here.
		if(PlayerTimer._yourPos >= 4) {
			PlayerTimer._yourPos = 4;
		}
		
		_posLevel.text = PlayerTimer._yourPos.ToString();
		
		if(PlayerTimer._player2Pos >= 4) {
			PlayerTimer._player2Pos = 4;
		}
		
		_posLevelbot2.text = PlayerTimer._player2Pos.ToString();
		
		if(PlayerTimer._player3Pos >= 4) {
			PlayerTimer._player3Pos = 4;
		}
		
		_posLevelbot3.text = PlayerTimer._player3Pos.ToString();
		
		}
		
		/// <summary>
		/// Same scheme for bot2 as leader: bot1, then bot3, then the player is tried for second
		/// place, and each pairwise tie below it falls to the else side.
		/// </summary>
		private void GenerateOtherPlayerRankForPlayer2(int[] wavePoints) {
		
		//for bot1
		if(wavePointCounterBot1 >= wavePoints.Max()) {
			PlayerTimer._player1Pos = PlayerTimer._currentPos;
			PlayerTimer._currentPos = PlayerTimer._currentPos + 1;
			if(wavePointCounterBot3 > wavePointCounterPlayer) {
				PlayerTimer._player3Pos = PlayerTimer._currentPos;
				PlayerTimer._currentPos = PlayerTimer._currentPos + 1;
				PlayerTimer._yourPos = PlayerTimer._currentPos;
				
			}else {
				PlayerTimer._yourPos = PlayerTimer._currentPos;
				PlayerTimer._currentPos = PlayerTimer._currentPos + 1;
				PlayerTimer._player3Pos = PlayerTimer._currentPos;
			}
			
			CheckCurrentPositionVal();
			
		}
		
		//for bot3
		else if(wavePointCounterBot3 >= wavePoints.Max()) {
			PlayerTimer._player3Pos = PlayerTimer._currentPos;
			PlayerTimer._currentPos = PlayerTimer._currentPos + 1;
			
			if(wavePointCounterBot1 > wavePointCounterPlayer) {
				PlayerTimer._player1Pos = PlayerTimer._currentPos;
				PlayerTimer._currentPos = PlayerTimer._currentPos + 1;
				PlayerTimer._yourPos = PlayerTimer._currentPos;
			}else {
				PlayerTimer._yourPos = PlayerTimer._currentPos;
				PlayerTimer._currentPos = PlayerTimer._currentPos + 1;
				PlayerTimer._player1Pos = PlayerTimer._currentPos;
			}
			CheckCurrentPositionVal();
		}
		
		//for player
		else if(wavePointCounterPlayer >= wavePoints.Max()) {
			PlayerTimer._yourPos = PlayerTimer._currentPos;
			PlayerTimer._currentPos = PlayerTimer._currentPos + 1;
			
			if(wavePointCounterBot3 > wavePointCounterBot1) {
				PlayerTimer._player3Pos = PlayerTimer._currentPos;
				PlayerTimer._currentPos = PlayerTimer._currentPos + 1;
				PlayerTimer._player1Pos = PlayerTimer._currentPos;
			}else {
				PlayerTimer._player1Pos = PlayerTimer._currentPos;
				PlayerTimer._currentPos = PlayerTimer._currentPos + 1;
				PlayerTimer._player3Pos = PlayerTimer._currentPos;
			}
			
			CheckCurrentPositionVal();
		}
		
		if(PlayerTimer._yourPos >= 4) {
			PlayerTimer._yourPos = 4;
		}
		
		_posLevel.text = PlayerTimer._yourPos.ToString();
		
		if(PlayerTimer._player1Pos >= 4) {
			PlayerTimer._player1Pos = 4;
		}
		_posLevelbot1.text = PlayerTimer._player1Pos.ToString();
		
		if(PlayerTimer._player3Pos >= 4) {
			PlayerTimer._player3Pos = 4;
		}
		
		_posLevelbot3.text = PlayerTimer._player3Pos.ToString();
		
		}
		
		/// <summary>
		/// Same scheme for bot3 as leader, trying bot1, bot2 and then the player for second place.
		/// </summary>
		private void GenerateOtherPlayerRankForPlayer3(int[] wavePoints) {
		
		//for bot1
		if(wavePointCounterBot1 >= wavePoints.Max()) {
			PlayerTimer._player1Pos = PlayerTimer._currentPos;
			PlayerTimer._currentPos = PlayerTimer._currentPos + 1;
			if(wavePointCounterBot2 > wavePointCounterPlayer) {
				PlayerTimer._player2Pos = PlayerTimer._currentPos;
				PlayerTimer._currentPos = PlayerTimer._currentPos + 1;
				PlayerTimer._yourPos = PlayerTimer._currentPos;
				
			}
			else {
				PlayerTimer._yourPos = PlayerTimer._currentPos;
				PlayerTimer._currentPos = PlayerTimer._currentPos + 1;
				PlayerTimer._player2Pos = PlayerTimer._currentPos;
			}
			
			CheckCurrentPositionVal();
			
		}
		
		//for bot2
		else if(wavePointCounterBot2 >= wavePoints.Max()) {
			PlayerTimer._player2Pos = PlayerTimer._currentPos;
			PlayerTimer._currentPos = PlayerTimer._currentPos + 1;
			
			if(wavePointCounterBot1 > wavePointCounterPlayer) {
				PlayerTimer._player1Pos = PlayerTimer._currentPos;
				PlayerTimer._currentPos = PlayerTimer._currentPos + 1;
				PlayerTimer._yourPos = PlayerTimer._currentPos;
			}else {
				PlayerTimer._yourPos = PlayerTimer._currentPos;
				PlayerTimer._currentPos = PlayerTimer._currentPos + 1;
				PlayerTimer._player1Pos = PlayerTimer._currentPos;
			}
			
			CheckCurrentPositionVal();
		}
		
		//for player
		else if(wavePointCounterPlayer >= wavePoints.Max()) {
			PlayerTimer._yourPos = PlayerTimer._currentPos;
			PlayerTimer._currentPos = PlayerTimer._currentPos + 1;
			
			if(wavePointCounterBot1 > wavePointCounterBot2) {
				PlayerTimer._player1Pos = PlayerTimer._currentPos;
				PlayerTimer._currentPos = PlayerTimer._currentPos + 1;
				PlayerTimer._player2Pos = PlayerTimer._currentPos;
			}else {
				PlayerTimer._player2Pos = PlayerTimer._currentPos;
				PlayerTimer._currentPos = PlayerTimer._currentPos + 1;
				PlayerTimer._player1Pos = PlayerTimer._currentPos;
			}
			
			CheckCurrentPositionVal();
		}
		
		if(PlayerTimer._yourPos >= 4) {
			PlayerTimer._yourPos = 4;
		}
		
		_posLevel.text = PlayerTimer._yourPos.ToString();
		
		if(PlayerTimer._player1Pos >= 4) {
			PlayerTimer._player1Pos = 4;
		}
		_posLevelbot1.text = PlayerTimer._player1Pos.ToString();
		
		if(PlayerTimer._player2Pos >= 4) {
			PlayerTimer._player2Pos = 4;
		}
		
		_posLevelbot2.text = PlayerTimer._player2Pos.ToString();
			// A second wrap check; it only acts if _currentPos is still above 3.
			CheckCurrentPositionVal();
		}
	}
