using FruitGarden;
using Newtonsoft.Json;
using UnityEngine;

/// <summary>Talks to the game's Android plugin.</summary>
public class SDKManager : MonoBehaviour
{
    public readonly AndroidJavaObject AndroidCall = new AndroidJavaObject("AndroidCall");

    public void CallSDK(int id)
    {
        CallSDK(new MsgInfo(id, null));
    }

    /// <summary>Sends the call's SDKData to the plugin as JSON.</summary>
    public void CallSDK(MsgInfo msg)
    {
        SDKData data = msg.data as SDKData ?? new SDKData { ID = msg.ID };
        AndroidCall.CallStatic("callSDK", JsonConvert.SerializeObject(data));
    }

    /// <summary>The plugin's answers.</summary>
    public void OnSDKMessage(string json)
    {
        Debug.Log("SDK message: " + json);
        SDKData data = JsonConvert.DeserializeObject<SDKData>(json);

        // A rewarded video watched to the end: its coins
        if (data.ID == 20)
        {
            InitScript.AddCoins(data.intValue);
            AppFacade.Instance.SendMessageCommand("COINS_CHANGE");
        }
    }
}
