/*
 * Does the engine's part: builds the game's scene (or the text scene) in code from the classes in
 * src/, fills their Inspector fields and wires the buttons as the scene would, runs frames, takes a
 * player's commands and prints what shows.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using TMPro;
using TMPro.Examples;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// Builds an object tree in code for the game or the text scene, fills each component's public
/// fields and adds persistent click and end-edit listeners, so the src classes get the references
/// they expect. Build and BuildText begin with Engine.Reset and make their roots inactive,
/// switching them on only at the end, once every field is set. Run, Click and Wait then drive the
/// tree: commands invoke the listeners of active buttons and input fields, and Wait advances Engine
/// frames. Screen walks the active objects depth first and prints one indented line each, adding
/// text, font, sprite, colour and layout only when they differ from the defaults.
/// </summary>
public static class Scene
{
    /// <summary>
    /// Deck names in shop order: their count sets how many deck buttons, titles, locks and select
    /// buttons Build makes, and each name is the localization key of its deck's title.
    /// </summary>
    public static readonly string[] Decks = { "classic", "logic", "maths", "words", "science", "history", "nature", "mystery" };
    /// <summary>
    /// The font that Text gives every label; Print names a text's font only when it is set and
    /// differs from this one.
    /// </summary>
    static TMP_FontAsset normal;

    public static void Build()
    {
        Engine.Reset();
        normal = new TMP_FontAsset { name = "normal" };
        var localization = Make("Localization", null, false);
        var lm = localization.AddComponent<LocalizationManager>();
        lm.normal = normal;
        lm.chinois = new TMP_FontAsset { name = "chinois" };
        var ads = Make("Ads", null, false);
        var pub = ads.AddComponent<PubPatron>();
        var canvas = Make("Canvas", null, false);
        canvas.AddComponent<Canvas>();
        // Never activated, so Print skips Warning and EnigmeCard under it; the game panel, Quit
        // and the share scripts reach them only through the fields set below.
        var prefabs = Make("Prefabs", null, false);

        var intro = Make("Intro", canvas);
        var start = intro.AddComponent<StartMenu>();
        // The whole intro is one button, so the command click Intro invokes StartMenu.OnClick.
        intro.AddComponent<Button>().onClick.AddPersistentListener(start.OnClick);
        Make("Spinner", intro).AddComponent<rotate>();
        Make("BannerSpace", canvas).AddComponent<sizer>();

        var menu = Make("Menu", canvas, false);
        var mm = menu.AddComponent<MainMenu>();
        start.menu = menu;
        mm.right = Btn("Right", menu, mm.GoRight);
        mm.left = Btn("Left", menu, mm.GoLeft);

        var decks = Make("Decks", menu, false);
        var shop = decks.AddComponent<Shop>();
        shop.decks = new List<Button>();
        shop.deck2 = new List<Image>();
        shop.keysofdecks = new List<LocalizedText>();
        shop.mains = new List<Button>();
        // Each deck gets a button with a localized title and a lock image beneath it, plus a
        // separate select button beside it under Decks; decks, keysofdecks, deck2 and mains stay
        // index-aligned with Decks.
        for (int d = 0; d < Decks.Length; d++)
        {
            var deck = Btn("Deck" + d, decks);
            shop.decks.Add(deck);
            shop.keysofdecks.Add(Localized("Deck" + d + "Title", deck.gameObject, Decks[d]));
            shop.deck2.Add(Make("Deck" + d + "Lock", deck.gameObject).AddComponent<Image>());
            shop.mains.Add(Btn("Select" + d, decks));
        }
        shop.notbought = Sprite("notbought");
        shop.bought = Sprite("bought");
        shop.selected = Sprite("selected");
        // One shop instance is shared: ads, the main menu, the team settings and the game panel
        // all hold it.
        pub.sp = shop;
        mm.sp = shop;

        var teams = Make("Teams", menu, false);
        var param = teams.AddComponent<Parameters>();
        mm.param = param;
        param.sp = shop;
        param.nbjoueurtxt = Localized("TeamCount", teams, "accueil_4eq");
        var list = Make("TeamList", teams);
        param.InputFields = new List<TMP_InputField>();
        param.Teams = new List<string>();
        // Four team rows; the copy j gives each listener its own index, since a lambda over k
        // would share the loop variable and see 4 after the loop.
        for (int k = 0; k < 4; k++)
        {
            var field = Make("Team" + k, Make("Row" + k, list)).AddComponent<TMP_InputField>();
            // The field keeps no text of its own: TMP_InputField.text reads and writes this child
            // label.
            field.textComponent = Text("Text", field.gameObject);
            int j = k;
            field.onEndEdit.AddPersistentListener(() => mm.OnEnter(j));
            param.InputFields.Add(field);
        }
        // nbp starts at 3: four teams, so there is no room for another.
        param.plus = Btn("Plus", teams, null, false);
        param.moins = Btn("Minus", teams);
        param.BossPart = Make("BossPart", teams);
        param.Boss = new List<Button> { Labelled("BestBoss", param.BossPart), Labelled("BossNoPlay", param.BossPart) };
        param.endtext = Localized("EndText", teams, "accueil_4eq_bestboss_texte");

        var packs = Make("Packs", menu, false);
        var dp = packs.AddComponent<DeckPanel>();
        param.dp = dp;
        dp.mains = new List<Button>();
        dp.imgs = new List<Image>();
        // Packs are numbered 1 to 5 in their names but sit at indexes 0 to 4 in mains and imgs,
        // hence p - 1.
        for (int p = 1; p <= 5; p++)
        {
            dp.mains.Add(Btn("Pack" + p, packs));
            dp.imgs.Add(Make("Pack" + p + "State", dp.mains[p - 1].gameObject).AddComponent<Image>());
        }
        dp.notplayed = Sprite("notplayed");
        dp.played = Sprite("played");
        dp.started = Sprite("started");
        dp.selected = Sprite("selected");
        dp.notselected = Sprite("notselected");
        // The parts in this order, decks, teams, packs, are the indexes MainMenu sees in Parts.
        mm.Parts = new List<GameObject> { decks, teams, packs };

        var flag = Btn("Flag", menu, mm.Show);
        Make("FlagImage", flag.gameObject).AddComponent<Image>();
        // Anchors x from 1 to 2 place the language panel one full width to the right of its
        // parent, and Print shows them because they differ from (0,0)-(1,1).
        var languages = Make("Languages", menu);
        ((RectTransform)languages.transform).anchorMin = new Vector2(1, 0);
        ((RectTransform)languages.transform).anchorMax = new Vector2(2, 1);
        mm.panel = languages;
        var lang = languages.AddComponent<LaguageManager>();
        lang.main = flag;
        // Each language code gives a button Lang_code with a child flag image using sprite
        // flag_code, so buts follows langs by index.
        lang.langs = new List<string> { "fr", "en", "es", "pt", "ma" };
        lang.buts = new List<Button>();
        foreach (string l in lang.langs)
        {
            lang.buts.Add(Btn("Lang_" + l, languages));
            Make("Flag_" + l, lang.buts.Last().gameObject).AddComponent<Image>().sprite = Sprite("flag_" + l);
        }
        Btn("CloseLanguages", languages, mm.Hide);

        var credits = Make("Credits", menu);
        // Link adds the script to the button's own object and wires that script's OnClick, so each
        // credit link is one object holding button, image and script.
        Link("Store", credits, g => g.AddComponent<GoToUrl>().OnClick);
        Link("FacebookGC", credits, g => g.AddComponent<GoToUrlfacebookGC>().OnClick);
        Link("TwitterGC", credits, g => g.AddComponent<GoToUrltwitterGC>().OnClick);
        Link("FacebookTerra", credits, g => g.AddComponent<GoToUrlfacebookTerra>().OnClick);
        Link("TwitterTerra", credits, g => g.AddComponent<GoToUrltwitterTerra>().OnClick);
        Link("FacebookZennora", credits, g => g.AddComponent<GoToUrlfacebookZennora>().OnClick);
        Link("TwitterZennora", credits, g => g.AddComponent<GoToUrltwitterZennora>().OnClick);
        Link("Reset", credits, g => g.AddComponent<Dpp>().DeletePP);
        // CloseCredits calls DoDestroy of a Destroy script added to the Credits object itself.
        Btn("CloseCredits", credits, credits.AddComponent<Destroy>().DoDestroy);

        var game = Make("Game", canvas, false);
        var gp = game.AddComponent<GamePanel>();
        var skin = game.AddComponent<Skin>();
        var quit = game.AddComponent<Quit>();
        var minSize = game.AddComponent<MinSize>();
        mm.gp = gp;
        gp.sp = shop;
        gp.skin = skin;
        quit.gp = gp;
        gp.toptxt = Text("Top", game);
        gp.BulleTxt = Text("Bulle", game);
        gp.number = Text("Number", game);
        gp.trait1 = Make("Trait1", game);
        gp.trait2 = Make("Trait2", game);
        gp.main = Make("Main", game);
        skin.allskin = new List<Image> { gp.main.AddComponent<Image>() };
        skin.texts = new List<TextMeshProUGUI> { gp.toptxt };
        // Scroll returns its Content object, so the question label ends up at
        // QuestionScroll/Viewport/Content.
        gp.question = Text("Question", Scroll("QuestionScroll", gp.main));
        gp.lc = Labelled("Answer", gp.main);
        gp.lc2 = Labelled("Hint", gp.main);
        gp.lc3 = Labelled("Next", gp.main, gp.GoNext);
        minSize.tmp = new List<TextMeshProUGUI>();
        minSize.tmpesclave = new List<TextMeshProUGUI>();
        // minSize.tmp takes the label of each of the three buttons in the order Answer, Hint,
        // Next; tmpesclave stays empty.
        foreach (Button b in new[] { gp.lc, gp.lc2, gp.lc3 })
        {
            minSize.tmp.Add(b.GetComponentInChildren<TextMeshProUGUI>());
        }
        // The labels' sizes as laid out; MinSize brings them to the smallest.
        minSize.tmp[1].fontSize = 30;
        Btn("Back", gp.main, gp.GoBefore);
        Btn("QuitGame", gp.main, quit.ShowPanel);
        // rankbutton and share hold GameObjects, not buttons; Share starts inactive.
        gp.rankbutton = Btn("RankButton", gp.main, gp.ActiveRank).gameObject;
        var share = Btn("Share", gp.main, null, false);
        gp.share = share.gameObject;

        gp.ToHide = new List<GameObject>();
        gp.Amasquer = new List<RectTransform>();
        var texts = new List<TextMeshProUGUI>();
        // Three panels, Answer, Hint1 and Hint2, each a button with scrolled text, a close button
        // and an arrow; index i of ToHide, Amasquer and texts refers to the same panel.
        foreach (string name in new[] { "Answer", "Hint1", "Hint2" })
        {
            var panel = Btn(name + "Panel", game, null, false).gameObject;
            // panel is declared inside the loop body, so each lambda holds its own panel.
            panel.GetComponent<Button>().onClick.AddPersistentListener(() => gp.Show(panel));
            texts.Add(Text(name + "Text", Scroll(name + "Scroll", panel)));
            Btn("Close" + name + "Panel", panel, () => gp.Hide(panel));
            var turner = Make("Arrow", panel).AddComponent<Turner>();
            turner.trans1 = (RectTransform)panel.transform;
            turner.trans2 = (RectTransform)turner.transform;
            // The panel's anchors run from -0.9 to -0.2 in y, below the bottom of Game; Amasquer
            // keeps this same RectTransform.
            turner.trans1.anchorMin = new Vector2(0, -0.9f);
            turner.trans1.anchorMax = new Vector2(1, -0.2f);
            gp.ToHide.Add(panel);
            gp.Amasquer.Add(turner.trans1);
        }
        // Clicking the answer panel both shows it and activates Share.
        gp.ToHide[0].GetComponent<Button>().onClick.AddPersistentListener(() => share.gameObject.SetActive(true));
        gp.reponse = texts[0];
        gp.indice1 = texts[1];
        gp.indice2 = texts[2];

        // PickWinner and Ranking start inactive and carry a Button with no listener.
        gp.pickWinner = Make("PickWinner", game, false);
        var cw = gp.pickWinner.AddComponent<ChooseWinner>();
        gp.pickWinner.AddComponent<Button>();
        gp.questionvote = Text("QuestionVote", gp.pickWinner);
        var rankObject = Make("Ranking", game, false);
        gp.rank = rankObject.AddComponent<Ranking>();
        rankObject.AddComponent<Button>();
        cw.Children = new List<GameObject>();
        cw.Buttons = new List<Button>();
        cw.Grenouilles = new List<Image>();
        cw.teamnames = new List<TextMeshProUGUI>();
        gp.rank.Children = new List<GameObject>();
        gp.rank.Texts = new List<TextMeshProUGUI>();
        gp.rank.Grenouilles = new List<Image>();
        gp.rank.teamnames = new List<TextMeshProUGUI>();
        // Four rows in each, so index k of every list in ChooseWinner and Ranking refers to row k.
        for (int k = 0; k < 4; k++)
        {
            var row = Make("Winner" + k, gp.pickWinner);
            cw.Children.Add(row);
            cw.Buttons.Add(Btn("Pick" + k, row));
            cw.Grenouilles.Add(Make("Frog" + k, row).AddComponent<Image>());
            cw.teamnames.Add(Text("Name" + k, row));
            row = Make("Rank" + k, rankObject);
            gp.rank.Children.Add(row);
            gp.rank.Texts.Add(Text("Score" + k, row));
            gp.rank.Grenouilles.Add(Make("RankFrog" + k, row).AddComponent<Image>());
            gp.rank.teamnames.Add(Text("RankName" + k, row));
        }
        var rankShare = Btn("RankShare", rankObject);
        gp.rank.share = rankShare.gameObject;
        // Six frog sprites, frog0 to frog5.
        gp.grenouilles = Enumerable.Range(0, 6).Select(i => Sprite("frog" + i)).ToList();

        // A Message label and three labelled buttons, Button0 to Button2; the game panel and Quit
        // share this one object.
        var warning = Make("Warning", prefabs);
        Text("Message", warning);
        for (int b = 0; b < 3; b++)
        {
            Labelled("Button" + b, warning);
        }
        gp.warning = warning;
        quit.warning = warning;
        var card = Make("EnigmeCard", prefabs).AddComponent<SharePanel>();
        card.titre = Text("CardTitle", card.gameObject);
        card.stitre = Text("CardSubtitle", card.gameObject);
        card.enigme = Text("CardRiddle", card.gameObject);
        card.photopack = Make("CardPhoto", card.gameObject).AddComponent<Image>();
        // Eight pack sprites, pack0 to pack7, as many as Decks.
        card.sprites = Enumerable.Range(0, 8).Select(i => Sprite("pack" + i)).ToList();
        // Each share button gets a ShareScript acting on its own button; only the game panel's
        // Share has shareenigme true, and both point to the same card.
        foreach (Button b in new[] { share, rankShare })
        {
            var script = b.gameObject.AddComponent<ShareScript>();
            script.Shareinsta = b;
            script.shareenigme = b == share;
            script.enigmeprefab = card.gameObject;
        }

        // Switched on only after every field is set, localization first, then ads, then the
        // canvas.
        localization.SetActive(true);
        ads.SetActive(true);
        canvas.SetActive(true);
    }

    /// <summary>The text scene: TEXT shaped in a label and a 3D text, and both kinds of spawned texts.</summary>
    public static void BuildText(string text)
    {
        Engine.Reset();
        normal = new TMP_FontAsset { name = "normal" };
        var canvas = Make("Canvas", null, false);
        canvas.AddComponent<Canvas>();
        // Each fix script sits on the object whose text it is given: a TextMeshProUGUI label here,
        // a TextMesh on the next line.
        Text("ArabicLabel", canvas).gameObject.AddComponent<FixGUITextCS>().text = text;
        Make("Arabic3d", canvas).AddComponent<TextMesh>().gameObject.AddComponent<Fix3dTextCS>().text = text;
        var benchmark = Make("Benchmark", canvas).AddComponent<Benchmark03>();
        var legacy = Make("BenchmarkLegacy", canvas).AddComponent<Benchmark03>();
        // Two NPCs each; the legacy benchmark differs only by SpawnType 1 and its Font with a
        // named material.
        benchmark.NumberOfNPC = 2;
        legacy.NumberOfNPC = 2;
        legacy.SpawnType = 1;
        legacy.TheFont = new Font { name = "legacy", material = new Material { name = "legacy" } };
        canvas.SetActive(true);
    }

    /// <summary>Runs one player's command, click NAME, type NAME TEXT or wait SECONDS, then half a second of frames.</summary>
    public static void Run(string command)
    {
        // At most three words, so the text after type NAME keeps its spaces: "type Team0 Red
        // Frogs" gives type, Team0 and "Red Frogs".
        string[] words = command.Split(' ', 3);
        // Any exception, such as a missing word or a bad number, is logged and the half second of
        // frames still runs.
        try
        {
            if (words[0] == "click")
            {
                Click(words[1]);
            }
            else if (words[0] == "type" && Active<TMP_InputField>(words[1]) is TMP_InputField field)
            {
                // A type command with no text empties the field; onEndEdit then runs as if the
                // player had confirmed the entry.
                field.text = words.Length > 2 ? words[2] : string.Empty;
                field.onEndEdit.Invoke();
            }
            else if (words[0] == "wait")
            {
                // Invariant culture, so wait 0.5 parses the same under any LANG.
                Wait(float.Parse(words[1], CultureInfo.InvariantCulture));
            }
        }
        catch (Exception e)
        {
            Debug.Log(e);
        }
        Wait(0.5f);
    }

    /// <summary>Clicks the active button NAME, with no frame after it.</summary>
    public static void Click(string name)
    {
        // When Active finds nothing it has already printed a line, and ?. skips the click.
        Active<Button>(name)?.onClick.Invoke();
    }

    public static void Wait(float seconds)
    {
        // Frames run until the summed steps reach the time asked: with a step of 0.25, Wait(0.5)
        // runs frames at t = 0 and 0.25, two in all; zero or negative seconds run none.
        for (float t = 0; t < seconds; t += Engine.Step)
        {
            Engine.Frame();
        }
    }

    /// <summary>The first object of that name, active or not, depth first.</summary>
    public static GameObject Find(string name)
    {
        // Lazy: the walk stops at the first match without visiting the rest of the tree.
        return Engine.Roots.SelectMany(All).FirstOrDefault(g => g.name == name);
    }

    public static string Screen()
    {
        var screen = new StringBuilder();
        foreach (GameObject root in Engine.Roots)
        {
            Print(root, 0, screen);
        }
        return screen.ToString();
    }

    static void Print(GameObject go, int depth, StringBuilder screen)
    {
        // An inactive object hides its whole subtree, so its children are not visited.
        if (!go.activeInHierarchy)
        {
            return;
        }
        screen.Append(new string(' ', 2 * depth)).Append(go.name);
        var text = go.GetComponent<TMP_Text>();
        if (text != null && text.enabled)
        {
            // Newlines print as \n so each object stays on one line; the font is named only when
            // set and not the normal font, and the colour only when not white.
            screen.Append(" \"" + text.text?.Replace("\n", "\\n") + "\"" + (text.font != null && text.font != normal ? " " + text.font.name : "") + Colour(text.color));
        }
        var mesh = go.GetComponent<TextMesh>();
        if (mesh != null)
        {
            screen.Append(" \"" + mesh.text + "\"" + Colour(mesh.color));
        }
        var image = go.GetComponent<Image>();
        if (image != null && image.enabled)
        {
            screen.Append((image.sprite != null ? " " + image.sprite.name : "") + Colour(image.color));
        }
        // Every printed object must have a RectTransform, or this cast throws.
        var rect = (RectTransform)go.transform;
        if (rect.localEulerAngles.z != 0)
        {
            screen.Append(" z=" + rect.localEulerAngles.z);
        }
        // Anchors print unless they are exactly (0,0)-(1,1); the language panel prints as anchors
        // (1,0)-(2,1).
        if (rect.anchorMin.x != 0 || rect.anchorMin.y != 0 || rect.anchorMax.x != 1 || rect.anchorMax.y != 1)
        {
            screen.Append(" anchors " + rect.anchorMin + "-" + rect.anchorMax);
        }
        if (rect.sizeDelta.x != 0 || rect.sizeDelta.y != 0)
        {
            screen.Append(" size " + rect.sizeDelta);
        }
        screen.AppendLine();
        for (int i = 0; i < go.transform.childCount; i++)
        {
            Print(go.transform.GetChild(i).gameObject, depth + 1, screen);
        }
    }

    static string Colour(Color c)
    {
        // Only exact opaque white prints nothing; a translucent white still prints its RGBA value.
        return c.r == 1 && c.g == 1 && c.b == 1 && c.a == 1 ? "" : " " + c;
    }

    static IEnumerable<GameObject> All(GameObject go)
    {
        return new[] { go }.Concat(Enumerable.Range(0, go.transform.childCount).SelectMany(i => All(go.transform.GetChild(i).gameObject)));
    }

    static T Active<T>(string name) where T : Component
    {
        // The first component of type T, among those FindObjectsOfType returns, whose object has
        // that name; of two with the same name, the one listed first wins.
        T found = UnityEngine.Object.FindObjectsOfType<T>().FirstOrDefault(c => c.name == name);
        if (found == null)
        {
            Console.WriteLine("There is no active " + typeof(T).Name + " " + name);
        }
        return found;
    }

    static GameObject Make(string name, GameObject parent, bool active = true)
    {
        var go = new GameObject(name);
        go.SetActive(active);
        // A null parent leaves the object a root.
        go.transform.SetParent(parent?.transform);
        return go;
    }

    /// <summary>
    /// Sprites carry only a name, which is what Print shows.
    /// </summary>
    static Sprite Sprite(string name)
    {
        return new Sprite { name = name };
    }

    static TextMeshProUGUI Text(string name, GameObject parent)
    {
        var text = Make(name, parent).AddComponent<TextMeshProUGUI>();
        text.font = normal;
        return text;
    }

    static LocalizedText Localized(string name, GameObject parent, string key)
    {
        // The localization component sits on the same object as the label whose key it holds.
        var text = Text(name, parent).gameObject.AddComponent<LocalizedText>();
        text.key = key;
        return text;
    }

    static Button Btn(string name, GameObject parent, UnityAction wiring = null, bool active = true)
    {
        // Every button also gets an Image on its own object.
        var button = Make(name, parent, active).AddComponent<Button>();
        button.gameObject.AddComponent<Image>();
        if (wiring != null)
        {
            button.onClick.AddPersistentListener(wiring);
        }
        return button;
    }

    static void Link(string name, GameObject parent, Func<GameObject, UnityAction> script)
    {
        var button = Btn(name, parent);
        button.onClick.AddPersistentListener(script(button.gameObject));
    }

    static Button Labelled(string name, GameObject parent, UnityAction wiring = null)
    {
        var button = Btn(name, parent, wiring);
        // The label is a child named Label, which is what GetComponentInChildren finds for
        // MinSize.
        Text("Label", button.gameObject);
        return button;
    }

    static GameObject Scroll(string name, GameObject parent)
    {
        // Builds name/Viewport/Content, points the ScrollRect's content at Content and returns
        // Content for the text to go in; ScrollEnable sits on the ScrollRect's object.
        var scroll = Make(name, parent).AddComponent<ScrollRect>();
        scroll.gameObject.AddComponent<ScrollEnable>();
        var content = Make("Content", Make("Viewport", scroll.gameObject));
        scroll.content = (RectTransform)content.transform;
        return content;
    }
}
