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
	/// While held, the first onClick handler is invoked by name every frame.
	/// </summary>
	void Update(){
		if(buttonDown){
			Invoke(GetComponent<UIButton>().onClick[0].methodName, 0f);
		}
	}
	
}
