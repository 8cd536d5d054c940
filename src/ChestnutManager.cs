/*
 * Spawns up to maxNut copies of the nut prefab, one every interval seconds, through a coroutine
 * started in Awake; each copy gets a random rotation and a random offset within plus or minus
 * border of this object's position.
 */
using UnityEngine;
using System.Collections;

public class ChestnutManager : MonoBehaviour {

	public GameObject nut;
	public Vector3 border;
	public float interval;
	public float maxNut;
	
	private float currentNut;
	private float x;
	private float y;
	private float z;	
	
	// Use this for initialization
	void Awake () 
	{
		Init();
		Generate();	
	}
	
	void Init()
	{
		currentNut = 0;
	}
	
	public void Generate()
	{
		StartCoroutine(GenerateCoroutine());
	}
	
	IEnumerator GenerateCoroutine()
	{
		// Only Init in Awake resets currentNut, so calling Generate again after the cap spawns
		// nothing; with maxNut 3, nuts appear at 0, interval and 2×interval.
		while( currentNut < maxNut )
		{
			Instantiate(nut, GeneratePosition(), Random.rotation);
			currentNut ++;
			yield return new WaitForSeconds(interval);
		}
	}
	
	public Vector3 GeneratePosition()
	{
		x = Random.Range(-border.x, border.x);
		y = Random.Range(-border.y, border.y);
		z = Random.Range(-border.z, border.z);
        return new Vector3(this.transform.position.x + x, this.transform.position.y + y, this.transform.position.z + z);
	}
}
