using UnityEngine;
using UnityEngine.UI;

public class UpdateScore : MonoBehaviour {

    private PlayerControl2D player;

	void OnEnable () {
		
	}
	
	// Update is called once per frame
	void Update () {
        // Rewritten every frame, so score changes show without any event hookup.
        GetComponent<Text>().text = DataManager.GetInstance().score.ToString();
	}
}
