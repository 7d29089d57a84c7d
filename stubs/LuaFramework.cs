// Stand-in for LuaFramework: the message bus (AppFacade, Controller, IMessage, IView), the managers'
// home (AppFacade), AppConst and SoundManager. Audio output is the device: it logs what plays.
using System.Collections.Generic;
using UnityEngine;

public interface IMessage
{
    string Name { get; }
    object Body { get; }
}

public interface IView
{
    void OnMessage(IMessage message);
}

public class Controller
{
    public static readonly Controller Instance = new Controller();
    internal readonly Dictionary<string, List<IView>> views = new Dictionary<string, List<IView>>();

    public void RegisterViewCommand(IView view, string[] commandNames)
    {
        foreach (string name in commandNames)
        {
            if (!views.ContainsKey(name))
            {
                views[name] = new List<IView>();
            }
            views[name].Add(view);
        }
    }
}

public class AppFacade
{
    private class Message : IMessage
    {
        public string Name { get; set; }
        public object Body { get; set; }
    }

    public static readonly AppFacade Instance = new AppFacade();
    private readonly GameObject managerObject = new GameObject("GameManager");
    private readonly Dictionary<string, Component> managers = new Dictionary<string, Component>();

    public T AddManager<T>(string typeName) where T : Component, new()
    {
        T manager = managerObject.AddComponent<T>();
        managers[typeName] = manager;
        return manager;
    }

    public T GetManager<T>(string typeName) where T : class
    {
        return managers.TryGetValue(typeName, out Component manager) ? manager as T : null;
    }

    /// <summary>Hands the message to every view registered for its name.</summary>
    public void SendMessageCommand(string name, object body = null)
    {
        if (!Controller.Instance.views.TryGetValue(name, out List<IView> views))
        {
            Debug.Log("Message " + name + ": nothing receives it");
            return;
        }
        IMessage message = new Message { Name = name, Body = body };
        foreach (IView view in views.ToArray())
        {
            view.OnMessage(message);
        }
    }
}

namespace LuaFramework
{
    public static class AppConst
    {
        public const bool ADSMode = true;
    }

    /// <summary>Effects and music switches kept in PlayerPrefs, on at first.</summary>
    public class SoundManager : MonoBehaviour
    {
        private string backSound;

        public bool CanPlaySoundEffect()
        {
            return PlayerPrefs.GetInt("SoundEffect", 1) == 1;
        }

        public void SetSoundEffect(bool on)
        {
            PlayerPrefs.SetInt("SoundEffect", on ? 1 : 0);
        }

        public bool CanPlayBackSound()
        {
            return PlayerPrefs.GetInt("BackSound", 1) == 1;
        }

        public void SetPlayBackSound(bool on)
        {
            PlayerPrefs.SetInt("BackSound", on ? 1 : 0);
            if (!on && backSound != null)
            {
                Debug.Log("Audio: music stopped");
                backSound = null;
            }
        }

        public bool IsBackSoundPlaying()
        {
            return backSound != null;
        }

        public void PlayBacksound(string path, bool loop, bool fadeIn)
        {
            if (CanPlayBackSound())
            {
                backSound = path;
                Debug.Log("Audio: music " + path);
            }
        }

        public void PlaySoundEffect(string path)
        {
            if (CanPlaySoundEffect())
            {
                Debug.Log("Audio: effect " + path);
            }
        }
    }
}
