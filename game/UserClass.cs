/*
 * Holds one user's name, team, score, network identifiers, server flag and readiness value.
 */
using UnityEngine;

[System.Serializable]
public class UserClass {
	public string name="Player";
	public int team;
	public int score;
	public NetworkPlayer netPlr;
	public NetworkViewID netID;
	public bool isServer;
	public int isReady;
}
