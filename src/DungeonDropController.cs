/*
 * Shows a floating drop label in a dungeon. setData picks an icon sprite, or a description text
 * for hero-chip items, and sets Title. Setting Title builds one tk2d sprite per character under
 * anchor and centres the row. Update then moves the object up by speed per unscaled second and
 * destroys it after time seconds, so the motion does not depend on Time.timeScale.
 */
using UnityEngine;
using FennoDex.Util;
using FennoDex.Application;
using com.model.bean.game.spec;
using LitJson;

public class DungeonDropController : FennoDex.Controller.FrameController {
	
	public float speed = 0.2f;
	public float time = 0.5f;
	public float indent = 0.8f;
	////////////////引用定义
	private Transform myTrans;
	
	////////////////state
	private float timer = 0;

	/////////////组件
	public Transform anchor;
	public Transform root;
	public tk2dSprite s;
	public TextMesh tm;
	private tk2dSprite[] childArray;
	private string Prefix = "Exp";
	private string title = string.Empty;
	
	/// <summary>
	/// Puts the object back at its parent's origin and restarts the lifetime count. myTrans must
	/// already be set by Start or Title.
	/// </summary>
	public override void reset(){
		this.timer = 0;
		this.myTrans.localPosition = Vector3.zero;
	}
	
	// Use this for initialization
	void Start () {
		myTrans = transform;
	}
	
	public void setData(string spriteName, string num){
		// An empty sprite name hides the icon and leaves the text as it was.
		if(spriteName.Equals(string.Empty)){
			
			JsonData stringSheet = FennoDexApplication.Instance.Config["string"] as JsonData;
			this.s.gameObject.SetActive(false);
		}
		else
		{
			this.s.gameObject.SetActive(true);
			
			if(spriteName.Contains("c-hero"))
			{
				// For a name such as c-hero12X3 this keeps the part before the first X and drops
				// the first two characters, giving hero12 for the string-sheet key.
				spriteName = spriteName.Split('X')[0].Substring(2);
				this.s.gameObject.SetActive(false);
				JsonData stringSheet = FennoDexApplication.Instance.Config["string"] as JsonData;
				tm.text = JsonUtil.getString(stringSheet,"ui.heroChip.discription."+spriteName);
			}
			else
			{
				s.SetSprite(spriteName);
				s.gameObject.SetActive(true);
				tm.text = string.Empty;
				if(spriteName == "Exp")
				{
					// The shift is relative to the current position, so it adds up each time Exp
					// is set on the same object.
					s.transform.localPosition = new Vector3(s.transform.localPosition.x - 12,s.transform.localPosition.y,s.transform.localPosition.z);
				}
			}
		}

		// A value such as goldX50 shows only the part after the first X, here 50.
		if(num.Contains("X")){
			Title = num.Split('X')[1];
		}
		else{
			Title = num.ToString();
		}
	}
	
	public string Title {
		
		get{return this.title;}
		
		set{
			if(myTrans==null){
				myTrans=transform;
			}
			myTrans.rotation=Quaternion.identity;
			
			// The row is rebuilt only when the text changes; setting an equal string leaves it as
			// it is.
			if(!this.title.Equals(value)){
				this.title=value;
				char[] charArray=this.title.ToCharArray();
				this.childArray=new tk2dSprite[charArray.Length];
				GameObject lastGameObject=null;
				float trueIndent = 0;
				for (int i=0;i<charArray.Length;i++){
					GameObject gameObject=new GameObject(i.ToString());
					gameObject.layer=this.anchor.gameObject.layer;
					this.childArray[i]=gameObject.AddComponent<tk2dSprite>();
					// Each character maps to the sprite named Prefix plus that character in the
					// icon's collection, for example Exp7 for 7.
					this.childArray[i].SetSprite(this.s.Collection,this.Prefix+charArray[i].ToString());
					gameObject.transform.parent=this.anchor;
					
					if(lastGameObject==null){
						gameObject.transform.localPosition=new Vector3(0f,0f,0f);
					}
					else{
						// Each sprite is placed indent times the previous sprite's width after it,
						// so with the default 0.8 neighbours overlap. Widths of 10 put the second
						// sprite at x 8.
						float indentV = lastGameObject.GetComponent<tk2dSprite>().GetBounds().size.x * indent;
						gameObject.transform.localPosition=new Vector3(lastGameObject.transform.localPosition.x + indentV,0f,0f);
						trueIndent += indentV;
					}
					gameObject.transform.localRotation=Quaternion.identity;
					gameObject.transform.localScale=Vector3.one;
					lastGameObject=gameObject;
				}
				// trueIndent is the x of the last sprite, so shifting by half of it centres the
				// row. Three sprites 10 wide give offsets 0, 8 and 16 and a shift of -8.
				this.myTrans.localPosition= new Vector3(-1*trueIndent*0.5f,0,myTrans.localPosition.z);
			}
		}
	}
	
	// Update is called once per frame
	void Update () {
		float deltaTime = Time.unscaledDeltaTime;
		timer += deltaTime;
		this.myTrans.Translate(new Vector3(0,speed * deltaTime,0));
		if(timer > time){
			Object.Destroy(this.gameObject);
		}
	}
}
