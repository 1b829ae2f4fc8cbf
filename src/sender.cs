using UnityEngine;

public class sender : MonoBehaviour {
	public int blue;
	public int red;

	// Use this for initialization
	void Start () {
	
	}
	/// <summary>
	/// Private, so another script must reach blueminus and redminus through a message such as
	/// SendMessage.
	/// </summary>
	void blueminus(){
		blue--;
	}

	void redminus(){
		red--;
	}
	// Update is called once per frame
	void Update () {
	// The Menu load repeats each frame while a count stays at or below zero.
	if(blue <= 0){
			UnityEngine.SceneManagement.SceneManager.LoadScene("Menu");
		}else if(red <=0){
			UnityEngine.SceneManagement.SceneManager.LoadScene("Menu");
		}
	}
}
