/*
 * Simulates one game client. init fills fixed device fields, takes a unique numeric account that
 * is also used as the password, and creates the configured RobotComponent types by name. login
 * starts a chain through handleLogin, registerAccount, enterGame and handleEnterGame. Each handler
 * retries after 500 ms when PostHttp gives it null. Because PostHttp is synchronous, these calls
 * nest on the caller's thread until the robot is in game. After that, run steps through the
 * components as a task chain, and every request goes through post, which wraps the message with
 * session parameters.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using FennoDex.Log;
using FennoDex.Util;
using FennoDex.Application;
using com.fennodex.framework.message.common;
using com.message.thrift.login;
using com.model.thrift.global;
using Thrift.Protocol;
using Thrift.Transport;
using FennoDex.Network.Http;

/// <summary>
/// Test robot.
/// </summary>
public class Robot
{
    public string account { get; set; }

    public string password { get; set; }

    public string worldId { get; set; }

    public string deviceId { get; set; }

    public string system { get; set; }

    public string version { get; set; }

    public string model { get; set; }

    public string token { get; set; }

    public string accountId { get; set; }

    public string playerId { get; set; }

    public K0Util utils { get; set; }
    //任务链
    private int componentsMark = 0;
    /// <summary>
    /// Stays false until handleEnterGame succeeds; until then run returns without touching any
    /// component.
    /// </summary>
    private bool isEnterGame = false;
    private RobotComponent[] components{ get; set; }

    /// <summary>
    /// Shared store that is handed to utils in init. Components read keys such as "DCity",
    /// "HeroList" and "CurLevel" from it, so key names must match between the code that stores
    /// entries and the code that reads them.
    /// </summary>
    public Dictionary<string, System.Object> variables = new Dictionary<string, System.Object>();

    /// <summary>
    /// Each call does one step: it either runs the current unfinished component or advances the
    /// index. Advancing does not run the next component; that happens on the following call.
    /// Example with 3 components: when the third finishes, componentsMark becomes 3 and wraps to 0,
    /// the thread sleeps 50 s, and then all components are reset so the chain starts over.
    /// </summary>
    public void run()
    {
        if(!isEnterGame)
        {
            return;
        }
		if(components.Length != 0)
		{
				RobotComponent component = this.components[componentsMark];
				// component.run sends at most once until reset. Its handler then either sets
				// finished or calls reset to allow another send.
				if(!component.finished)
				{
						component.run();
				}
				else
				{
						componentsMark++;
						if(componentsMark >= this.components.Length)
						{
								UnityEngine.Debug.Log("SleepTimeout 50000 ms");
								componentsMark = 0;
								// This sleep blocks the Group's single thread, so every other
								// robot in the same Group waits for 50 s too.
								Thread.Sleep(50000);
								for(int i=0;i<components.Length;i++)
								{
										components[i].reset();
								}
						}
				}
		}
    }

    public void init(string[] components)
    {
        this.deviceId = "test-robot";
        this.system = "editor";
        this.version = "1.0";
        this.model = "apple";
        this.worldId = "1";
        // getNextNum is shared by all robots, so each robot in the process gets a different
        // account number; the password is set to the same string.
        this.account = RobotManager.getNextNum().ToString();
        this.password = this.account;
        this.token = string.Empty;
        this.playerId = string.Empty;
        this.accountId = string.Empty;
        this.utils = new K0Util();
        this.utils.isRobot();
        this.utils.init(this.variables);
        this.components = new RobotComponent[components.Length];
        for (int i = 0; i < components.Length; ++i)
        {
            string name = components[i]; 
            // Each name must resolve through Type.GetType to a RobotComponent subclass. Otherwise
            // GetType returns null and CreateInstance throws, or the as cast yields null and init
            // throws.
            RobotComponent component = Activator.CreateInstance(Type.GetType(name)) as RobotComponent;
            component.init(this);
            this.components[i] = component;
        }
    }

    public void login()
    {
        MLogin msg = new MLogin();
        msg.OpType = MLoginConstants.LOGIN;
        msg.Account = this.account;
        msg.Password = this.password;
        msg.IsDebug = false;
        msg.WorldId = this.worldId;
        this.post(msg, new HttpUtils.HandleMessage(this.handleLogin));
    }

    private void handleLogin(Thrift.Protocol.TBase msg)
    {
        if (msg != null)
        {
            //登录成功
            MLogin ret = msg as MLogin;
            // A reply without an AccountId is taken to mean the account does not exist yet.
            // Registration is tried, and after it succeeds, handleRegister calls login again.
            if (ret.AccountId != null)
            {
                Logger.d(this.account + " login success.");
                this.accountId = ret.AccountId;
                this.token = ret.Token;
                this.enterGame();
            }
            else
            {
                Logger.i(this.account + " start register ...");
                this.registerAccount();
            }
        }
        else
        {
            Logger.e(this.account + " login fail! try it later...");
            // The retry is made from inside this handler, so each failed attempt adds another
            // nested call on the same thread.
            Thread.Sleep(500);
            this.login();
        }
    }

    private void registerAccount()
    {
        MRegister msg = new MRegister();
        msg.Account = this.account;
        msg.Password = this.password;

        this.post(msg, new HttpUtils.HandleMessage(this.handleRegister));
    }

    private void handleRegister(Thrift.Protocol.TBase msg)
    {
        if (msg != null)
        {
            Logger.d(this.account + " register success.");
            this.login();
        }
        else
        {
            Logger.e(this.account + " register fail! try it later...");
            Thread.Sleep(500);
            this.registerAccount();
        }
    }

    private void enterGame()
    {
        MEnterGame msg = new MEnterGame();
        msg.WorldId = this.worldId;
        msg.AccountId = this.accountId;

        this.post(msg, new HttpUtils.HandleMessage(this.handleEnterGame));
    }

    private void handleEnterGame(Thrift.Protocol.TBase msg)
    {
        if (msg != null)
        {
            Logger.d(this.account + " enter game success.");
            MEnterGame ret = msg as MEnterGame;

            // The key strings passed here are the names components later look up in variables, for
            // example "HeroList", "HeroBagList", "WorldLevelList" and "DungeonList".
            this.utils.updatePlayerData(ret.PlayerProfile);
            this.utils.updatePlayerData(ret.CityProfile);
            this.utils.updatePlayerDataList("BuildingList", ret.BuildingList);
            this.utils.updatePlayerDataList("HeroList", ret.HeroList);
            this.utils.updatePlayerDataList("HeroBagList", ret.HeroBagList);
            this.utils.updatePlayerDataList("DungeonList", ret.DungeonList);
            this.utils.updatePlayerDataList("EquipList", ret.EquipList);
            this.utils.updatePlayerDataList("GemList", ret.GemList);
            this.utils.updatePlayerDataList("MedicaList", ret.MedicaList);
            this.utils.updatePlayerDataList("SkyLevelList", ret.SkyLevelList);
            this.utils.updatePlayerDataList("WorldLevelList", ret.WorldLevelList);
            this.utils.updatePlayerData(ret.GlobalProfile);
            this.utils.updatePlayerData(ret.BagProfile);
            this.utils.updatePlayerDataList("PvpShopList", ret.PvpShopList);
            this.utils.updatePlayerDataList("GuildShopList", ret.GuildShopList);
            this.utils.updatePlayerDataList("KingdomShopList", ret.KingdomShopList);
            this.utils.updatePlayerDataList("ActivityShopList", ret.ActivityShopList);
            this.utils.updatePlayerDataList("NormalShopList", ret.NormalShopList);
            this.utils.updatePlayerDataList("EquipChipList", ret.EquipChipList);
            this.utils.updatePlayerDataList("HeroChipList", ret.HeroChipList);
            this.utils.updatePlayerDataList("FriendList", ret.FriendList);
            this.utils.updatePlayerDataList("KingdomList", ret.KingdomTenList);
            this.utils.updatePlayerDataList("PropList", ret.PropList);
            this.utils.updatePlayerData(ret.VipData);
            this.utils.updatePlayerData(ret.ResShop);
            this.utils.updatePlayerData(ret.Kingdom);
			
            this.playerId = ret.PlayerProfile.Id_I;
            // Set only after all data has been stored, so run never starts components on a partly
            // loaded snapshot.
            this.isEnterGame = true;
        }
        else
        {
            Logger.e(this.account + " enter game fail! try it later...");
            Thread.Sleep(500);
            this.enterGame();
        }
    }

    //单请求
    public void post(Thrift.Protocol.TBase msg, HttpUtils.HandleMessage handler)
    {
        //获得原始包
        CommonThriftContainer request = new CommonThriftContainer();
        request.Data = new List<MessageWrapper>();
        request.Parameters = new Dictionary<string, string>();
        request.Parameters.Add("id", "id");

        TBase t = msg;
        if (t == null)
            throw new Exception("The data that would be post is not TBase.");
        using (TMemoryBuffer trans = new TMemoryBuffer())
        {
            TProtocol proto = new TBinaryProtocol(trans);
            t.Write(proto);
            byte[] data = trans.GetBuffer();
            // The full CLR type name lets the receiver identify the body; PostHttp checks this
            // same field on replies for "CommonThriftContainer".
            string name = t.GetType().FullName;
            MessageWrapper wrapper = new MessageWrapper();
            wrapper.MsgTypeName = name;
            wrapper.MsgBody = data;
            request.Data.Add(wrapper);
        }
        request.Parameters.Add("DeviceId", this.deviceId);
        request.Parameters.Add("System", this.system);
        request.Parameters.Add("Version", this.version);
        request.Parameters.Add("Model", this.model);
        request.Parameters.Add("WorldId", this.worldId);
        // Token, AccountId and PlayerId stay empty strings until login and enter game fill them,
        // so the first requests carry empty values.
        request.Parameters.Add("Token", this.token);
        request.Parameters.Add("AccountId", this.accountId);
        request.Parameters.Add("PlayerId", this.playerId);
        // The endpoint is the root config's base Url joined with the first server entry's Url.
        // This needs DRootConfig to be loaded, which RobotManager does before any Group starts.
        DRootConfig root = FennoDexApplication.Instance.Config["DRootConfig"] as DRootConfig;
        string url = root.Url;
        url += root.Server[0].Url;
        using (TMemoryBuffer trans = new TMemoryBuffer())
        {
            TProtocol proto = new TBinaryProtocol(trans);
            request.Write(proto);
            byte[] data = trans.GetBuffer();
            // PostHttp runs the handler before returning, so the whole reply has been handled
            // before this buffer is disposed.
            HttpUtils.PostHttp(url, data, handler);
        }
    }
}
