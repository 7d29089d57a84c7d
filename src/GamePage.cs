/*
 * Base page that passes its UI type, mode and collider settings to TTUIPage and adds a helper that
 * fades a frame out before running a callback.
 */
using DG.Tweening;
using System;
using TinyTeam.UI;
using UnityEngine;

public class GamePage : TTUIPage {

    public GamePage(UIType type, UIMode mod, UICollider col):base(type,mod,col)
    {

    }

    protected void onHide(RectTransform frame, Action callback)
    {
        CanvasGroup canGroup = frame.GetComponent<CanvasGroup>();
        if (canGroup != null)
        {
            canGroup.DOFade(0, HIDE_TIME).OnComplete(() =>
            {
                if (callback != null)
                {
                    callback();
                }
                // Alpha returns to 1 after the callback, so the frame is visible again when next
                // shown.
                canGroup.alpha = 1;
            });
        }
        else
        {
            // Without a CanvasGroup there is no fade, and the callback runs at once.
            if (callback != null)
            {
                callback();
            }
        }
    }
}
