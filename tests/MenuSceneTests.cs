using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;
using static UnityEngine.PlayerLoop;
using static Xunit.Assert;
using Object = UnityEngine.Object;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test plays the example's scene through the stand-in player loop.
public class MenuSceneTests {
    public MenuSceneTests() => Load();

    static void Load(Action beforeStart = null) {
        Reset();
        beforeStart?.Invoke();
        Scene.Build();
        Frame();
    }

    static Account Account => Account.instance;
    static MenuManager menu => MenuManager.instance;
    static TopBar top => TopBar.instance;
    static T Find<T>(string name) where T : Object => Object.FindObjectsOfType(typeof(T)).Cast<T>().First(o => o.name == name);
    static string Shown(string name) => Find<Text>(name).text;
    static bool Active(Component c) => c.gameObject.activeSelf;

    static string Printed(Action action) {
        var output = new StringWriter();
        Console.SetOut(output);
        action();
        return output.ToString();
    }

    static void Touch(float y, float dx, float dy, bool frame = true) {
        Input.touches.Clear();
        Input.touches.Add(new Touch { position = new Vector2(600, y), deltaPosition = new Vector2(dx, dy), phase = TouchPhase.Moved });
        if(frame) Frame();
    }

    static void Buy(UnibillMenuItem item) {
        item.OnClick();
        Unibiller.onPurchaseCompleteEvent(new PurchaseEvent()); // the store's answer
    }

    [Fact]
    public void TopBarShowsTheAccount() {
        Equal(new[] { "25,000", "120", "1,500", "Level 3", "B License" },
            new[] { "Soft Currency", "Hard Currency", "Fuel", "Level", "License" }.Select(Shown));
        Equal((450f, 320f), (top.LevelFill.maxValue, top.LevelFill.value));
        Account.SoundMuted = 1;
        top.gameObject.SetActive(false);
        top.gameObject.SetActive(true);
        True(top.MuteMusic.isOn);
    }
}
