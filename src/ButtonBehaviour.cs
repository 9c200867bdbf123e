using UnityEngine;
public class ButtonBehaviour : MonoBehaviour {

	public bool buttonDown;
	
	void OnPress(bool isDown){
		if(isDown){
			buttonDown = true;
		}
		if(!isDown){
			buttonDown = false;	
		}
	}
	/// <summary>
	/// While held, the first onClick handler is invoked on its target every frame.
	/// </summary>
	void Update(){
		if(buttonDown){
			GetComponent<UIButton>().onClick[0].target.Invoke(GetComponent<UIButton>().onClick[0].methodName, 0f);
		}
	}
	
}
