using UnityEngine;

public class DestroyInvisible : MonoBehaviour {
    // Use this for initialization
    void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	/// <summary>
	/// Re-tags the parent, not this object, once no camera renders it. The parent must exist.
	/// </summary>
	void OnBecameInvisible(){
		gameObject.transform.parent.tag="AICarInvis";
	}
}
