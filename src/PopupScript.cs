/*
 * Pops a panel in by scaling objectToScale from 0 to 1 in steps of 0.05 per frame, about 20
 * frames, after each enable. startReverseAnimation shrinks it from its current scale back to 0,
 * then closes the panel through GameManagerScript.
 */
using UnityEngine;

public class PopupScript : MonoBehaviour {

	public Transform 	objectToScale;

	private Vector3 	scaleVal = Vector3.zero;
	private bool		haveToPlayReverseAnimation = false;
	private bool		isAnimationToPerform;


	void OnEnable(){

		if(objectToScale){
			objectToScale.localScale = scaleVal = Vector3.zero;
			isAnimationToPerform = true;
			haveToPlayReverseAnimation = false;
		}
	}

	void Update () {

		if(!isAnimationToPerform){
			return;
		}

		if(haveToPlayReverseAnimation){
			performReverseAnimationTask();
		}else{
			performAnimation();
		}
	}

	public void startReverseAnimation(){
		haveToPlayReverseAnimation = isAnimationToPerform = true;
	}

	void performAnimation(){

		scaleVal.x = scaleVal.y = scaleVal.z = scaleVal.z + 0.05f;
		objectToScale.localScale = scaleVal;

		if(objectToScale.localScale.x >= 1){
			isAnimationToPerform = false;
		}
	}

	void performReverseAnimationTask(){
		
		scaleVal.x = scaleVal.y = scaleVal.z = scaleVal.z - 0.05f;
		objectToScale.localScale = scaleVal;

		if(objectToScale.localScale.x <= 0){
			// Closes the instruction panel if it is shown; otherwise cancels the tournament exit
			// if the confirmation panel is shown; otherwise resumes the game.
			if(GameManagerScript.instance.instructionPanel.activeSelf){
				GameManagerScript.instance.instructionPanel.SetActive(false);
			}else if(GameManagerScript.instance.confirmationPanel.activeSelf){
				GameManagerScript.instance.performCancelExitTournamentTask();
			}else{
				GameManagerScript.instance.performResumeTask();
			}
			
			isAnimationToPerform = false;
		}
	}


}
