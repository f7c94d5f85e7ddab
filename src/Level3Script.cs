/*
 * Shows the four-entry round of the bracket, fed with the survivors from Level2Script, and works
 * like that round: entries 0-1 and 2-3 are the matches, and state lives in Constants so re-enables
 * restore it. At matchPlayed 4 the list is taken in the order received, without shuffling, then
 * saved, and the opponent is chosen. At 5 the losers are recorded, and from 5 on the final's
 * object is enabled.
 */
using UnityEngine;

public class Level3Script : MonoBehaviour {
	public Sprite[] allSprites;
	public 	SpriteRenderer[] playerList_level3;
	public Level2Script level2ScriptRef;
	private int[] initialList;
	private int[] shuffeledList_level3;
	private int playerIndex;
	public GameObject level4Object;
	
	
	
	void Start () {
		
	}
	
	void OnEnable()
	{
		playerIndex = DataManagerScript.getCurrentPlayerIndex();
		if(Constants.matchPlayed == 4)
		{			
			int[] receivedList = level2ScriptRef.createListForLevel3();
			initialList = new int[4];
			for(int i=0;i<4;i++)
			{
				initialList[i] = receivedList[i];
			}
			
			createShuffeledList_level3();
			
		}
		else
		{
			fillShuffeledList_level3();
		}
		
		if(Constants.matchPlayed == 4)
		{
			setOpponent();
		}
		
		if(Constants.matchPlayed == 5)
		{		
			addIndexToBlacklistIfNeeded();
		}
		
		displayShuffeledList_level3();


		if(Constants.matchPlayed > 4)
		{
			level4Object.SetActive(true);
		}

	}
	
	// Update is called once per frame
	void Update () {
		
	}
	

	
	
	/// <summary>
	/// No shuffle here: the order is copied as received into the field and into
	/// Constants.shuffeledPositionList_level3 for later restores.
	/// </summary>
	private void createShuffeledList_level3()
	{
		shuffeledList_level3 = new int[4];
		
		Constants.shuffeledPositionList_level3 = new int[4];
		for(int i=0;i<4;i++)
		{
			shuffeledList_level3[i] = initialList[i];

			Constants.shuffeledPositionList_level3[i] = initialList[i];
			
			
		}

		
	}
	
	private void fillShuffeledList_level3()
	{
		shuffeledList_level3 = new int[4];
		for(int i = 0;i<4;i++)
		{
			shuffeledList_level3[i] = Constants.shuffeledPositionList_level3[i];
		}
	}
	
	private void setOpponent()
	{
		// The loop finds the pair holding the player and stores the other member as the opponent;
		// if the player is in neither pair, the opponent index keeps its old value.
		for(int i=0;i<4;i+=2)
		{
			if(shuffeledList_level3[i] == playerIndex)
			{
				Constants.opponentPlayerIndex = shuffeledList_level3[i+1];
			}
			else if(shuffeledList_level3[i+1] == playerIndex)
			{
				Constants.opponentPlayerIndex = shuffeledList_level3[i];
			}
			
		}
	}
	
	private void addIndexToBlacklistIfNeeded()
	{
		// Two pairs give two losers, so a full list means the results were already recorded on an
		// earlier enable.
		if(Constants.blackList_level3.Count >= 2)
		{
			return;
		}

		for(int i=0;i<4;i+=2)
		{
			if(shuffeledList_level3[i] == playerIndex || shuffeledList_level3[i+1] == playerIndex)
			{
				if(shuffeledList_level3[i] == playerIndex)
				{
					Constants.blackList_level3.Add(shuffeledList_level3[i+1]);
				}
				else
				{
					Constants.blackList_level3.Add(shuffeledList_level3[i]);
				}
			}
			else
			{
				// For a pair without the player, Random.Range(0,3) yields 0, 1 or 2, so the second
				// entry is eliminated one time in three and the first two times in three.
				if(Random.Range(0,3) == 2)
				{
					Constants.blackList_level3.Add(shuffeledList_level3[i+1]);
				}
				else
				{
					Constants.blackList_level3.Add(shuffeledList_level3[i]);
				}
			}
			
		}
	}
	
	/// <summary>
	/// Red marks eliminated entries; the player's animator runs only while matchPlayed is 4.
	/// </summary>
	private void displayShuffeledList_level3()
	{
		for(int i=0;i<4;i++)
		{
			playerList_level3[i].sprite = allSprites[shuffeledList_level3[i]];
			playerList_level3[i].color = Color.white;
			if(Constants.blackList_level3.Contains(shuffeledList_level3[i]))
			{
				playerList_level3[i].color  = Color.red;
			}
			if(Constants.matchPlayed == 4 && shuffeledList_level3[i] == playerIndex)
			{
				playerList_level3[i].gameObject.GetComponent<Animator>().enabled = true;
			}
			else
			{
				playerList_level3[i].gameObject.GetComponent<Animator>().enabled = false;
			}
		}
	}

	/// <summary>
	/// Returns the two entries not blacklisted, in bracket order, for the final.
	/// </summary>
	public int[] createListForLevel4()
	{
		int[] list = new int[2];
		int count = 0;
		for(int i = 0;i<4;i++)
		{
			if(!(Constants.blackList_level3.Contains(shuffeledList_level3[i])))
			{
				list[count] = shuffeledList_level3[i];
				count++;
			}
		}
		return list;
	}




}
