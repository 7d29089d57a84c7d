// Stand-in for the TinyTeam.UI page framework: TTUIPage and its enums, with the members the pages call.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace TinyTeam.UI
{
    public enum UIType
    {
        Normal
    }

    public enum UIMode
    {
        DoNothing
    }

    public enum UICollider
    {
        None
    }

    public class TTUIPage : IView
    {
        /// <summary>How long a page fades out.</summary>
        public const float HIDE_TIME = 0.3f;

        private static readonly Dictionary<Type, TTUIPage> pages = new Dictionary<Type, TTUIPage>();

        public GameObject gameObject;
        public Transform transform;

        public TTUIPage(UIType type, UIMode mod, UICollider col)
        {
        }

        public virtual void Awake(GameObject go)
        {
        }

        public virtual void Active()
        {
            gameObject.SetActive(true);
        }

        public virtual void Hide()
        {
            gameObject.SetActive(false);
        }

        public virtual void Refresh()
        {
        }

        public virtual void OnMessage(IMessage message)
        {
        }

        /// <summary>One instance a page type: loaded from Resources under its class name and woken the first time, shown and refreshed every time.</summary>
        public static void ShowPage<T>() where T : TTUIPage, new()
        {
            if (!pages.TryGetValue(typeof(T), out TTUIPage page))
            {
                page = pages[typeof(T)] = new T();
                page.gameObject = Resources.Load<GameObject>(typeof(T).Name);
                page.transform = page.gameObject.transform;
                page.Awake(page.gameObject);
            }
            page.Active();
            page.Refresh();
        }
    }
}
