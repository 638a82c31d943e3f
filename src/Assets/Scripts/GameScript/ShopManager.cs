using UnityEngine;

public class ShopManager : MonoBehaviour {
	public	GameObject				mUserPolicyAnchor;

	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
