/*
 * Moves a dog avatar back and forth along x, between its start position and a point 1000 units to
 * the right. It plays a random animation every three seconds. Update shares isRight, isMove and
 * randomState across three stages. First, the timer picks a state from the half that matches the
 * current direction. Second, walk or run states move the dog at 60 or 100 units per second. Third,
 * edge checks flip the direction, turn the dog around and force a walk. Start must run first
 * because it finds the Animator and sets both endpoints.
 */
using UnityEngine;
using FennoDex.Util;

public class DogAIController : ReloadableController, IInteractional
{
	public GameObject avatorPrefab;
	public GameObject homeRoot;

	private Transform cameraTrans;
	private RoleAvatorController roleCtrl;
	private GameObject avator;
	private Animator dogAnimator;
	private GameObject dogObj;
	private Vector3 startPos;
	private Vector3 endPos;
	private float dogWalkSpeed;
	private float dogRunSpeed;
	
	private bool isRight;
	private bool isLeft;
	private bool isMove;
	private float timer;
	private int randomState;


	/// <summary>
	/// Values 1 to 6 (suffixed _L) are chosen while heading right. Values 7 to 12 are the same
	/// actions in the same order, chosen while heading back left.
	/// </summary>
	private enum dogState
	{
		DOG_IDLE_L = 1,  
		DOG_WALK_L,  
		DOG_RUN_L,
		DOG_JIAO_L,
		DOG_DENGYAN_L,
		DOG_TAOQI_L,
		DOG_IDLE, 
		DOG_WALK, 
		DOG_RUN,
		DOG_JIAO,
		DOG_DENGYAN,
		DOG_TAOQI
	}
	
	void Start ()
	{
		if(this.avator == null)
		{
			this.avator = GameObject.Instantiate(this.avatorPrefab) as GameObject;
			LuaUtil.initGameObject(this.avator, this.transform,"dog");
		}

		// Both lookups expect a child named dog under this transform; the Animator must sit on its
		// GOU-1a child.
		dogAnimator = this.transform.FindChild("dog").FindChild("GOU-1a").gameObject.GetComponent<Animator>();
		roleCtrl = this.transform.FindChild("dog").gameObject.GetComponent<RoleAvatorController>();
		
		startPos = this.transform.position;
		// The right endpoint is 1000 world units along x, at the same y and z as the start.
		endPos = new Vector3(1000+this.transform.position.x,this.transform.position.y,this.transform.position.z);
		this.refCameraTrans = homeRoot.GetComponent<HomeController>().cameraTrans;
		dogWalkSpeed = 60;
		dogRunSpeed = 100;
		isRight = false;
		isMove = false;
	}
	
	void Update ()
	{
		this.timer += Time.deltaTime;

		// Every time the timer passes three seconds, a new state is drawn and the timer restarts.
		if (timer>3 && isRight)
		{
			// Random.Range with int arguments excludes the upper bound, so this yields 1 to 6.
			randomState = Random.Range(1,7);
			// GetValues returns the members sorted by value (1 to 12), so index randomState-1 is
			// the member with that value. For example, 3 maps to dogStates[2], which is DOG_RUN_L.
			dogState[] dogStates = (dogState[])System.Enum.GetValues(typeof(dogState));
			dogState state = dogStates[randomState-1];

			setDogState(state);
			// Only walk (2) and run (3) move the dog; the other rightward states leave it standing
			// until the next draw.
			if(randomState == 1 || randomState == 4 || randomState == 5 ||randomState == 6)
			{
				isMove = false;
			}
			else
			{
				isMove = true;
			}

			timer = 0;
		}

		else if (timer>3 && !isRight)
		{

			// Yields 7 to 12. Of these, only 8 (walk) and 9 (run) move the dog.
			randomState = Random.Range(7,13);
			dogState[] dogStates = (dogState[])System.Enum.GetValues(typeof(dogState));
			dogState state = dogStates[randomState-1];
			
			setDogState(state);
			if(randomState == 7 ||  randomState == 10 || randomState == 11 || randomState == 12 )
			{
				isMove = false;
			}
			else
			{
				isMove = true;
			}
			
			timer = 0;
		}


		// The movement speed is scaled by deltaTime, so it is in units per second. MoveTowards
		// never passes the target, so the dog stops exactly on the endpoint.
		if (isRight&& isMove &&randomState == 2)
		{
			this.transform.position = Vector3.MoveTowards(this.transform.position,endPos,Time.deltaTime * dogWalkSpeed);
		}
		else if (isRight&& isMove &&randomState == 3)
		{
			this.transform.position = Vector3.MoveTowards(this.transform.position,endPos,Time.deltaTime * dogRunSpeed);
		}
		else if (!isRight&& isMove &&randomState == 8)
		{
			this.transform.position = Vector3.MoveTowards(this.transform.position,startPos,Time.deltaTime * dogWalkSpeed);
		}
		else if (!isRight&& isMove &&randomState == 9)
		{
			this.transform.position = Vector3.MoveTowards(this.transform.position,startPos,Time.deltaTime * dogRunSpeed);
		}
		
		
		// The 0.1 tolerance catches the dog on or near the start. This branch fires on the first
		// frame too, since the dog begins at startPos; it then heads right at walking speed.
		if(this.transform.position.x <= startPos.x+0.1f)
		{
			isRight = true;
			dogAnimator.Play("walk_L");
			// The walk state is forced without resetting the timer, so the next random draw may
			// come at any time.
			randomState = 2;

			Quaternion rotationTTT;
			rotationTTT = new Quaternion();  
			// A 180-degree turn about y faces the dog right; the other edge resets the turn to
			// zero.
			rotationTTT.eulerAngles = new Vector3(0,180,0);
			this.transform.localRotation = rotationTTT;

			Vector3 localPositionTTT = this.transform.localPosition;
			this.transform.localPosition = new Vector3(localPositionTTT.x,localPositionTTT.y,localPositionTTT.z);

			isMove = true;
			
		}
		else if(this.transform.position.x >= endPos.x-0.1f)
		{
			isRight = false;
			dogAnimator.Play("walk");
			randomState = 8;

			Quaternion rotationTTT;
			rotationTTT = new Quaternion();  
			rotationTTT.eulerAngles = new Vector3(0,0,0);
			this.transform.localRotation = rotationTTT;
			
			Vector3 localPositionTTT = this.transform.localPosition;
			this.transform.localPosition = new Vector3(localPositionTTT.x,localPositionTTT.y,localPositionTTT.z);
			
			isMove = true;
		}
		
	}

	/// <summary>
	/// Plays the Animator state that matches each member name in lower case; the six _L members map
	/// to the states suffixed _L.
	/// </summary>
	private void setDogState(dogState stateNum)
	{
		switch (stateNum)
		{
		case dogState.DOG_IDLE_L:
			dogAnimator.Play("idle_L");
			break;
		case dogState.DOG_WALK_L:
			dogAnimator.Play("walk_L");
			break;
		case dogState.DOG_RUN_L:
			dogAnimator.Play ("run_L");
			break;
		case dogState.DOG_JIAO_L:
			dogAnimator.Play ("jiao_L");
			break;
		case dogState.DOG_DENGYAN_L:
			dogAnimator.Play ("dengyan_L");
			break;
		case dogState.DOG_TAOQI_L:
			dogAnimator.Play("taoqi_L");
			break;		
		case dogState.DOG_IDLE:
			dogAnimator.Play ("idle");
			break;
		case dogState.DOG_WALK :
			dogAnimator.Play ("walk");
			break;
		case dogState.DOG_RUN :
			dogAnimator.Play ("run");
			break;
		case dogState.DOG_JIAO:
			dogAnimator.Play ("jiao");
			break;
		case dogState.DOG_DENGYAN:
			dogAnimator.Play("dengyan");
			break;
		case dogState.DOG_TAOQI:
			dogAnimator.Play ("taoqi");
			break;
		default:
			break;
		}
	}
}
