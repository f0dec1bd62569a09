using UnityEngine;

public class round : MonoBehaviour 
{
	// Use this for initialization
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{
		transform.Rotate (Vector3.up, 1, Space.World);
	}
}
