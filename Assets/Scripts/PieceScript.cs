using UnityEngine;

public class PieceScript : MonoBehaviour {

	public bool isVisible =true;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	/// <summary>
	/// Unity calls this when no camera renders the piece. Nothing here sets the flag back to true.
	/// </summary>
	void OnBecameInvisible(){
		isVisible=false;
	}
}
