/*
 * Moves a UI role's object toward targetPos across local x and y, using a UIRoleController for
 * facing and animation. execute resolves the controller from roleCtrl or monsterCtrl, takes
 * maxSpeed from newSpeed or the speed field, faces and aims the role, and sets z to the target. An
 * object already at or beyond the target is snapped there and finished at once. Update then
 * translates it each unpaused frame, clamps overshoot per axis, and switches to idle when it
 * arrives.
 */
using UnityEngine;
using FennoDex.Action;
using FennoDex.Event;
using FennoDex.Util;
using FennoDex.Network.Http;
using FennoDex.Network.Http.Request;
using FennoDex.UI;
using FennoDex;
using FennoDex.Application;
using com.message.thrift.city;
using com.model.thrift.game;

public class UIMoveToAction : FrameAction
{
    //角色控制器
    private UIRoleController roleCtrl;
    //目标位置
	private Vector3 targetPos;
    //运动速度
	public float speed;
    //最大速度
    public float maxSpeed;
    //方向向量
	private Vector3 direction;
    //角色数据
    public GameObject roleObject;
    /// <summary>
    /// Walk animation rate used in execute; the idle animation set on arrival always uses 1.0.
    /// </summary>
    public float rate = 1.0f;

    public UIMoveToAction()
    {
    }

    // Use this to execute the action.
     
    public override void execute(IEvent e)
    {
        base.execute(e);
        object ctrl = null;
        object movespeed = null;
        bool hasRole = e.Param.TryGetValue("roleCtrl", out ctrl);
        bool hasSpeed = e.Param.TryGetValue("newSpeed", out movespeed);
        roleCtrl = ctrl as UIRoleController;
        if (!hasRole)
        {
            roleCtrl = e.Param["monsterCtrl"] as UIRoleController;
        }
        if (hasSpeed)
        {
            // The direct cast requires newSpeed to be a boxed float; a boxed int would throw.
            maxSpeed = (float)e.Param["newSpeed"];
        }
        else
        {
            maxSpeed = speed;
        }
        targetPos = (Vector3)e.Param["targetPos"];
        if (roleObject == null)
        {
            // When no roleObject was assigned, the controller's own object is moved.
            roleObject = roleCtrl.gameObject;
        }
        initMove();

        Vector3 pos = roleObject.transform.localPosition;
        if (direction.y >= 0 && pos.y >= targetPos.y)
        {
            pos.y = targetPos.y;
        }
        else if (direction.y < 0 && pos.y <= targetPos.y)
        {
            pos.y = targetPos.y;
        }
        if (direction.x >= 0 && pos.x >= targetPos.x)
        {
            pos.x = targetPos.x;
        }
        else if (direction.x < 0 && pos.x <= targetPos.x)
        {
            pos.x = targetPos.x;
        }
        // A dot product of 0 or less means the target is no longer ahead; for example, direction
        // (-1, 0) with remaining (0, 0) gives 0, so the object is placed on the target and the
        // walk animation is never started.
        if (Vector2.Dot(targetPos - pos, direction) <= 0)
        {
            pos.x = targetPos.x;
            pos.y = targetPos.y;
            roleObject.transform.localPosition = pos;
            finish();
            return;
        }
        roleCtrl.setBaseAnimation("walk",rate);
    }

    private void initMove()
    {
        if (roleCtrl != null)
        {
            Vector3 oldPos = roleObject.transform.localPosition;
            if (oldPos.x < targetPos.x)
            {
                roleCtrl.turnRight();
            }
            else if (oldPos.x > targetPos.x)
            {
                roleCtrl.turnLeft();
            }
            direction = LuaUtil.getNormalized(oldPos, targetPos);
            roleObject.transform.localPosition = new Vector3(oldPos.x, oldPos.y, targetPos.z);
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (Finished || isPaused)
        {
            return;
        }
        roleObject.transform.Translate(direction.x * Time.deltaTime * maxSpeed, direction.y * Time.deltaTime * maxSpeed, 0);
        Vector3 pos = roleObject.transform.localPosition;
        // Overshoot clamp: when moving down with direction.y -0.8, a pos.y of 1.9 against a target
        // of 2 is set to 2.
        if (direction.y >= 0 && pos.y >= targetPos.y)
        {
            pos.y = targetPos.y;
        }
        else if (direction.y < 0 && pos.y <= targetPos.y)
        {
            pos.y = targetPos.y;
        }
        if (direction.x >= 0 && pos.x >= targetPos.x)
        {
            pos.x = targetPos.x;
        }
        else if (direction.x < 0 && pos.x <= targetPos.x)
        {
            pos.x = targetPos.x;
        }
        if (Vector2.Dot(targetPos - pos, direction) <= 0)
        {
            pos.x = targetPos.x;
            pos.y = targetPos.y;
            roleCtrl.setBaseAnimation("idle",1.0f);
            finish(); 
        }
        roleObject.transform.localPosition = pos;
    }

    public override void resume()
    {
        base.resume();
        // Resuming re-aims from wherever the object now is, so direction and facing match its
        // current position.
        initMove();
    }
}
