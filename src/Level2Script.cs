/*
 * Shows the eight-entry round of a knockout bracket as sprites and keeps its state in Constants,
 * so the same bracket is rebuilt each time the object is enabled. Adjacent entries (0-1, 2-3, 4-5,
 * 6-7) form the matches. When Constants.matchPlayed is 3, the round is built from level1Script's
 * list and the player's opponent is chosen. At 4 the losers are recorded in
 * Constants.blackList_level2, and from 4 on the next round's object is enabled, which reads the
 * four survivors through createListForLevel3.
 */
using UnityEngine;

public class Level2Script : MonoBehaviour {

	public Sprite[] allSprites;
	public 	SpriteRenderer[] playerList_level2;
	public level1Script level1ScriptRef;
	private int[] initialList;
	public int[] shuffeledList_level2;
	private int playerIndex;
	public GameObject level3Object;



	void Start () {
	
	}

	void OnEnable()
	{
		Debug.Log("No of match playe "+Constants.matchPlayed);
		playerIndex = DataManagerScript.getCurrentPlayerIndex();
		if(Constants.matchPlayed == 3)
		{			
			int[] receivedList = level1ScriptRef.createListForLevel2();
			initialList = new int[8];
			for(int i=0;i<8;i++)
			{
				initialList[i] = receivedList[i];
			}

			createShuffeledList_level2();

		}
		else
		{
			fillShuffeledList_level2();
		}

		if(Constants.matchPlayed == 3)
		{
			setOpponent();
		}

		if(Constants.matchPlayed == 4)
		{
			
			addIndexToBlacklistIfNeeded();
		}

		displayShuffeledList_level2();

		if(Constants.matchPlayed >= 4)
		{
			level3Object.SetActive(true);
		}
	}

	// Update is called once per frame
	void Update () {
	
	}

	public void initializeList(int[] level2List)
	{
		initialList = new int[8];
		for(int i=0;i<8;i++)
		{
			initialList[i] = level2List[i];
		}
	}


	/// <summary>
	/// Within each pair the two entries may swap, but pairings never change. Random.Range with int
	/// bounds excludes the upper one, so both picks fall on j or j+1: picks 0 and 1 turn [a,b] into
	/// [b,a], and equal picks leave it as is. The result is copied to Constants so later enables
	/// restore it.
	/// </summary>
	private void createShuffeledList_level2()
	{
		Debug.Log("creating shuffel list");
		shuffeledList_level2 = new int[8];
		int index,index1,index2;
		
		for(int i=0;i<8;i++)
		{
			shuffeledList_level2[i] = initialList[i];
		}
		
		for(int j = 0;j<8;j+=2)
		{
			index1 = Random.Range(j, j+2);
			index2 = Random.Range(j, j+2);
			
			index = shuffeledList_level2[index1];
			shuffeledList_level2[index1] = shuffeledList_level2[index2];
			shuffeledList_level2[index2] = index;
		}

		Constants.shuffeledPositionList_level2 = new int[8];
		for(int i=0;i<8;i++)
		{
			Constants.shuffeledPositionList_level2[i] = shuffeledList_level2[i];
		}
	}

	private void fillShuffeledList_level2()
	{
		shuffeledList_level2 = new int[8];
		for(int i = 0;i<8;i++)
		{
			shuffeledList_level2[i] = Constants.shuffeledPositionList_level2[i];
		}
	}

	private void setOpponent()
	{
		for(int i=0;i<8;i+=2)
		{
			if(shuffeledList_level2[i] == playerIndex)
			{
				Constants.opponentPlayerIndex = shuffeledList_level2[i+1];
			}
			else if(shuffeledList_level2[i+1] == playerIndex)
			{
				Constants.opponentPlayerIndex = shuffeledList_level2[i];
			}
			
		}
	}

	/// <summary>
	/// Returns early once four losers are stored, so results are recorded only once. The player's
	/// opponent always loses; in every other pair, a random member that is neither already listed
	/// nor the player is added.
	/// </summary>
	private void addIndexToBlacklistIfNeeded()
	{
		if(Constants.blackList_level2.Count >= 4)
		{
			return;
		}

		for(int i=0;i<8;i+=2)
		{
			if(shuffeledList_level2[i] == playerIndex || shuffeledList_level2[i+1] == playerIndex)
			{
				if(shuffeledList_level2[i] == playerIndex)
				{
					Constants.blackList_level2.Add(shuffeledList_level2[i+1]);
				}
				else
				{
					Constants.blackList_level2.Add(shuffeledList_level2[i]);
				}
			}
			else
			{
				while(true)
				{
					int index = Random.Range(i, i+2);
					
					if(!Constants.blackList_level2.Contains(shuffeledList_level2[index]) && shuffeledList_level2[index] != playerIndex)
					{
						Constants.blackList_level2.Add(shuffeledList_level2[index]);
						break;
					}
				}
			}
			
		}
	}

	/// <summary>
	/// Blacklisted entries are tinted red; the player's animator runs only while matchPlayed is 3.
	/// </summary>
	private void displayShuffeledList_level2()
	{
		for(int i=0;i<8;i++)
		{
			playerList_level2[i].sprite = allSprites[shuffeledList_level2[i]];
			playerList_level2[i].color = Color.white;
			if(Constants.blackList_level2.Contains(shuffeledList_level2[i]))
			{
				playerList_level2[i].color  = Color.red;
			}
			if(Constants.matchPlayed == 3 && shuffeledList_level2[i] == playerIndex)
			{
				playerList_level2[i].gameObject.GetComponent<Animator>().enabled = true;
			}
			else
			{
				playerList_level2[i].gameObject.GetComponent<Animator>().enabled = false;
			}
		}
	}

	/// <summary>
	/// Collects the entries not blacklisted, in bracket order. The list has room for exactly four.
	/// </summary>
	public int[] createListForLevel3()
	{
		int[] list = new int[4];
		int count = 0;
		for(int i = 0;i<8;i++)
		{
			if(!(Constants.blackList_level2.Contains(shuffeledList_level2[i])))
			{
				list[count] = shuffeledList_level2[i];
				count++;
			}
		}
		return list;
	}

}
