using TinyTeam.UI;
using UnityEngine;

/// <summary>The start: the managers, the click sound, the main page and the back key.</summary>
public class Main : MonoBehaviour
{
    void Start()
    {
        AppFacade.Instance.AddManager<SDKManager>("SDKManager");
        AppFacade.Instance.AddManager<CoroutineManager>("CoroutineManager");
        LuaFramework.SoundManager soundManager = AppFacade.Instance.AddManager<LuaFramework.SoundManager>("SoundManager");
        GlobalDelegate.OnButtonClick += () => soundManager.PlaySoundEffect("Sounds/click");

        TTUIPage.ShowPage<GameMainPage>();
    }

    void Update()
    {
        // The back key on Android
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            AppFacade.Instance.SendMessageCommand("ON_BACK_PRESS");
        }
    }
}
