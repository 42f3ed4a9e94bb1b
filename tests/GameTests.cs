using System;
using System.IO;
using System.Linq;
using ArabicSupport;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The scene builds on the engine stand-in, which is static: one test at a time, each on a new scene.
public class GameTests
{
    readonly StringWriter output = new StringWriter();

    public GameTests()
    {
        // Keeps data written under the XDG data directory inside a temporary folder for the test
        // run.
        Environment.SetEnvironmentVariable("XDG_DATA_HOME", Path.Combine(Path.GetTempPath(), "riddle-game-tests"));
        Environment.SetEnvironmentVariable("LANG", "en_US.UTF-8");
        Application.platform = RuntimePlatform.LinuxPlayer;
        // Every test begins with no saved names, language or progress. Within one test, values
        // survive later Start calls, which the restart and payment checks rely on.
        PlayerPrefs.DeleteAll();
        Console.SetOut(output);
    }

    /// <summary>
    /// Builds the scene and lets one second pass. With menu true, clicking Intro skips the intro,
    /// which otherwise hands over by itself after five seconds.
    /// </summary>
    static void Start(bool menu = true)
    {
        Scene.Build();
        Scene.Wait(1);
        if (menu)
        {
            Run("click Intro");
        }
    }

    static void Run(params string[] commands)
    {
        foreach (string command in commands)
        {
            Scene.Run(command);
        }
    }

    static void Solo()
    {
        // Begins from the menu. Right opens the team page, three Minus clicks take the default
        // four teams down to one, and two more Right clicks pass the packs page into the game.
        Run("click Right", "click Minus", "click Minus", "click Minus", "click Right", "click Right");
    }

    static void Win(int team)
    {
        // Two Answer clicks reach the vote, Pick chooses the team, and PickWinner scores it and
        // moves to the next riddle. This is the path when every team plays; a boss game needs a
        // third Answer.
        Run("click Answer", "click Answer", "click Pick" + team, "click PickWinner");
    }

    static void Pay()
    {
        // Marks the deck at index 1 of Scene.Decks as bought. The hint and ad tests treat this as
        // the paid state.
        PlayerPrefs.SetInt("bought" + Scene.Decks[1], 1);
    }

    static bool Shown(string name)
    {
        // A name that Scene.Find does not resolve counts as hidden instead of failing, which lets
        // tests check for destroyed objects.
        return Scene.Find(name)?.activeInHierarchy == true;
    }

    static TMP_Text Text(string name)
    {
        // Searches the named object and its active children, so a button's label can be read by
        // the button's name.
        return Scene.Find(name).GetComponentInChildren<TMP_Text>();
    }

    static Image Picture(string name)
    {
        return Scene.Find(name).GetComponent<Image>();
    }

    // The sprites of the objects named by pattern, with # replaced by each number.
    static string Sprites(string pattern, params int[] numbers)
    {
        // For example, Sprites("Select#", 0, 2) gives the sprite names of Select0 and Select2
        // separated by a space, such as "selected bought".
        return string.Join(" ", numbers.Select(n => Picture(pattern.Replace("#", n.ToString())).sprite.name));
    }

    static RectTransform Rect(string name)
    {
        return (RectTransform)Scene.Find(name).transform;
    }

    static string Anchors(string name)
    {
        // Gives text such as "(0,0)-(1,1)", the form the tests compare against.
        return Rect(name).anchorMin + "-" + Rect(name).anchorMax;
    }

    // Over a second and a half of frames, the arrow never moves more than 90 degrees around the
    // circle in one frame.
    static void ArrowTurnsSmoothly()
    {
        // 24 frames at 1/16 of a second each.
        for (int f = 0; f < 24; f++)
        {
            float before = Rect("Arrow").localEulerAngles.z;
            Scene.Wait(Engine.Step);
            // Adding 540 and taking the remainder turns a change of d degrees into d + 180 wrapped
            // into 0 to 360, so the range 90 to 270 allows d from -90 to 90 in either direction.
            // For example, going from 350 to 10 gives (10 - 350 + 540) % 360 = 200, which is a
            // turn of 20.
            Assert.InRange((Rect("Arrow").localEulerAngles.z - before + 540) % 360, 90, 270);
        }
    }

    [Fact]
    public void TheIntroHandsOverWhenClickedOrAfterFiveSeconds()
    {
        // Start already waited one second, so after wait 3 four seconds have passed and the intro
        // still shows. One more second reaches the five-second handover.
        Start(false);
        Run("wait 3");
        Assert.True(Shown("Intro"));
        Run("wait 1");
        Assert.True(Shown("Menu") && !Shown("Intro"));
        // A second Start in the same test clicks Intro straight away, handing over without the
        // wait.
        Start();
        Assert.True(Shown("Menu") && !Shown("Intro"));
    }

    [Fact]
    public void OnFirstStartTheTeamsAreNamedInTheSystemLanguage()
    {
        // Set before Start because the constructor cleared PlayerPrefs, so this Start counts as
        // the first one and names the teams in French.
        Environment.SetEnvironmentVariable("LANG", "fr_FR.UTF-8");
        Start();
        Run("click Right");
        Assert.Equal(new[] { "Équipe 1", "Équipe 2", "Équipe 3", "Équipe 4" }, Enumerable.Range(0, 4).Select(k => Text("Team" + k).text));
    }

    [Fact]
    public void RightAndLeftMoveThroughDecksTeamsAndPacks()
    {
        Start();
        // The first page has no Left button; it appears once there is a page to go back to.
        Assert.True(Shown("Decks") && !Shown("Left"));
        Run("click Right");
        Assert.True(Shown("Teams") && !Shown("Decks") && Shown("Left"));
        Run("click Right");
        Assert.True(Shown("Packs") && !Shown("Teams"));
        Run("click Left");
        Assert.True(Shown("Teams") && !Shown("Packs"));
        // From Teams, two Right clicks pass Packs and enter the game.
        Run("click Right", "click Right");
        Assert.True(Shown("Game"));
    }

    [Fact]
    public void TheChosenDeckAloneIsSelectedAndTheGameUsesItsRiddles()
    {
        Start();
        Run("click Select2");
        // Four decks are sampled. Clicking Select2 marks only that deck, and clicking Deck3 moves
        // the selection in the same way.
        Assert.Equal("bought selected bought bought", Sprites("Select#", 0, 2, 3, 7));
        Run("click Deck3");
        Assert.Equal("bought bought selected bought", Sprites("Select#", 0, 2, 3, 7));
        // Leaving the deck page and coming back shows deck 0 selected again, so Deck3 is clicked
        // once more before playing.
        Run("click Right", "click Left");
        Assert.Equal("selected bought bought bought", Sprites("Select#", 0, 2, 3, 7));
        Run("click Deck3");
        Solo();
        // Deck 3 has no riddles here: LocalizationManager shows its own text, and the card keeps it whole.
        Assert.Equal("Localized text not found words_1_1_enigme", Text("Question").text);
        Run("click Answer");
        Scene.Click("Share");
        // With no riddles the card's subtitle stays null rather than becoming an empty string.
        Assert.Null(Text("CardSubtitle").text);
        Assert.Equal("Localized text not found words_1_1_enigme", Text("CardRiddle").text);
    }

    [Fact]
    public void PlusAndMinusSetOneToFourTeamsAndTheBossMode()
    {
        Start();
        Run("click Right");
        // With four teams Plus is hidden, since four is the most allowed, and the boss-mode part
        // is offered.
        Assert.True(Shown("BossPart") && !Shown("Plus"));
        Run("click BossNoPlay");
        // The chosen mode's button takes the highlight colour, and the other mode's button goes
        // back to white.
        Assert.Equal(new Color(248f / 255f, 113f / 255f, 61f / 255f), Picture("BossNoPlay").color);
        Assert.Equal(Color.white, Picture("BestBoss").color);
        Assert.Equal("No boss: all four teams play each riddle.", Text("EndText").text);
        Run("click Minus");
        Assert.Equal("3 teams", Text("TeamCount").text);
        // At three teams the boss part still shows, and the fourth row, Row3, hides.
        Assert.True(Shown("BossPart") && Shown("Plus") && !Shown("Row3"));
        Run("click Minus");
        // At two teams the boss choice goes away and the end text switches to the two-team rule.
        Assert.False(Shown("BossPart"));
        Assert.Equal("Both teams play each riddle; the first to find it scores.", Text("EndText").text);
        Run("click Minus");
        Assert.Equal("1 team", Text("TeamCount").text);
        // At one team both Minus and the whole team list hide. Plus then brings back two teams,
        // with Row1 shown and Row2 hidden.
        Assert.False(Shown("Minus") || Shown("TeamList"));
        Run("click Plus");
        Assert.Equal("2 teams", Text("TeamCount").text);
        Assert.True(Shown("Minus") && Shown("Row1") && !Shown("Row2"));
    }

    [Fact]
    public void ATypedNameIsKeptAfterARestartAndShowsInTheGame()
    {
        Start();
        Run("click Right", "type Team1 Alice");
        // Rebuilding the scene keeps PlayerPrefs, so the typed name is read back from storage.
        Start();
        Run("click Right");
        Assert.Equal("Alice", Text("Team1").text);
        // The two Right clicks go to Packs and then into the game, where the ranking lists the
        // same name.
        Run("click Right", "click Right", "click RankButton");
        Assert.Equal("Alice", Text("RankName1").text);
    }

    [Fact]
    public void PacksShowTheirStateAndTheSelectionMovesOnAfterAGame()
    {
        // Pack 3 is marked played before the scene is built, so its state sprite starts as played.
        PlayerPrefs.SetInt("playedclassic3", 1);
        Start();
        Run("click Right", "click Right");
        Assert.Equal("notplayed notplayed played", Sprites("Pack#State", 1, 2, 3));
        // Entering a game with pack 1 and quitting through Button1 leaves pack 1 started. Back on
        // Packs, the selection has moved on to pack 2.
        Run("click Right", "click QuitGame", "click Button1", "click Right", "click Right");
        Assert.Equal("started", Picture("Pack1State").sprite.name);
        Assert.Equal("notselected selected notselected", Sprites("Pack#", 1, 2, 5));
        Run("click Pack5");
        Assert.Equal("notselected notselected selected", Sprites("Pack#", 1, 2, 5));
        // Coming back, the selection moves down to the first pack not started.
        Run("click Left", "click Right");
        Assert.Equal("notselected selected notselected", Sprites("Pack#", 1, 2, 5));
    }

    [Fact]
    public void ASoloGamePlaysTenRiddlesThenOffersAnotherPack()
    {
        Start();
        Solo();
        // With one team the top line reads Solo game.
        Assert.Equal("Solo game", Text("Top").text);
        for (int n = 1; n <= 10; n++)
        {
            Assert.Equal(n + "/10", Text("Number").text);
            Run("click Answer");
            Assert.True(Shown("AnswerPanel"));
            // Odd-numbered riddles leave through Next and even-numbered ones through a second
            // Answer. Each way must advance, which the counter check at the top of the loop
            // confirms.
            Run(n % 2 == 0 ? "click Answer" : "click Next");
        }
        // After the tenth riddle a message offers another pack. Button0 accepts and returns to
        // Packs, with pack 1 now played.
        Assert.Equal("Play another pack?", Text("Message").text);
        Run("click Button0");
        Assert.True(Shown("Packs") && !Shown("Game") && !Shown("Message"));
        Assert.Equal("played", Picture("Pack1State").sprite.name);
    }

    [Fact]
    public void WhenAllTeamsPlayTheChosenWinnerScores()
    {
        Start();
        // Two Minus clicks leave two teams, where the boss choice is hidden and every team plays.
        Run("click Right", "click Minus", "click Minus", "click Right", "click Right");
        Assert.Equal("Every team plays", Text("Top").text);
        Run("click Answer", "click Answer");
        Assert.Equal("Which team found the answer?", Text("QuestionVote").text);
        Assert.True(Shown("Winner0") && Shown("Winner1") && !Shown("Winner2"));
        // Picking team 1 after team 0 leaves only team 1 credited. The final scores below are 9
        // for team 0, from riddles 2 to 10, and 1 for team 1, from this first riddle.
        Run("click Pick0", "click Pick1");
        Assert.Equal("frog2 frog5", Sprites("Frog#", 0, 1));
        Run("click PickWinner");
        Assert.Equal("2/10", Text("Number").text);
        for (int n = 2; n <= 10; n++)
        {
            Win(0);
        }
        Assert.True(Shown("Ranking"));
        Assert.Equal(new[] { "9", "1" }, new[] { Text("Score0").text, Text("Score1").text });
        // Closing the ranking and pressing Button2 ends the game and returns to the deck page.
        Run("click Ranking", "click Button2");
        Assert.True(Shown("Decks") && !Shown("Game") && !Shown("Left"));
    }

    [Fact]
    public void InABestBossGameTheBossSitsOutAndTheWinnerBecomesBoss()
    {
        Color[] colours = { new Color32(243, 57, 66, 255), new Color32(48, 119, 178, 255), new Color32(63, 186, 119, 255), new Color32(179, 88, 221, 255) };
        Start();
        Run("click Right", "click Right", "click Right");
        // Top reads "Team N" for the boss, so the text from index 5 onward gives N, and boss is
        // its zero-based index; for example, "Team 3" gives 2.
        int boss = int.Parse(Text("Top").text.Substring(5)) - 1;
        Assert.Equal(Text("Top").text + " is the boss: read the riddle to the other teams.", Text("Bulle").text);
        Assert.Equal(colours[boss], Picture("Main").color);
        // In the boss game three Answer clicks reach the vote, one more than when every team
        // plays, and the boss is left out of the vote.
        Run("click Answer", "click Answer", "click Answer");
        Assert.True(Shown("Winner" + (boss + 1) % 4) && !Shown("Winner" + boss));
        // The winner is the next team around the four, (boss + 1) % 4, and it becomes the boss
        // shown on top. For example, boss 3 hands over to team 0, shown as Team 1.
        Run("click Pick" + (boss + 1) % 4, "click PickWinner");
        Assert.Equal("Team " + ((boss + 1) % 4 + 1), Text("Top").text);
        Assert.Equal(colours[(boss + 1) % 4], Picture("Main").color);
        // Back on the first riddle: its point is taken back and the first boss reads again.
        Run("click Back", "click Answer", "click Answer", "click Answer");
        Assert.Equal("Team " + (boss + 1), Text("Top").text);
        Assert.True(Shown("Winner" + (boss + 1) % 4) && !Shown("Winner" + boss));
    }

    [Fact]
    public void BackReturnsToThePreviousRiddleAndTakesBackItsPoint()
    {
        Start();
        Run("click Right", "click Minus", "click Minus", "click Right", "click Right");
        // Team 1 wins riddle 1. Back then returns to riddle 1 and removes that point, so the
        // ranking shows a score of 0.
        Win(1);
        Run("click Back", "click RankButton");
        Assert.Equal("1/10", Text("Number").text);
        Assert.Equal("0", Text("Score1").text);
    }

    [Fact]
    public void TheRankingOrdersScoresGivesFrogsByPlaceAndSharesAtTheEnd()
    {
        Start();
        // Minus leaves three teams, and BossNoPlay makes all of them play.
        Run("click Right", "click Minus", "click BossNoPlay", "click Right", "click Right");
        Win(2);
        Win(2);
        // After three riddles, team 2 has 2 points, team 0 has 1 and team 1 has 0, so the ranking
        // rows reorder to Rank2, Rank0, Rank1.
        Win(0);
        Run("click RankButton");
        Transform ranking = Scene.Find("Ranking").transform;
        Assert.Equal(new[] { "Rank2", "Rank0", "Rank1" }, Enumerable.Range(0, 3).Select(i => ranking.GetChild(i).name));
        // Frogs follow the place, not the team: with three teams, first, second and third get
        // frog5, frog3 and frog1.
        Assert.Equal("frog5 frog3 frog1", Sprites("RankFrog#", 2, 0, 1));
        // The share button is hidden mid-game and appears after the tenth riddle.
        Assert.False(Shown("RankShare"));
        Run("click Ranking");
        // Riddles 4 to 10 go to team 1, which finishes the game.
        for (int n = 4; n <= 10; n++)
        {
            Win(1);
        }
        Assert.True(Shown("RankShare"));
        Run("click RankShare");
        // Sharing the final ranking opens a local file URL and leaves no riddle card on screen.
        Assert.Contains("OpenURL file://", output.ToString());
        Assert.False(Shown("EnigmeCard"));

        Start();
        // The second game has four teams and no boss. The scores become 2 for team 3, 1 for team 1
        // and 0 for teams 0 and 2. With four places the frogs are frog5, frog4, frog3 and frog1,
        // and team 0 is placed ahead of team 2.
        Run("click Right", "click BossNoPlay", "click Right", "click Right");
        Win(3);
        Win(3);
        Win(1);
        Run("click RankButton");
        Assert.Equal("frog5 frog4 frog3 frog1", Sprites("RankFrog#", 3, 1, 0, 2));
    }

    [Fact]
    public void HintsComeAfterARewardedVideoOrAtOnceWhenPaid()
    {
        Start();
        Solo();
        Run("click Hint");
        // Unpaid, the first hint plays a rewarded video, then opens the first hint panel and
        // relabels the button for the second hint.
        Assert.Contains("Ad: rewarded video shown", output.ToString());
        Assert.True(Shown("Hint1Panel") && !Shown("Hint2Panel"));
        Assert.Equal("Hint 2", Text("Hint").text);
        Run("click Hint");
        // After the second hint the button hides.
        Assert.True(Shown("Hint2Panel") && !Shown("Hint"));
        Assert.Equal("I repeat your last words.", Text("Hint2Text").text);

        Pay();
        Start();
        Solo();
        // The output is cleared so that only lines from the paid hint click onward are checked.
        output.GetStringBuilder().Clear();
        Scene.Click("Hint");
        Assert.True(Shown("Hint1Panel"));
        Run("wait 1");
        Assert.DoesNotContain("Ad:", output.ToString());
    }

    [Fact]
    public void TheBannerAndInterstitialsShowOnlyWhileUnpaid()
    {
        Start();
        Solo();
        Run("click Next");
        // Unpaid, by the first Next the output holds both a banner line and an interstitial line.
        Assert.Contains("Ad: banner defaultBanner shown", output.ToString());
        Assert.Contains("Ad: interstitial shown", output.ToString());

        Pay();
        output.GetStringBuilder().Clear();
        Start();
        Solo();
        Run("click Next", "click Next");
        // Paid, two Next clicks log no line ending in " shown", neither for a banner nor for an
        // interstitial.
        Assert.DoesNotContain(" shown", output.ToString());
    }

    [Fact]
    public void QuitAsksThenCancelsOrGoesHome()
    {
        Start();
        // Three Right clicks from the menu enter the game with the default four teams.
        Run("click Right", "click Right", "click Right", "click QuitGame");
        Assert.Equal("Leave the game?", Text("Message").text);
        // Button0 cancels and keeps the game; Button1 leaves for the deck page.
        Run("click Button0");
        Assert.True(Shown("Game") && !Shown("Message"));
        Run("click QuitGame", "click Button1");
        Assert.True(Shown("Decks") && !Shown("Game") && !Shown("Message"));
    }

    [Fact]
    public void EachLanguageButtonSwitchesTheTextsTheFlagAndTheFont()
    {
        Start();
        Run("click Flag");
        // When open, the language panel fills its parent. When closed, its anchors below sit one
        // full width to the right, beyond the parent's edge.
        Assert.Equal("(0,0)-(1,1)", Anchors("Languages"));
        Run("click Lang_fr");
        Assert.Equal("Classiques", Text("Deck0Title").text);
        // The chosen language's button is tinted dark and the other buttons light, both at alpha
        // 0.2.
        Assert.Equal(new Color(0f, 0f, 0f, 0.2f), Picture("Lang_fr").color);
        Assert.Equal(new Color(1f, 1f, 1f, 0.2f), Picture("Lang_en").color);
        Assert.Equal("flag_fr", Picture("FlagImage").sprite.name);
        // Switching the language also renames the saved default team names.
        Assert.Equal("Équipe 1", PlayerPrefs.GetString("PlayerName0"));
        Run("click Lang_ma", "click CloseLanguages", "click Right");
        Assert.Equal("(1,0)-(2,1)", Anchors("Languages"));
        Assert.Equal("4个队伍", Text("TeamCount").text);
        // This language swaps the TMP font asset as well as the text.
        Assert.Equal("chinois", Text("TeamCount").font.name);
    }

    [Fact]
    public void ShareCapturesTheScreenWithTheRiddleCardAndHandsItOn()
    {
        Start();
        Solo();
        Run("click Answer");
        Scene.Click("Share");
        // The share card is filled from the current riddle: the deck title, the riddle title, the
        // riddle text and the pack photo.
        Assert.Equal(new[] { "Classics", "Mountain voice", "I speak without a mouth and hear without ears. What am I?" }, new[] { "CardTitle", "CardSubtitle", "CardRiddle" }.Select(t => Text(t).text));
        Assert.Equal("pack0", Picture("CardPhoto").sprite.name);
        // Half a second later the screenshot has been written under persistentDataPath and opened
        // by URL, and the card is hidden again.
        Scene.Wait(0.5f);
        string path = Path.Combine(Application.persistentDataPath, "ScreenShot.png");
        Assert.Contains("OpenURL file://" + path, output.ToString());
        Assert.False(Shown("EnigmeCard"));
        byte[] png = File.ReadAllBytes(path);
        // Compares the first four bytes and bytes 16 to 23 of the file with the expected values.
        Assert.Equal(new byte[] { 137, 80, 78, 71, 0, 0, 4, 56, 0, 0, 7, 128 }, png.Take(4).Concat(png.Skip(16).Take(8)));
    }

    [Fact]
    public void TheLinksOpenTheirPagesAndTheStoreFollowsThePlatform()
    {
        Start();
        foreach (string[] link in new[] { new[] { "FacebookGC", "https://www.facebook.com/" }, new[] { "TwitterGC", "https://twitter.com/" },
            new[] { "FacebookTerra", "https://www.facebook.com/" }, new[] { "TwitterTerra", "https://twitter.com/" },
            new[] { "FacebookZennora", "https://www.facebook.com/" }, new[] { "TwitterZennora", "https://twitter.com/" },
            new[] { "Store", "https://play.google.com/store/" } })
        {
            // The output is cleared before each click so that StartsWith sees only that click's
            // URL.
            output.GetStringBuilder().Clear();
            Run("click " + link[0]);
            Assert.StartsWith("OpenURL " + link[1], output.ToString());
        }
        // Switching the platform to iPhone sends the store button to the Apple store page instead
        // of Google Play.
        Application.platform = RuntimePlatform.IPhonePlayer;
        output.GetStringBuilder().Clear();
        Run("click Store");
        Assert.StartsWith("OpenURL https://itunes.apple.com/", output.ToString());
    }

    [Fact]
    public void ResetWipesNamesLanguageAndProgress()
    {
        Start();
        // Team0 is named Alice, French is chosen, and a game is entered and left, so there is a
        // name, a language and a started pack to wipe.
        Run("click Right", "type Team0 Alice", "click Lang_fr", "click Right", "click Right", "click QuitGame", "click Button1");
        Assert.Equal(1, PlayerPrefs.GetInt("startedclassic1"));
        Run("click Reset");
        Assert.Equal("", PlayerPrefs.GetString("PlayerName0"));
        // The default "none" coming back shows that the Lang key was deleted, not just emptied.
        Assert.Equal("none", PlayerPrefs.GetString("Lang", "none"));
        Assert.Equal(0, PlayerPrefs.GetInt("startedclassic1"));
    }

    [Fact]
    public void ArabicLabelsShowTheShapedText()
    {
        // Builds the text scene instead of the game scene, with Arabic input.
        Scene.BuildText("بيت");
        Scene.Wait(1);
        Assert.Equal("\uFE96\uFEF4\uFE91", Text("ArabicLabel").text);
        // The legacy TextMesh gets the same shaped string as the TMP label.
        Assert.Equal("\uFE96\uFEF4\uFE91", Scene.Find("Arabic3d").GetComponent<TextMesh>().text);
    }

    [Fact]
    public void ArabicIsShapedJoinedAndReversed()
    {
        // Contextual forms; right-joining letters end the join; hamza joins nothing; tatweel joins both ways.
        Assert.Equal("\uFE96\uFEF4\uFE91", ArabicFixer.Fix("بيت"));
        Assert.Equal("\uFEAD\uFE8D\uFEA9", ArabicFixer.Fix("دار"));
        Assert.Equal("\uFE80\uFE8E\uFEE3", ArabicFixer.Fix("ماء"));
        Assert.Equal("\uFE90\u0640\uFE91", ArabicFixer.Fix("بـب"));
        // Lam-alef, isolated and final.
        Assert.Equal("\uFEFB", ArabicFixer.Fix("لا"));
        Assert.Equal("\uFEE1\uFEFC\uFEB3", ArabicFixer.Fix("سلام"));
        // Other text keeps its order; Hindu numbers; each line on its own; a Latin line unchanged.
        Assert.Equal("Unity 12 \uFE96\uFEF4\uFE91", ArabicFixer.Fix("بيت 12 Unity", false, false));
        Assert.Equal("\u0661\u0662 \uFE96\uFEF4\uFE91", ArabicFixer.Fix("بيت 12", false, true));
        Assert.Equal("\uFE96\uFEF4\uFE91" + Environment.NewLine + "\uFEAD\uFE8D\uFEA9", ArabicFixer.Fix("بيت\nدار"));
        Assert.Equal("Hello, world", ArabicFixer.Fix("Hello, world"));
        // Tashkeel: dropped, combined on its letter, or in its spacing form.
        Assert.Equal("\uFE96\uFEF4\uFE91", ArabicFixer.Fix("بَيت", false, false));
        Assert.Equal("\uFE96\uFEF4\uFE91\u064E", ArabicFixer.Fix("بَيت", true, false));
        Assert.Equal("\uFE96\uFEF4\uFE76\uFE91", ArabicFixer.Fix("بَيت", true, false, false));
        // Empty input with every option set only has to return without throwing.
        ArabicFixer.Fix(string.Empty, true, true, false);
    }

    [Fact]
    public void TheScreenHelpersSlideTurnSizeAndTint()
    {
        Start(false);
        // After the first second, the spinner's angle is 210.
        Assert.Equal(210f, Rect("Spinner").localEulerAngles.z);
        Assert.Equal(((1080f / 1920f - 0.46f) / 0.29f * 0.07f + 0.1f) * 1920f, Rect("BannerSpace").sizeDelta.y, 2);
        Run("click Intro", "click CloseCredits");
        // Closing the credits destroys that object, so Find returns null.
        Assert.Null(Scene.Find("Credits"));
        Solo();
        Assert.True(new[] { "Answer", "Hint", "Next" }.All(b => Text(b).fontSize == 30));
        Assert.Equal((Color)new Color32(30, 191, 25, 255), Picture("Main").color);
        // The riddle content is scrolled by hand so the check after Next and Answer can see it
        // reset to 0.
        Rect("Content").localPosition = new Vector3(0, 500, 0);
        Run("click Next");
        Scene.Click("Answer");
        ArrowTurnsSmoothly();
        Assert.Equal(0, Rect("Content").localPosition.y);
        // When open, the answer panel takes the lower 70 percent of its parent and the arrow
        // points at 0. When closed, the panel slides below the bottom edge and the arrow turns to
        // 180.
        Assert.Equal("(0,0)-(1,0.7)", Anchors("AnswerPanel"));
        Assert.Equal(0, Rect("Arrow").localEulerAngles.z);
        Scene.Click("CloseAnswerPanel");
        ArrowTurnsSmoothly();
        Assert.Equal("(0,-0.9)-(1,-0.2)", Anchors("AnswerPanel"));
        Assert.Equal(180, Rect("Arrow").localEulerAngles.z);
    }

    [Fact]
    public void Benchmark03SpawnsBothKindsOfTexts()
    {
        Scene.BuildText("x");
        Scene.Wait(1);
        GameObject[] spawned = Engine.Roots.Where(g => g.name == "New Game Object").ToArray();
        TextMeshPro[] texts = spawned.Select(g => g.GetComponent<TextMeshPro>()).Where(t => t != null).ToArray();
        TextMesh[] meshes = spawned.Select(g => g.GetComponent<TextMesh>()).Where(t => t != null).ToArray();
        Assert.Equal(2, texts.Length);
        Assert.Equal(2, meshes.Length);
        Assert.All(texts, t => Assert.True(t.text == "@" && t.fontSize == 96 && t.alignment == TextAlignmentOptions.Midline));
        // Each TextMesh's renderer must draw with its font's material.
        Assert.All(meshes, m => Assert.True(m.text == "@" && m.font.name == "legacy" && m.GetComponent<Renderer>().sharedMaterial == m.font.material));
    }
}
