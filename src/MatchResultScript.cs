/*
 * Fills the match result panel each time it is enabled. Constants.matchWon picks the won or lost
 * block and, when isSoundToPlay is true, the matching sound; then flags, names, portraits and goal
 * counts are filled in for both sides.
 */
using UnityEngine;

public class MatchResultScript : MonoBehaviour {

	public GameObject matchWonInfo;
	public GameObject matchLostInfo;
	public SpriteRenderer opponentFlag;
	public SpriteRenderer playerFlag;
	public SpriteRenderer opponentImage;
	public SpriteRenderer playerImage;

	public tk2dTextMesh opponentGoalsLabel;
	public tk2dTextMesh playerGoalsLabel;

	public tk2dTextMesh opponentCountryLabel;
	public tk2dTextMesh playerCountryLabel;
	
	public Sprite[] allSprites;
	public Sprite[] playersSprites;

	public bool isSoundToPlay = true;

	// Use this for initialization
	void Start () {

		
	}

	void OnEnable()
	{
		if(Constants.matchWon)
		{
			matchWonInfo.SetActive(true);
			matchLostInfo.SetActive(false);
			
			
			if(isSoundToPlay)
			{
				SoundManager.instance.playMatchWonSound();
			}
		}
		else
		{
			matchWonInfo.SetActive(false);
			matchLostInfo.SetActive(true);

			if(isSoundToPlay)
			{
				SoundManager.instance.playMatchLostSound();
			}
		}

		// Both sprite arrays are indexed by the same player index, so they must share one order.
		// The country label is the flag sprite's asset name.
		opponentFlag.sprite  = allSprites[Constants.opponentPlayerIndex];
		playerFlag.sprite = allSprites[DataManagerScript.getCurrentPlayerIndex()];

		opponentCountryLabel.text = allSprites[Constants.opponentPlayerIndex].name;
		playerCountryLabel.text = allSprites[DataManagerScript.getCurrentPlayerIndex()].name;
		
		opponentImage.sprite  = playersSprites[Constants.opponentPlayerIndex];
		playerImage.sprite = playersSprites[DataManagerScript.getCurrentPlayerIndex()];
		
		opponentGoalsLabel.text = ""+Constants.currentGoalsOfOpponent;
		playerGoalsLabel.text = ""+Constants.currentGoalsOfPlayer;
	}

	// Update is called once per frame
	void Update () {
	
	}
}
