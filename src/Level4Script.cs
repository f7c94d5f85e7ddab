/*
 * Shows the final between the two survivors of Level3Script. At matchPlayed 5 the pair is taken
 * from createListForLevel4 and saved to Constants.shuffeledPositionList_level4; on other enables
 * it is restored from there. The opponent is set on every enable, and both entries are drawn
 * white, with the player's animator running only at matchPlayed 5.
 */
using UnityEngine;

public class Level4Script : MonoBehaviour {


	public Sprite[] allSprites;
	public 	SpriteRenderer[] playerList_level4;
	public Level3Script level3ScriptRef;
	private int[] initialList;
	private int[] shuffeledList_level4;
	private int playerIndex;
	
	
	
	void Start () {
		
	}
	
	void OnEnable()
	{
		playerIndex = DataManagerScript.getCurrentPlayerIndex();
		if(Constants.matchPlayed == 5)
		{			
			int[] receivedList = level3ScriptRef.createListForLevel4();
			Debug.Log("received array from level1 script "+receivedList.Length);
			initialList = new int[2];
			for(int i=0;i<2;i++)
			{
				initialList[i] = receivedList[i];
			}
			
			createShuffeledList_level4();
			
		}
		else
		{
			fillShuffeledList_level4();
		}
		
		setOpponent();
		
		
		displayShuffeledList_level4();
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	
	
	
	private void createShuffeledList_level4()
	{
		shuffeledList_level4 = new int[2];
		
		Constants.shuffeledPositionList_level4 = new int[2];
		for(int i=0;i<2;i++)
		{
			shuffeledList_level4[i] = initialList[i];
			
			Constants.shuffeledPositionList_level4[i] = initialList[i];
			
			
		}
		
		
	}
	
	private void fillShuffeledList_level4()
	{
		shuffeledList_level4 = new int[2];
		for(int i = 0;i<2;i++)
		{
			shuffeledList_level4[i] = Constants.shuffeledPositionList_level4[i];
		}
	}
	
	/// <summary>
	/// If the player is not one of the two finalists, Constants.opponentPlayerIndex keeps its
	/// previous value.
	/// </summary>
	private void setOpponent()
	{
		
		if(shuffeledList_level4[0] == playerIndex)
		{
			Constants.opponentPlayerIndex = shuffeledList_level4[1];
		}
		else if(shuffeledList_level4[1] == playerIndex)
		{
			Constants.opponentPlayerIndex = shuffeledList_level4[0];
		}
		
		
	}
	
	/// <summary>
	/// Adds the finalist other than the player to Constants.blackList_level4, judged from
	/// initialList, which is set only when the list was built at matchPlayed 5.
	/// </summary>
	private void addIndexToBlacklistIfNeeded()
	{
			if(initialList[0] == playerIndex)
			{
				Constants.blackList_level4.Add(initialList[1]);
			}
			else
			{
				Constants.blackList_level4.Add(initialList[0]);
			}
	}
	
	private void displayShuffeledList_level4()
	{
		for(int i=0;i<2;i++)
		{
			playerList_level4[i].sprite = allSprites[shuffeledList_level4[i]];
			playerList_level4[i].color = Color.white;
			
			
			if(Constants.matchPlayed == 5 && shuffeledList_level4[i] == playerIndex)
			{
				playerList_level4[i].gameObject.GetComponent<Animator>().enabled = true;
			}
			else
			{
				playerList_level4[i].gameObject.GetComponent<Animator>().enabled = false;
			}
		}
	}
}
