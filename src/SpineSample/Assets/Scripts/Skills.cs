using UnityEngine;

public class Skills : MonoBehaviour {
    public GameObject[] skill;


    // Use this for initialization
    void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
