using UnityEngine;

/// <summary>
/// A country's flag in the player select: tapping it makes that country the player's.
/// </summary>
public class FlagButtonScript : MonoBehaviour {

	public int playerIndex;

	void OnMouseOver () {

		if(Input.GetMouseButtonUp(0))
		{
			DataManagerScript.setCurrentPlayerIndex(playerIndex);
			UIManagerScript.instance.showPlayerSelectPlayer();
		}
	}
}
