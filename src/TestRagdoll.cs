/*
 * Starts the character with the Space key, keeps it facing forward while running, and switches its
 * Animator off when it touches Props or enters a Hole trigger while grounded.
 */
using UnityEngine;

public class TestRagdoll : MonoBehaviour {
	public Rigidbody [] childRigid;
	public Animator  charAnim;
	public CharacterController charControl;
	public Rigidbody myBody;


	// Use this for initialization
	void Start () {

		// GetComponentsInChildren also returns this object's own Rigidbody, so myBody gets the
		// same mass and drag settings.
		childRigid = GetComponentsInChildren<Rigidbody>();
		charAnim = GetComponent <Animator >();
		charControl = GetComponent <CharacterController > ();
		myBody = GetComponent<Rigidbody > ();
		foreach (var rig in childRigid) {
			rig.mass = 1;
			rig.angularDrag = 0;
			rig.drag =2;
		}

	}
	
	// Update is called once per frame
	void Update () {
	
		if(Input.GetKeyDown (KeyCode.Space))
		{
			charAnim.SetTrigger (TAGS.startGame);

		}

		if (charAnim.GetCurrentAnimatorStateInfo (0).IsName (TAGS.running)) {
			Vector3 rotateChar = new Vector3 (0, 0, 0);
			transform.rotation = Quaternion.Euler (rotateChar);
		}
	
	}

	/// <summary>
	/// Props stop the animation whether the contact is reported by the CharacterController or by a
	/// physics collision.
	/// </summary>
	void OnControllerColliderHit (ControllerColliderHit hit)
	{
		if (hit.gameObject.tag == TAGS.propsEnviroment) {
			charAnim.enabled = false;

		}
	}

	void OnTriggerEnter (Collider other)
	{
		if (other.gameObject.tag == TAGS.holeZone && charControl.isGrounded ) {
			charAnim.enabled = false;
		}
	}

	void OnCollisionEnter (Collision collision)
	{
		if (collision.gameObject.tag == TAGS.propsEnviroment) {
			charAnim.enabled = false;
		}
	}

}
