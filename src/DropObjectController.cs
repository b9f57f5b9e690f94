/*
 * Moves a dropped sprite through a small state machine driven from Update. The modes are a
 * parabolic fall with shrinking bounces to a random point in an anchor's box collider, a rest that
 * flashes the sprite and ends after 2.5 seconds, a straight flight to a target, and a hidden wait
 * of psTime seconds. Each landing sends a ground event to NewbFSM. Removal goes through the battle
 * controller when one is set, otherwise through the dungeon controller. sprite is set by
 * initParabola or getSprite and must be set before initLinear, setNull, reset or the rest mode use
 * it.
 */
using UnityEngine;
using com.model.bean.game.spec;
using FennoDex.Cache;
using FennoDex.Application;
using static NewbFSM;

public class DropObjectController : FennoDex.Controller.FrameController
{
	private enum MotionType{
		NONE = 1,
		PARABOLA = 2,
		LINEAR = 3,
		STATIC = 4,
		JUMP = 5,
		NULL = 6
	}
	
	public BattleController battleCtrl{get;set;}
	public DungeonController dungeonCtrl {get;set;}
	public float speed = 100;
	public float psTime = 0.5f; 
	public GameObject boomPrefab;
	public float jumpSpeed = 200;
	public float jumpAccelerate = -300;
	
	private tk2dSprite sprite;
	private Vector3 startPos;
	private Vector3 endPos;
	private Parabola curve;
	private Vector3 jumpPos;
	private Vector3 direction;
	private float timer = 0;
	private float flashTimer = 0;
	private Transform myTrans;
	private float initRateX = 0;
	private float initRateY = 600;
	private float finalRateY = 0;
	private float gravity = -650;
	private int decay = 0;
	private int decayNum = 2;
	private MotionType motionType = MotionType.NONE;
	protected bool hasTouchGround = false;
	protected bool hasCollected = false;
	
	public void reset()
	{
		decayNum = 2;
		decay = 0;
		initRateY = 600;
		sprite.color = new Color(1,1,1,1);
		hasTouchGround = false;
		hasCollected = false;
	}
	
	public void initParabola(string resName,GameObject anchor,Vector3 startPos)
	{
		sprite = gameObject.GetComponent<tk2dSprite>();
		sprite.SetSprite(resName);
		sprite.scale = Vector3.one;
		BoxCollider collider = anchor.GetComponent<BoxCollider>();
		Vector3 min = collider.bounds.min;
		Vector3 max = collider.bounds.max;//最终位置
		Vector3 endPos = new Vector3(Random.Range(min.x,max.x),Random.Range(min.y,max.y),0);
		// Both ends are converted into the parent's local space because Update moves
		// localPosition.
		this.endPos = transform.parent.InverseTransformPoint(endPos);
		this.startPos = transform.parent.InverseTransformPoint(startPos);
		transform.localPosition = new Vector3(this.startPos.x,this.startPos.y,transform.localPosition.z);
		myTrans = transform;
		this.endPos.z = 0;
		this.startPos.z = 0;
		float rateRange = Random.Range(-0.1f,0.1f);
		// The first fall ends when vertical speed reaches minus the launch speed, varied by up to
		// 10 percent. With initRateY 600 that is between -540 and -660.
		finalRateY = -1 * (initRateY + rateRange * initRateY);
		// Horizontal launch speed is 40 percent of the horizontal distance, so a distance of 100
		// gives 40.
		initRateX = (this.endPos.x - this.startPos.x) * 0.4f ;
		curve = new Parabola(this.startPos,new Vector3(initRateX,initRateY,0),gravity);
		this.motionType = MotionType.PARABOLA;
		this.timer = 0;
		this.gameObject.name = resName;
	}
	
	public void getSprite(string resName)
	{
		sprite = gameObject.GetComponent<tk2dSprite>();
		sprite.SetSprite(resName);
	}
	
	public bool initLinear(Vector3 endPos)
	{
		// Returns false when the object is already flying straight, so a second request does not
		// restart the flight.
		if(motionType == MotionType.LINEAR)
		{
			return false;
		}
		this.endPos = transform.parent.InverseTransformPoint(endPos);
		this.endPos.z = 0;
		startPos = transform.localPosition;
		startPos.z = 0;
		direction = (this.endPos - startPos).normalized;
		myTrans = transform;
		motionType = MotionType.LINEAR;
		sprite.color = new Color(1,1,1,1);
		timer = 0;
		return true;
	}
	
	public bool setNull(){
		if(motionType == MotionType.NULL)
		{
			return false;
		}
		motionType = MotionType.NULL;
		sprite.color = new Color(1,1,1,1);
		timer = 0;
		// Hides the sprite; Update then waits psTime seconds before removing the object.
		sprite.renderer.enabled = false;
		return true;
	}
	
	public void boom(float r, float g, float b, float a)
	{
		// myTrans must have been set by initParabola or initLinear. The color goes to the first
		// child particle system only when the effect has a SkillEffectController.
		GameObject go = (GameObject)GameObject.Instantiate(boomPrefab,myTrans.position,Quaternion.identity);
		SkillEffectController effect = go.GetComponent<SkillEffectController>();
		ParticleSystem ps = go.GetComponentInChildren<ParticleSystem>();
		if(effect != null)
		{
			ps.startColor=new Color(r,g,b,a);
			effect.play(false);
		}
	}
	
	protected void Update()
	{
		if(this.motionType == MotionType.PARABOLA)
		{
			timer += Time.deltaTime;
			Vector3 plusPos = curve.GetPointAtTime(timer);
			myTrans.localPosition = new Vector3(plusPos.x,plusPos.y,myTrans.localPosition.z);
			// Vertical speed is initRateY + gravity * t, and landing is when it reaches
			// finalRateY. For example 600 - 650t <= -600 gives a landing after about 1.85 seconds.
			if(initRateY + gravity * timer <= finalRateY)
			{
				NewbEvent ne = new NewbEvent();
				ne.type = NewbEventType.NET_BUBBLE_GROUND;
				ne.param.Add(this.gameObject);
				NewbFSM.instance.processEvent(ne);
				hasTouchGround = true;
				//落地
				jumpPos = myTrans.localPosition;
				this.timer = 0;
				// With decayNum 2 the object bounces twice, each bounce at half the previous
				// speeds in x and y (600, then 300, then 150), and it rests after the third
				// landing. A bounce ends when speed reaches exactly its negation, with no random
				// part.
				decay ++;
				if(decay <= decayNum)
				{
					startPos = myTrans.localPosition;
					initRateY = initRateY - initRateY / decayNum;
					initRateX = initRateX - initRateX / decayNum;
					finalRateY = -1 * initRateY;
					curve = new Parabola(startPos,new Vector3(initRateX,initRateY,0),gravity);
					PingPongScaleController pps = this.gameObject.GetComponent<PingPongScaleController>();
					if(pps != null)
					{
						pps.start();
					}
				}
				else
				{
					this.motionType = MotionType.STATIC;
				}
			}
			
		}
		else if(this.motionType == MotionType.JUMP)
		{
			//增加跳动
			timer += Time.deltaTime; 
			// One hop from jumpPos that snaps back when it returns to its start height. jumpSpeed
			// 200 and jumpAccelerate -300 bring it back after about 1.33 seconds.
			myTrans.localPosition = new Vector3(jumpPos.x,jumpPos.y + jumpSpeed * timer + 0.5f * jumpAccelerate * timer * timer,jumpPos.z);
			if(myTrans.localPosition.y <= jumpPos.y)
			{
				myTrans.localPosition = jumpPos;
				this.timer = 0;
				this.motionType = MotionType.STATIC;
			}
		}
		else if(this.motionType == MotionType.LINEAR)
		{
			Vector3 d = this.endPos - myTrans.localPosition;
			myTrans.Translate(direction.x * speed * Time.deltaTime, direction.y * speed * Time.deltaTime,0);
			Vector3 d2 = this.endPos - myTrans.localPosition;
			// A dot product of zero or less between the offsets before and after the step means
			// endPos was reached or passed. This works even when one step jumps past it.
			if(Vector3.Dot(d, d2) <= 0)
			{
				//达到
				if(battleCtrl != null)
				{
					battleCtrl.destroyDropObject(this);
				}
				else
				{
					dungeonCtrl.destroyDropObject(this);
				}
				// Switching to NONE stops removal from being requested again on later frames.
				this.motionType = MotionType.NONE;
			}
		}
		else if(this.motionType == MotionType.STATIC)
		{
			timer += Time.deltaTime;
			flashTimer += Time.deltaTime;
			// Alpha falls from 1 to 0 in the first half of each second and rises back in the
			// second half. For example flashTimer 2.25 gives 0.5 and 2.6 gives 0.2.
			int s = (int)flashTimer;
			//闪烁
			if(flashTimer - s <= 0.5f)
			{
				float f = 1 - (flashTimer - s) / 0.5f;
				sprite.color = new Color(1,1,1,f);
			}
			else
			{
				float f = (flashTimer - s - 0.5f) / 0.5f;
				sprite.color = new Color(1,1,1,f);
			}
			
			// After 2.5 seconds at rest, a BattleChestController collects itself through onClick,
			// and other objects are removed.
			if(timer >= 2.5f){
				if(this is BattleChestController){
					onClick();
				}else if(battleCtrl != null){
					battleCtrl.destroyDropObject(this);	
				}else{
					dungeonCtrl.destroyDropObject(this);
				}
			}
		}
		else if(this.motionType == MotionType.NULL){
			timer += Time.deltaTime;
			if(timer >= this.psTime){
				if(battleCtrl != null){
					battleCtrl.destroyDropObject(this);
				}else{
					dungeonCtrl.destroyDropObject(this);
				}
			}
		}
	}
}
