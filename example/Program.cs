// The host: plays Unity's part. It registers each page's prefab, puts Main on a new object and reads
// one command a line from standard input, with a frame before and after each (saved data, `pref`,
// is written without a frame, so that it can be given before the game starts).
using System;
using System.Collections.Generic;
using System.Globalization;
using FruitGarden;
using TinyTeam.UI;
using UnityEngine;
using UnityEngine.UI;

// Resources.Load of a page name calls the builder registered here, so each load makes a fresh,
// active tree of just the named objects and components that page's code looks up, and keeps its
// root in roots for look. Main stays idle until a frame runs: its Start, on the first frame, adds
// the managers and shows GameMainPage, whose load builds the main tree.
List<GameObject> roots = new List<GameObject>();

Register("GameMainPage", MainPage);
Register("GamePausePage", PausePage);
Register("SettingsPage", root => Label(root, "Title", "Settings"));
Register("SmallLevelPage", root => Label(root, "Title", "Levels"));
new GameObject("Main").AddComponent<Main>();

string line;
while ((line = Console.ReadLine()) != null)
{
    Console.WriteLine("> " + line);
    // Split(' ', 3) keeps spaces in the third word: "pref Title big red" stores "big red" under
    // Title, and "send X a b" sends the body "a b".
    string[] words = line.Trim().Split(' ', 3);
    if (words[0] == "pref")
    {
        PlayerPrefs.SetString(words[1], words[2]);
        continue;
    }
    // Run(0) runs exactly one frame, since its loop tests the clock only after a frame; ahead of
    // the first command that frame runs Main.Start.
    Engine.Run(0);
    switch (words[0])
    {
        case "click":
            // The path is the trimmed line after "click ", not words[1], so names with spaces such
            // as Scroll View work; Find only gives objects whose whole chain is active, and a
            // disabled button counts as none.
            Button button = GameObject.Find(line.Trim().Substring(6))?.GetComponent<Button>();
            if (button != null && button.interactable)
            {
                button.onClick.Invoke();
            }
            else
            {
                Console.WriteLine("no button to click there");
            }
            break;
        case "back":
            // The key stays set into the frame after this command, where Main.Update sends
            // ON_BACK_PRESS before the frame loop clears it, so one back is one press.
            Input.keyDown = KeyCode.Escape;
            break;
        case "pause":
            TTUIPage.ShowPage<GamePausePage>();
            break;
        case "send":
            string body = words.Length > 2 ? words[2] : null;
            // Only the exact words true and false become a bool; other text stays a string, and
            // with no third word the body is null.
            AppFacade.Instance.SendMessageCommand(words[1], body == "true" || body == "false" ? bool.Parse(body) : body);
            break;
        case "ad":
            ADState.Load(words[1]);
            break;
        case "wait":
            // InvariantCulture reads "0.5" the same under every locale; frames then run about 10
            // ms apart until that much real time has passed.
            Engine.Run(double.Parse(words[1], CultureInfo.InvariantCulture));
            break;
        case "look":
            roots.ForEach(root => Look(root.transform, root.name));
            break;
        default:
            Console.WriteLine("commands: click PATH, back, pause, send NAME [BODY], ad PLACEMENT, pref KEY VALUE, wait SECONDS, look");
            break;
    }
    Engine.Run(0);
}

void Look(Transform node, string path)
{
    if (!node.gameObject.activeSelf)
    {
        return;
    }
    Text text = node.GetComponent<Text>();
    Button button = node.GetComponent<Button>();
    Image image = node.GetComponent<Image>();
    if (text != null)
    {
        Console.WriteLine(path + ": " + text.text);
    }
    if (button != null && !button.interactable)
    {
        Console.WriteLine(path + ": (disabled)");
    }
    if (image != null && image.sprite != null)
    {
        Console.WriteLine(path + ": [" + image.sprite.name + "]");
    }
    foreach (Transform child in node)
    {
        Look(child, path + "/" + child.gameObject.name);
    }
}

void Register(string page, Action<Transform> build)
{
    // The builder runs on every Load of the name, so loading a page twice adds a second tree to
    // roots and look prints both.
    Resources.Register(page, () =>
    {
        GameObject root = new GameObject(page);
        build(root.transform);
        roots.Add(root);
        return root;
    });
}

// The prefabs: just the objects that each page's code finds, with their components.
void MainPage(Transform root)
{
    root.gameObject.AddComponent<HeadImage>().sprites = new[] { Sprite("head0"), Sprite("head1"), Sprite("head2"), Sprite("head3") };
    ButtonAt(root, "TopBarPage/Frame/Button-coins", "");
    ButtonAt(root, "TopBarPage/Frame/Button-settings", "Settings");
    Label(root, "TopBarPage/Frame/Button-stars/Text", "");

    Add<SliderControl>(root, "MiddlePanel");
    const string rank = "MiddlePanel/Pages/Rank/";
    ButtonAt(root, rank + "UnConnection/Button-connect", "Connect");
    Label(root, rank + "UnConnection/loading", "Loading");
    Row(root, rank + "PlayerRankItem");
    Add<RefreshableScrollRect>(root, rank + "Scroll View");
    Add<LoopScrollView>(root, rank + "Scroll View");
    // LoopScrollView.Data fills these five rows, found below Scroll View, but not PlayerRankItem,
    // which lies outside it, so at most five entries show.
    for (int i = 1; i <= 5; i++)
    {
        Row(root, rank + "Scroll View/Viewport/Content/Item" + i);
    }

    for (int i = 0; i < 3; i++)
    {
        // Tiles cover levels 1–20, 21–40 and 41–60: for i = 2, fromLevel is 41 and toLevel 60,
        // matching InitScript.MaxLevel.
        BigLevel tile = Add<BigLevel>(root, "MiddlePanel/Pages/Home/Scroll View/Viewport/Content/BigLevel" + (i + 1));
        tile.fromLevel = i * 20 + 1;
        tile.toLevel = i * 20 + 20;
        Label(tile.transform, "Lock", "Locked");
        Label(tile.transform, "Stars", "");
    }

    const string video = "MiddlePanel/Pages/Video/Frame/";
    ButtonAt(root, video + "Button-watch", "Watch");
    Label(root, video + "Button-remain/Text", "");
    Label(root, video + "remainTimes", "");
    Label(root, video + "content/Text", "");
}

void PausePage(Transform root)
{
    root.gameObject.AddComponent<CanvasGroup>();
    foreach (string frame in new[] { "Frame/", "Frame-ads/" })
    {
        ButtonAt(root, frame + "Button-Restart", "Resume");
        ButtonAt(root, frame + "Buttons/Button-Retry", "Retry");
        ButtonAt(root, frame + "Buttons/Button-Menu", "Menu");
        ButtonAt(root, frame + "Buttons/Button-Sound", "Sound on");
        ButtonAt(root, frame + "Buttons/Button-Sound-mute", "Sound off");
        ButtonAt(root, frame + "Buttons/Button-Music", "Music on");
        ButtonAt(root, frame + "Buttons/Button-Music-mute", "Music off");
    }
}

void Row(Transform root, string path)
{
    Add<RankItem>(root, path);
    Label(root, path + "/Rank", "");
    Label(root, path + "/Name", "");
    Label(root, path + "/Score", "");
    Add<Image>(root, path + "/Head");
}

void ButtonAt(Transform root, string path, string label)
{
    Add<Button>(root, path);
    Label(root, path + "/Text", label);
}

void Label(Transform root, string path, string text)
{
    Add<Text>(root, path).text = text;
}

// Adds the component to the object at the path, making the objects along it that are not there yet.
T Add<T>(Transform root, string path) where T : Component, new()
{
    Transform node = root;
    foreach (string name in path.Split('/'))
    {
        // A child with that name is reused, so paths with a shared prefix grow one branch rather
        // than duplicates.
        Transform next = node.Find(name);
        if (next == null)
        {
            next = new GameObject(name).transform;
            next.SetParent(node);
        }
        node = next;
    }
    return node.gameObject.AddComponent<T>();
}

Sprite Sprite(string name)
{
    return new Sprite { name = name };
}
