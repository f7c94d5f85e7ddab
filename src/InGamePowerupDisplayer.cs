/*
 * Shows which powerups the player owns each time the object is enabled. For the helmet,
 * projectile, slow-down, trampoline and oil bucket, a count of zero from DataManagerScript tints
 * the matching sprite gray, and any other count tints it white.
 */
using UnityEngine;

public class InGamePowerupDisplayer : MonoBehaviour {

	public GameObject		halmet;
	public GameObject		projectile;
	public GameObject		slowDown;
	public GameObject		Trampoline;
	public GameObject		oilBucket;

	void Start () {
	}
	
	void Update () {
	}

	/// <summary>
	/// The tint is refreshed only here, so counts that change while the object stays enabled are
	/// not shown until it is disabled and enabled again.
	/// </summary>
	void OnEnable(){
		activatePowerups();
	}

	void activatePowerups(){

		if(DataManagerScript.getCurrentHalmets() == 0){
			halmet.GetComponent<SpriteRenderer>().color = Color.gray;
		}else{
			halmet.GetComponent<SpriteRenderer>().color = Color.white;
		}

		if(DataManagerScript.getcurrentProjectile() == 0){
			projectile.GetComponent<SpriteRenderer>().color = Color.gray;
		}else{
			projectile.GetComponent<SpriteRenderer>().color = Color.white;
		}

		if(DataManagerScript.getcurrentSlowDown() == 0){
			slowDown.GetComponent<SpriteRenderer>().color = Color.gray;
		}else{
			slowDown.GetComponent<SpriteRenderer>().color = Color.white;
		}

		if(DataManagerScript.getcurrentTrampoline() == 0){
			Trampoline.GetComponent<SpriteRenderer>().color = Color.gray;
		}else{
			Trampoline.GetComponent<SpriteRenderer>().color = Color.white;
		}

		if(DataManagerScript.getcurrentOilBucket() == 0){
			oilBucket.GetComponent<SpriteRenderer>().color = Color.gray;
		}else{
			oilBucket.GetComponent<SpriteRenderer>().color = Color.white;
		}
	}
}
