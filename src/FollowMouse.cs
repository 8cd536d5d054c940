using UnityEngine;

public class FollowMouse : MonoBehaviour {

    public Camera FollowCam;
    private bool left;

	// Use this for initialization
	void Start () 
    {
	
	}
	
	// Update is called once per frame
	void Update () 
    {
        // Adds up to about 8 pixels of vertical jitter every frame; Random.Range with ints
        // excludes the upper bound, so the values run from -8 to 7.
        this.transform.position = FollowCam.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y + Random.Range(-8,8), Input.mousePosition.z)); 
    }
}
