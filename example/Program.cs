// The start, with the host's part done as Unity's player would: starts the game server stand-in,
// builds the Launch scene and runs frames until the boot has placed the Login window.
using System;
using System.IO;
using UnityEngine;
using UnityEngine.StandIn;

string data = args.Length > 0 ? args[0] : Path.Combine(AppContext.BaseDirectory, "..", "..", "..", "..", "data");
using (GameServer.Server server = new GameServer.Server(Path.GetFullPath(data)))
{
    Player.PersistentDataPath = Path.Combine(Path.GetTempPath(), "game-example");
    // The gateway is a setting, never an address written in the code: here, the stand-in.
    PlayerPrefs.SetString("GateIp", server.Url);
    PlayerPrefs.SetString("VersionName", "1.0.0");

    GameObject scene = LaunchScene.Build();
    Transform login = null;
    for (int i = 0; i < 200 && login == null; i++)
    {
        Player.Frame(0.04f);
        login = scene.transform.Find("Launch/Frame/Camera/Panel/Login(Clone)");
    }
    Console.WriteLine(login != null ? "The Login window is up under Launch/Frame/Camera/Panel." : "The boot did not reach the Login window.");
    return login != null ? 0 : 1;
}
