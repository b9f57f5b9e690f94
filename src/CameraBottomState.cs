/*
 * Scrolls the camera vertically toward an underTable entry chosen by the dungeon count, then
 * removes itself from the camera state machine. onEnter stores the start position and a direction
 * of 1 or -1, run moves the camera a step per frame until it crosses the stop line, and clearing
 * hScroll makes the next run pop the state.
 */
using System.Collections.Generic;
using UnityEngine;
using FennoDex.Application;
using com.model.thrift.game;

public class CameraBottomState:CameraState
{
		private float bottomAnchor;
		private float zongY;
		private float moveY;
		private float cameraX;
		private Vector3 newpos=new Vector3();
		public CameraBottomState()
		{
			base.name = "BOTTOM";
			
		}
		public override void onEnter()
		{
			hScroll=false;
			List<DDungeon> dungeonList = FennoDexApplication.Instance.Variables["DungeonList"] as List<DDungeon>;
			// With no dungeons hScroll stays false, so the first run pops the state at once.
			if(dungeonList.Count==0)
				return ;
				
			// The index is Count, so underTable needs at least Count + 1 entries.
			Vector3 firstPoint = this.ctrl.underTable[dungeonList.Count].transform.position;
			float newy = newpos.y;
			float newx = this.ctrl.cameraInst.transform.position.x;
			float curr_posy = this.ctrl.cameraInst.transform.position.y;
			newpos = firstPoint;
			this.moveY = curr_posy;
			this.cameraX =newx;
			this.zongY =curr_posy- firstPoint.y;
			if(zongY>0){
				zongY=1;
			}else{
				zongY=-1;
			}
			hScroll=true;
			
		}
		public override void run()
		{
			float deltaTime=UnityEngine.Time.deltaTime;
			// At 60 fps a step is about 3000 / 60 = 50 units, and only positive steps are capped
			// at 200.
			float addx=zongY*deltaTime*3000;
			if(addx>200)addx = 200;
			if(hScroll){
				
				this.moveY = this.moveY-addx;
				ctrl.cameraInst.CheckButton = true;
				this.ctrl.cameraInst.moveCamera(this.cameraX,moveY);
				if(addx>0){
					// The stop line sits a quarter of cameraSizeY below the target's y.
					if(ctrl.cameraTrans.position.y<=(newpos.y-ctrl.cameraSizeY/4)){
					this.ctrl.cameraInst.hScroll=false;
					this.ctrl.cameraInst.isDraging=false;
					this.ctrl.cameraInst.updateCamera();
					hScroll=false;
					}
				}else if(ctrl.cameraTrans.position.y>=(newpos.y-ctrl.cameraSizeY/4)){
					this.ctrl.cameraInst.hScroll=false;
					this.ctrl.cameraInst.isDraging=false;
					this.ctrl.cameraInst.updateCamera();
					hScroll=false;
				}
			}else{
				this.ctrl.cameraInst.fsm.popState(base.name);
			}
		}
		public override void onExit()
		{
			
		}
}
