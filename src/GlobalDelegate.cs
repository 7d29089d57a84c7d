using System;
using TinyTeam.UI;

/// <summary>The hooks that pages raise and other parts subscribe to.</summary>
public static class GlobalDelegate
{
    public static Action OnButtonClick = delegate { };
    public static Action<TTUIPage> OnPageShow = delegate { };
    public static Action<TTUIPage> OnPageHide = delegate { };
}
