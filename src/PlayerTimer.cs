/*
 * Static race counters shared by all components; as statics they survive Application.LoadLevel, so
 * tests zero _damage themselves.
 */
using UnityEngine;

public class PlayerTimer : MonoBehaviour {
	public static int _damage;
	public static int _currentPos;
	public static int _yourPos;
	public static int _player1Pos;
	public static int _player2Pos;
	public static int _player3Pos;
	public static int _playerCurrentPos;
	public static int _player1CurrentPos;
	public static int _player2CurrentPos;
	public static int _player3CurrentPos;
}
