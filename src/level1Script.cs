using UnityEngine;

/// <summary>
/// Group stage of sixteen slots: four groups of four, slots 4k to 4k+3. matchPlayed 0 to 2 are the
/// player's three group matches and 3 means the stage is over, two of each group going through.
/// </summary>
public class level1Script : MonoBehaviour {

	public Sprite[] allSprites;
	public 	SpriteRenderer[] playerList_level1;
	private int[] shuffeledList_level1;
	private int playerIndex;
	public GameObject level2Object;

	void OnEnable()
	{
		playerIndex = DataManagerScript.getCurrentPlayerIndex();
		// The draw is made once, at the first enable of matchPlayed 0, and saved to Constants; later
		// enables reload it.
		if(Constants.matchPlayed == 0 && Constants.shuffeledPositionList_level1 == null)
		{
			createShuffeledList_level1();
		}
		else
		{
			fillShuffeledList_level1();
		}

		if(Constants.matchPlayed <= 2)
		{
			setOpponent();
		}

		if(Constants.matchPlayed == 3)
		{
			addIndexToBlacklistIfNeeded();
		}

		displayShuffeledList_level1();

		if(Constants.matchPlayed >= 3)
		{
			level2Object.SetActive(true);
		}
	}

	/// <summary>
	/// Every country is drawn, the player's too, into a random order of slots.
	/// </summary>
	private void createShuffeledList_level1()
	{
		shuffeledList_level1 = new int[16];
		for(int i=0;i<16;i++)
		{
			shuffeledList_level1[i] = i;
		}

		for(int i=15;i>0;i--)
		{
			int j = Random.Range(0, i+1);
			int index = shuffeledList_level1[i];
			shuffeledList_level1[i] = shuffeledList_level1[j];
			shuffeledList_level1[j] = index;
		}

		Constants.shuffeledPositionList_level1 = new int[16];
		for(int i=0;i<16;i++)
		{
			Constants.shuffeledPositionList_level1[i] = shuffeledList_level1[i];
		}
	}

	private void fillShuffeledList_level1()
	{
		shuffeledList_level1 = new int[16];
		for(int i = 0;i<16;i++)
		{
			shuffeledList_level1[i] = Constants.shuffeledPositionList_level1[i];
		}
	}

	private int playerSlot()
	{
		for(int i=0;i<16;i++)
		{
			if(shuffeledList_level1[i] == playerIndex)
			{
				return i;
			}
		}
		return -1;
	}

	/// <summary>
	/// Match k of the group is against the k-th other slot of the player's group.
	/// </summary>
	private void setOpponent()
	{
		int groupStart = playerSlot()/4*4;
		int count = 0;
		for(int i=groupStart;i<groupStart+4;i++)
		{
			if(shuffeledList_level1[i] == playerIndex)
			{
				continue;
			}
			if(count == Constants.matchPlayed)
			{
				Constants.opponentPlayerIndex = shuffeledList_level1[i];
			}
			count++;
		}
	}

	/// <summary>
	/// Two of each group go out: in the player's group two of the other three, elsewhere two at
	/// random. Eight in the list means it was done on an earlier enable.
	/// </summary>
	private void addIndexToBlacklistIfNeeded()
	{
		if(Constants.blackList_level1.Count >= 8)
		{
			return;
		}

		for(int groupStart=0;groupStart<16;groupStart+=4)
		{
			int removed = 0;
			while(removed < 2)
			{
				int index = shuffeledList_level1[Random.Range(groupStart, groupStart+4)];
				if(index != playerIndex && !Constants.blackList_level1.Contains(index))
				{
					Constants.blackList_level1.Add(index);
					removed++;
				}
			}
		}
	}

	private void displayShuffeledList_level1()
	{
		for(int i=0;i<16;i++)
		{
			playerList_level1[i].sprite = allSprites[shuffeledList_level1[i]];
			playerList_level1[i].color = Color.white;
			if(Constants.blackList_level1.Contains(shuffeledList_level1[i]))
			{
				playerList_level1[i].color  = Color.red;
			}
			if(Constants.matchPlayed < 3 && shuffeledList_level1[i] == playerIndex)
			{
				playerList_level1[i].gameObject.GetComponent<Animator>().enabled = true;
			}
			else
			{
				playerList_level1[i].gameObject.GetComponent<Animator>().enabled = false;
			}
		}
	}

	/// <summary>
	/// The eight not eliminated, two of each group A to D in slot order, ordered A's first, B's
	/// second, C's first, D's second, B's first, A's second, D's first, C's second. Level2Script pairs
	/// them two by two, so two of one group can meet again only in the final.
	/// </summary>
	public int[] createListForLevel2()
	{
		int[] inSlotOrder = new int[8];
		int count = 0;
		for(int i = 0;i<16;i++)
		{
			if(!(Constants.blackList_level1.Contains(shuffeledList_level1[i])))
			{
				inSlotOrder[count] = shuffeledList_level1[i];
				count++;
			}
		}
		int[] order = {0, 3, 4, 7, 2, 1, 6, 5};
		int[] list = new int[8];
		for(int i = 0;i<8;i++)
		{
			list[i] = inSlotOrder[order[i]];
		}
		return list;
	}
}
