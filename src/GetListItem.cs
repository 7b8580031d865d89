using UnityEngine;

public class GetListItem : MonoBehaviour {
	
	public Transform[] listItem;
    public Component[] list;
	
	
	void Awake () {
	
        // Passing true includes inactive children. The result also contains this object's own
        // Transform.
        list = GetComponentsInChildren(typeof(Transform), true);
	}
	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {
	
	}

}
