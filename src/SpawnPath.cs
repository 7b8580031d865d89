using UnityEngine;

public class SpawnPath : MonoBehaviour {
	
	private GenerateInfinite generateInfiniteMap;
	public GameObject currentMap;
	// Use this for initialization
	void Start () {
		// Needs an object tagged "Generated" that carries GenerateInfinite to exist at Start.
		generateInfiniteMap = GameObject.FindGameObjectWithTag ("Generated").GetComponent<GenerateInfinite>();
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	void OnTriggerEnter (Collider col)
	{
		if (col.tag == "Player")
        {
			// Picks the next path spawn before ChangeTag2 runs.
			generateInfiniteMap.ChooseRandomSpawnForPath ();
			generateInfiniteMap.ChangeTag2 ();
		}
	}
}
