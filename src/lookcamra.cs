using UnityEngine;

public class lookcamra : MonoBehaviour {
	

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
        //マウスが右クリックされている間
		if(Input.GetMouseButton (1)){
			//マウスの移動量取得
			float x = 2f * Input.GetAxis ("Mouse X");
			// Vertical drag tilts around local X, horizontal turns around local Y; scaled by 2 for
			// speed.
			float y = 2f * Input.GetAxis ("Mouse Y");
            //x軸y軸回転
			transform.Rotate (0f, x, 0f);
			transform.Rotate (y, 0f, 0f);
		}

	}
}
