/*
 * Drives the runner character: each frame while the game is running, it steers the character
 * toward its lane and moves it forward and down through the CharacterController. It then runs the
 * health, speed-up, magnet and ammo checks. Lane changes, slides and jumps come from Lean Touch
 * swipes, and taps fire raycast shots only inside a shoot zone. Entering a ShootZone trigger sets
 * go on every tagged enemy found at Start and shows the gun; leaving it hides the gun and has
 * GameManager disable the enemies. Health, ammo, timers and zone flags are public fields and
 * methods, so other scripts can read and change them.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class PlayerControl : MonoBehaviour
{
	[SerializeField]
	private CharacterController charControl;
	[SerializeField]
	private Animator charAnim;
	[SerializeField]
		private	int lane;
	[SerializeField]
	private GameObject gun;
	[SerializeField]
		private CameraFollow camFol;
	[SerializeField]
		private ParticleSystem muzzleFlash;
	[SerializeField]
	private float distanceShoot;
	[SerializeField]
	private float maxDistanceShoot ;
	[SerializeField]
	private GameObject bloodEffect;
	[SerializeField]
	private GameObject[] enemyControl;
	[SerializeField]
	private GameObject[] forestEnemyControl;
	[SerializeField]
	private Rigidbody[] childRigid;
		/// <summary>
		/// Filled once in Start with the CoinPickup objects active at that moment; coins that
		/// appear later are never pulled by the magnet.
		/// </summary>
		private GameObject[] coinList;
	[SerializeField]
	private Collider[] childCol ;
	[SerializeField]
	private GameObject rockDestroyFX;
		private		Vector3 moveDirection = Vector3.zero;
		private		Vector3 centerCapsule = Vector3.zero;
		/// <summary>
		/// Target position for lane steering: x holds the lane, while y and z are copied from the
		/// current position each frame, so the Lerp only pulls sideways.
		/// </summary>
		private		Vector3 lockX;
		private		Vector3 rotateInShootZone;
		private		float smoothRate = 5f;
	public		bool isSpeedUp;
	public		bool isMagnet;
	public		bool stopMove;
	public		bool inShootZone;
		public GameObject cubeTest;
		public float nextTimeToFire ;
		public int currentAmmo ;
		public bool isReloading;
		public bool isOnHoleZone;
		/// <summary>
		/// Each pair is a remaining time and its reset value in seconds; the countdown methods
		/// lower the first and restore it from the second once it drops below 0.
		/// </summary>
		public float timeSpeedUp =7f;
		public float renewTimeSpeedUp =7f;
		public float timeMagnet =8f;
		public float renewTimeMagnet =8f;
		public float jumpSpeed =8.0f;
		public float speedMove = 3f;
		public float gravity = 20.0f;
		public float speedTurn= 2f;
		public		float fireRate = 1f;
		public		int maxAmmo = 10;
		public		float reloadTime = 1.5f;
		/// <summary>
		/// The health bar shows this divided by GameManager's heathGearValue, and Update stops
		/// adding gravity once it reaches 0.
		/// </summary>
		public float heathPlayer = 100f;
		public Slider healthBar;
		public DetectCollision [] detectColl;
		public GameObject shootCollider;
		public Transform rightHandPosition;

		private void Awake ()
		{
			// Collects every Rigidbody and CapsuleCollider on this object and its active children,
			// for the ragdoll methods at the end of the class.
			childRigid = GetComponentsInChildren<Rigidbody>();
			childCol = GetComponentsInChildren<CapsuleCollider >();
		}
		void Start ()
		{
			isReloading = false;
			stopMove = false;
			isOnHoleZone = false;

			camFol = Camera.main.GetComponent<CameraFollow>();
			// Coins and enemies are looked up once by tag, so only objects that are active and
			// tagged at Start are woken by TriggerEnemy or pulled by the magnet.
			coinList = GameObject.FindGameObjectsWithTag(TAGS.pickupCoin);
			enemyControl = GameObject.FindGameObjectsWithTag (TAGS.enemy);
			forestEnemyControl = GameObject.FindGameObjectsWithTag (TAGS.forestEnemy);
			// lockX starts at x = 0, which matches lane 0, the middle lane.
			lockX = new Vector3 (0 ,transform.position.y ,transform.position.z );
			lane = 0;
			charControl = GetComponent <CharacterController> ();
			charAnim = GetComponent <Animator >();
			detectColl = gameObject.GetComponentsInChildren <DetectCollision>();
			currentAmmo = maxAmmo;
			foreach (var col in detectColl) {
				col.enabled =true;
			}
			foreach (var rig in childRigid) {
				rig.angularDrag = 0;
				rig.drag =2;
			}
		}

		/// <summary>
		/// Repeats the flag and child-body resets from Start, without looking up objects or
		/// components again and without refilling ammo.
		/// </summary>
		void StartAgain()
		{
			isReloading = false;
			stopMove = false;
			isOnHoleZone = false;
			foreach (var col in detectColl) {
				col.enabled =true;
			}
			foreach (var rig in childRigid) {
				rig.angularDrag = 0;
				rig.drag =2;
			}

		}

		void Update ()
		{
			// Nothing moves or counts down until GameManager reports the game as running.
			if (GameManager.Instance.gameStatus) {

					// The slider is looked up by tag every frame, so a bar that appears later is
					// picked up; if none is found, healthBar keeps its previous value.
					if (GameObject.FindWithTag ("HealthBar")) {
							healthBar = GameObject.FindWithTag ("HealthBar").GetComponent<Slider>();
							healthBar.value = CalculateHealthBar ();
						}

					lockX.z = transform.position.z;
					lockX.y = transform.position.y;
					// The Lerp moves a fraction of the remaining sideways gap each frame: at 60
					// fps, 2 * 1/60 ≈ 0.033, so about 3% of the gap closes per frame.
					transform.position = Vector3.Lerp (transform.position, lockX, speedTurn * Time.deltaTime);
			
					// The start trigger is set every frame. Forward speed and the 180-degree
					// facing are applied only once the animator is in the running state.
					charAnim.SetTrigger (TAGS.startGame);
						if (charAnim.GetCurrentAnimatorStateInfo (0).IsName (TAGS.running)) {
							if (!stopMove) {
								moveDirection.z = speedMove;
							}
							Vector3 rotateChar = new Vector3 (0, -180, 0);
							transform.rotation = Quaternion.Euler (rotateChar);

						}
					// Move takes the distance for this frame, so the velocity held in
					// moveDirection is scaled by deltaTime.
					charControl.Move (moveDirection * Time.deltaTime);

						if (charControl.isGrounded) {
									charAnim.SetBool (TAGS.groundAnim, true);
									if (moveDirection.y < 0)
										moveDirection.y = 0;
						} else
									charAnim.SetBool (TAGS.groundAnim, false);
			
						// Gravity builds up in moveDirection.y every frame while health is above
						// 0, from rest again on each frame on the ground. A jump replaces the value
						// with jumpSpeed.
						if (heathPlayer > 0) {
									moveDirection.y -= gravity * Time.deltaTime;
								}
					
						CheckPlayerHeathInShootZone ();
						CountDownTimeSpeedUp ();
						CountDownTimeMagnetCoin ();
						// Outside a shoot zone this refills ammo and clears reloading every frame,
						// so the magazine is always full when the next zone begins.
						CheckIfPlayerOutShootZone ();
				}
		}

		void OnEnable ()
		{
			// Subscribing here and unsubscribing in OnDisable keeps the static Lean Touch events
			// from reaching a disabled player.
			Lean.Touch.LeanTouch.OnFingerSwipe += OnFingerSwipe;	
			Lean.Touch.LeanTouch.OnFingerTap += OnFingerTap;	
		}

		public void OnAnimatorIK ()
		{

			// The left-hand IK weight is 1 only in a shoot zone, where the hand is placed at
			// rightHandPosition; elsewhere the animation alone poses it.
			charAnim.SetIKPositionWeight (AvatarIKGoal.LeftHand, inShootZone ? 1 : 0);
			if(inShootZone)
			charAnim.SetIKPosition (AvatarIKGoal.LeftHand ,rightHandPosition.position );

		}

		void OnDisable ()
		{
			Lean.Touch.LeanTouch.OnFingerSwipe -= OnFingerSwipe;	
			Lean.Touch.LeanTouch.OnFingerTap -= OnFingerTap;
		}

		void OnFingerSwipe (Lean.Touch.LeanFinger finger)
		{
			// A swipe counts in a direction only when that axis dominates. For example, a swipe of
			// (-120, 40) gives -120 < -40, so it is a left swipe.
			Vector2 swipe = finger.SwipeScreenDelta ;
			if (GameManager.Instance.gameStatus && !inShootZone	) {
				// Lanes step by 3 and stay within -3..3, which gives three lanes at x = -3, 0 and
				// 3. Sideways moves need the character to be grounded.
				if (swipe.x < -Mathf.Abs (swipe.y) && charControl.isGrounded && lane > -3) {
					lane = lane - 3;
					lockX.x = lane;
					charAnim.SetTrigger (TAGS.jumpLeft);
				}

				if (swipe.x > Mathf.Abs (swipe.y) && charControl.isGrounded && lane < 3) {
					lane = lane + 3;
					lockX.x = lane;
					charAnim.SetTrigger (TAGS.jumpRight);
				}

				// A slide needs no ground check, and each one adds to GameManager's slideCounter.
				if (swipe.y < -Mathf.Abs (swipe.x)) {
					charAnim.SetTrigger (TAGS.slideDown);
					GameManager.Instance.slideCounter++;
				}

				if (swipe.y > Mathf.Abs (swipe.x) && charControl.isGrounded) {
					charAnim.SetTrigger (TAGS.jumping);
					// Setting y to jumpSpeed replaces any downward speed; gravity in Update then
					// brings it down again.
					moveDirection.y = jumpSpeed;
					GameManager.Instance.jumpCounter++;
					SoundSystem.Instance.PlayOneShot (SoundSystem.Instance.jumpSound);
				}
			}
		}

		void OnFingerTap (Lean.Touch.LeanFinger finger)
		{
			// A tap does nothing outside a shoot zone or during a reload. A tap on an empty
			// magazine starts the reload instead of firing.
			if (GameManager.Instance.gameStatus && inShootZone && !isReloading) {
					if (currentAmmo <= 0) {
							StartCoroutine (ReloadAmmo ());
					} else { 
							Ray ray = finger.GetRay (null);
							ShootGun (ray);
						}
				}
		}

		private float CalculateHealthBar ()
		{
			// Returns the health as a fraction for the slider; for example, 50 / 100 gives 0.5.
			return heathPlayer/GameManager.Instance.heathGearValue;
		}

		/// <summary>
		/// Has to be run with StartCoroutine; it waits two seconds and then finishes the game.
		/// </summary>
		public IEnumerator WaitToFinish ()
		{
			yield return new WaitForSeconds (2f);
			GameManager.Instance.FinishedGame ();
		}

		/// <summary>
		/// Raises the reload state for reloadTime, the delay-attack gear's time, then refills the
		/// magazine through AnimComplete.
		/// </summary>
		IEnumerator ReloadAmmo ()
		{
			isReloading = true;
			charAnim.SetBool (TAGS.reloadAnim, true);
			yield return new WaitForSeconds (reloadTime);
			AnimComplete ();
		}

		public void AnimComplete()
		{
			isReloading = false;
			charAnim.SetBool (TAGS.reloadAnim, false);
			currentAmmo = maxAmmo;
		}

		void ShootGun (Ray ray)
		{

				// Shots are rate-limited: each shot moves nextTimeToFire 1.2 / fireRate seconds
				// ahead (1.2 s at fireRate 1). Taps before then use no ammo.
				if (Time.time >= nextTimeToFire ) {
						nextTimeToFire = Time.time +1.2f / fireRate;
						currentAmmo--;
						charAnim.SetTrigger (TAGS.shootAnim);
						muzzleFlash.Play ();

						RaycastHit hit;
						// Ammo and the muzzle flash are spent on every shot, but the gun sound
						// plays only when the ray hits something within maxDistanceShoot.
						if (Physics.Raycast (ray, out hit, maxDistanceShoot)) {

						SoundSystem.Instance.PlayOneShot (SoundSystem.Instance.gunSound);
						// && binds tighter than ||, so the health > 1 condition applies only to
						// ForestEnemy hits; an Enemy-tagged hit always takes damage.
						if (hit.collider.tag == TAGS.enemy || hit.collider.tag == TAGS.forestEnemy && hit.transform.gameObject.GetComponent<EnemyControl>().health > 1 ) {
							hit.transform.gameObject.GetComponent<Animator> ().SetTrigger (TAGS.beingHit);
							hit.transform.gameObject.GetComponent<EnemyControl> ().GetHit ();
							hit.transform.gameObject.GetComponent<Animator> ().SetBool ("IsHit", true);
					
						}
						// A rock that is hit is destroyed at once, and rockDestroyFX is spawned at
						// the hit point.
						if (hit.collider.tag == TAGS.rockEnemy) {
								Instantiate (rockDestroyFX, hit.point, Quaternion.identity);
								Destroy (hit.transform.gameObject );
							}
						}
				}
		}

		public void GetHitByRock()
		{
			// Each rock hit takes 5 health while health is above 1, so 100 becomes 95; at 1 or
			// below the hit is ignored.
			if (heathPlayer >1) {
				heathPlayer -= 5;
				charAnim.SetTrigger (TAGS.getHitByRock);
					healthBar.value = CalculateHealthBar ();
			}
		}

		void CheckPlayerHeathInShootZone ()
		{
				Debug.Log (healthBar);
				// This check runs on every frame of play. While health stays below 1, FinishedGame
				// is called again each frame for as long as gameStatus stays true.
				if (heathPlayer < 1) {
						stopMove = true;
						moveDirection.z = 0;
						charAnim.SetBool (TAGS.deathInShootZone, true);
						GameManager.Instance.FinishedGame ();
				}
		}
		void CountDownTimeSpeedUp ()
		{
				// While the boost lasts, speedMove is 6. Entering a shoot zone sets it to 2, but
				// the next frame of an active boost sets it back to 6.
				if (isSpeedUp ) {
						timeSpeedUp -= Time.deltaTime;
						if (timeSpeedUp > 0) {
							speedMove = 2f * 3f;
						} else if (timeSpeedUp < 0) {
								isSpeedUp = false;
								speedMove = 3f;
								timeSpeedUp = renewTimeSpeedUp;
						}
				}
		}
		void CountDownTimeMagnetCoin ()
		{
				if (isMagnet) {
						timeMagnet -= Time.deltaTime;
						if (timeMagnet > 0) {
								// On each frame of an active magnet, every listed coin within 7
								// units moves toward the player at 15 units per second in world
								// space.
								foreach (var item in coinList) {
										var dist = Vector3.Distance (item.transform.position, transform.position);
										if (dist < 7) {
												var dir = (transform.position - item.transform.position).normalized;
												item.transform.Translate (dir * 15f * Time.deltaTime, Space.World);
										}
								}
						} else if (timeMagnet < 0) {
								isMagnet = false;
								timeMagnet = renewTimeMagnet;
						}
				}
		}

		/// <summary>
		/// A fatal hit: disabling the controller and the animator freezes movement and posing.
		/// Health is set to 0, so Update also stops adding gravity.
		/// </summary>
		public void CollisionHappend()
		{
			charControl.enabled = false;
			charAnim.enabled = false;
			heathPlayer = 0;
			healthBar.value = CalculateHealthBar ();
			GameManager.Instance.FinishedGame ();
		}

		/// <summary>
		/// Sets go on every enemy found at Start. The gun and the shoot pose appear only above 1
		/// health, but inShootZone is set either way, so taps can still fire.
		/// </summary>
		public void TriggerEnemy ()
		{
			Debug.Log (heathPlayer);
				foreach (var enemy in enemyControl) {
						enemy.GetComponent<EnemyControl> ().go = true  ;
				}
				foreach (var enemy in forestEnemyControl) {
					enemy.GetComponent<EnemyControl> ().go = true  ;
				}
				if (heathPlayer > 1) {
					charAnim.SetBool (TAGS.isInShootZone, true);
					gun.SetActive (true);
				}

				inShootZone = true;		
		}

		public void TriggerInHoleZone()
		{
			// Disabling the controller and animator stops the scripted movement and the animation
			// while the character is in the hole.
			isOnHoleZone = true;
			charControl.enabled = false;
			charAnim.enabled = false;

		}
		
		public	void TriggerExitShootZone ()
		{
					charAnim.SetBool (TAGS.isInShootZone, false);
					gun.SetActive (false);
					inShootZone = false;
		}

		void CheckIfPlayerOutShootZone ()
		{
				if (inShootZone == false) {
						isReloading = false;
						charAnim.SetBool (TAGS.reloadAnim, false);
						currentAmmo = maxAmmo;
			
					}
		}

		public void TriggerExitHoleZone()
		{
			// Adds one frame of gravity to the vertical speed only; it does not move the character
			// by itself.
			moveDirection.y -= gravity * Time.deltaTime;
		
		}

		void OnTriggerEnter (Collider other)
		{
			Debug.Log (other.gameObject.tag);
			// Entering a ShootZone slows the run to 2 and wakes the enemies; stopMove is cleared
			// only when health is above 1.
			if (other.gameObject.tag == TAGS.shootZone) {
				if (heathPlayer > 1) {
					stopMove = false;
				}
				TriggerEnemy ();
				speedMove = 2f;
			}
		}

		void OnTriggerExit (Collider other)
		{
				// Leaving the zone restores speed 3 and hides the gun, and GameManager disables
				// the enemies.
				if (other.gameObject.tag == TAGS.shootZone) {
						TriggerExitShootZone ();
						GameManager.Instance.DisableAllEnemy ();
						speedMove = 3f;
				}
		}

		public void DisableRagdoll ()
		{
				// Kinematic bodies follow the animation instead of physics; EnableRagdoll hands
				// every body collected in Awake back to physics.
				foreach (var child in childRigid ) {
						child.isKinematic = true;
				}
		}

		public void EnableRagdoll ()
		{
				foreach (var child in childRigid ) {
						child.isKinematic = false;
				}
		}

		public void FreezeRotation ()
		{
				// Locks rotation on all three axes of every child body; UnFreezeRotation clears
				// all constraints, position constraints included.
				foreach (var child in childRigid ) {
						child.constraints = RigidbodyConstraints.FreezeRotationX |RigidbodyConstraints.FreezeRotationY | RigidbodyConstraints.FreezeRotationZ;
				}
		}

		public void UnFreezeRotation ()
		{
				foreach (var child in childRigid ) {
						child.constraints = RigidbodyConstraints.None;
				}
		}
}
