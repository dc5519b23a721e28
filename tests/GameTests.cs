/*
 * Runs the game's managers, systems and components under xUnit against a local stub web server.
 * The static constructor points Application.persistentDataPath at a new temp folder, starts an
 * HttpListener on a free loopback port that answers from the served dictionary, and puts its
 * address in STUB_WEB_HOST before any test runs. Tests move time forward with Frames, which calls
 * Engine.Step, and read what the code prints through Output, which swaps Console.Out. Some tests
 * edit served or singleton state, so what one test leaves behind can reach a later one.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Threading.Tasks;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

public class GameTests
{
    // The stage server's and the house-ad server's files, served on 127.0.0.1 through STUB_WEB_HOST.
    static readonly Dictionary<string, byte[]> served = new Dictionary<string, byte[]> {
        ["/stages.json"] = Encoding.UTF8.GetBytes(@"[
            { ""id"": 1, ""sectionId"": 1, ""row"": 2, ""column"": 2, ""types"": [1, 2, 3, 4], ""pieces"": [1, 0, 0, 0, 1, 0, 0, 0], ""max"": 2,
              ""targets"": [{ ""row"": 0, ""column"": 1 }], ""fallFaces"": [], ""hint"": { ""row"": 1, ""column"": 1 } },
            { ""id"": 2, ""sectionId"": 1, ""row"": 2, ""column"": 2, ""types"": [1] }]"),
        // ratio 100: always shown by RemoteDataManager.Show's draw.
        ["/monster_sandwich.json"] = Encoding.UTF8.GetBytes(@"{ ""id"": ""ad1"", ""ratio"": 100, ""max_count"": 3, ""next_fetch"": 0,
            ""app"": { ""image"": ""https://app.example/ad.png"", ""google_play"": ""https://play.example/app"", ""app_store"": ""https://store.example/app"" } }"),
        ["/ad.png"] = new Texture2D(600, 300).EncodeToPNG()
    };

    /// <summary>
    /// Runs once, before the class is first used, so every test sees the same temp data folder and
    /// stub server.
    /// </summary>
    static GameTests()
    {
        Application.persistentDataPath = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid());
        // Binding to port 0 lets the OS pick a free port. The listener is stopped right away so
        // that the HttpListener below can take that port.
        var port = new TcpListener(IPAddress.Loopback, 0);
        port.Start();
        var address = "127.0.0.1:" + ((IPEndPoint)port.LocalEndpoint).Port;
        port.Stop();
        var listener = new HttpListener();
        listener.Prefixes.Add("http://" + address + "/");
        listener.Start();
        Task.Run(() => {
            while (true) {
                // GetContext blocks until a request arrives, so the loop serves one request at a
                // time for the life of the test process.
                var context = listener.GetContext();
                // AbsolutePath leaves out any query string, so a request for /stages.json?v=1
                // still matches the /stages.json entry.
                var found = served.TryGetValue(context.Request.Url.AbsolutePath, out var body);
                context.Response.StatusCode = found ? 200 : 404;
                // body is null for an unknown path, so a 404 goes out with an empty body instead
                // of throwing.
                context.Response.OutputStream.Write(body ?? new byte[0]);
                context.Response.Close();
            }
        });
        // This is set last, so anything that reads the address finds a listener that is already
        // accepting requests.
        Environment.SetEnvironmentVariable("STUB_WEB_HOST", address);
    }

    /// <summary>
    /// Returns everything that action wrote to Console while it ran. The finally block puts the
    /// previous writer back even when action throws; the exception still propagates and the
    /// captured text is lost. Nested calls work because each call restores the writer it found.
    /// </summary>
    internal static string Output(Action action)
    {
        var stdout = Console.Out;
        var output = new StringWriter();
        Console.SetOut(output);
        try {
            action();
        } finally {
            Console.SetOut(stdout);
        }
        return output.ToString();
    }

    /// <summary>
    /// Each step is one engine frame; a count of zero or less does nothing.
    /// </summary>
    static void Frames(int count)
    {
        for (int i = 0; i < count; i++) {
            Engine.Step();
        }
    }

    /// <summary>
    /// An empty component, handed to StageManager.Init as its host object.
    /// </summary>
    class Boot : MonoBehaviour
    {
    }

    /// <summary>
    /// Runs Init with true, waits three frames for it to report done, then loads stage 1.
    /// Assert.True fails if the callback has not fired by then.
    /// </summary>
    static Stage LoadFromServer(StageManager stageManager)
    {
        bool loaded = false;
        stageManager.Init(true, new GameObject("Boot").AddComponent<Boot>(), () => loaded = true);
        Frames(3);
        Assert.True(loaded);
        return stageManager.LoadStage(1);
    }

    [Fact]
    public void StagesLoadFromTheStageServer()
    {
        var stageManager = new StageManager();
        var stages = served["/stages.json"];
        // Init completes without stages when the server fails or answers malformed JSON, and fetches again.
        served.Remove("/stages.json");
        // The stub answers 404 here. Assert.True inside LoadFromServer passes, so the
        // NullReferenceException comes from LoadStage(1) finding no loaded stage.
        Assert.Throws<NullReferenceException>(() => LoadFromServer(stageManager));
        served["/stages.json"] = Encoding.UTF8.GetBytes("[");
        Assert.Throws<NullReferenceException>(() => LoadFromServer(stageManager));
        // The same StageManager is reused, so this third Init must fetch again and replace the
        // earlier failed result.
        served["/stages.json"] = stages;
        var stage = LoadFromServer(stageManager);

        // The JSON lists 1, 2, 3, 4 for the 2 by 2 grid. The expected 3, 4, 1, 2 is those two rows
        // in reverse order.
        Assert.Equal(new[] { 3, 4, 1, 2 }, stage.types);
        Assert.Equal(1, stage.section.id);
        // Stage 2 is served with only id, section, size and types, and loading it by id is
        // expected to fail.
        Assert.Throws<KeyNotFoundException>(() => stageManager.LoadStage(2));
        Assert.NotEmpty(stageManager.LoadBackground(stage).bytes);
        Assert.Equal(2, stageManager.GetInfiniteSections().Count);
        // The pick is random, so it is repeated 20 times. With section 1 excluded, every draw must
        // be section 2.
        Assert.All(Enumerable.Range(0, 20), i => Assert.Equal(2, stageManager.GetRandomInfiniteSectionExcept(1).id));
    }

    [Fact]
    public void LocalStagesStopAtTheEncryptionPlaceholder()
    {
        // Writes the word encrypted over the local stages file in the build output's Resources
        // folder, which Init(false) then reads.
        File.WriteAllText(Path.Combine(AppContext.BaseDirectory, "Resources", ResourcePaths.MASTER_DATA_STAGES + ".bytes"), "encrypted");

        Assert.Throws<NotSupportedException>(() => new StageManager().Init(false, null, () => { }));
    }

    [Fact]
    public void StageProgressEndsClearedOrFailed()
    {
        var stage = LoadFromServer(new StageManager());
        // Replaces the single served target with two, so clearing the stage takes two placements.
        stage.targets = new[] { new GridPos { row = 0, column = 1 }, new GridPos { row = 1, column = 0 } };
        var gameObject = new GameObject("Stage");
        var progress = gameObject.AddComponent<StageProgressSystem>();
        var pieces = gameObject.AddComponent<PieceSystem>();
        progress.SetGridSystem(gameObject.AddComponent<GridSystem>());
        progress.SetPieceSystem(pieces);
        pieces.Load(stage);
        var movesLeft = new List<int>();
        var results = new List<bool>();
        progress.onPlacedCountChaged = x => movesLeft.Add(x);
        progress.onStageOver = x => results.Add(x);
        // Mimics one placement in the order the game calls it: start, removal of the cell's item,
        // end.
        Action<GridPos> place = pos => {
            progress.OnGridItemPlacedStart(pos);
            progress.Remove(pos);
            progress.OnGridItemPlacedEnd();
        };

        var shown = Output(() => progress.Load(stage));
        Assert.Contains("Crosshairs (0, 1) (1, 0) in RGBA(0.910, 0.282, 0.235, 1.000)", shown);
        place(new GridPos { row = 0, column = 1 });
        Assert.Empty(results);
        Assert.Equal(new[] { new GridPos { row = 1, column = 0 } }, progress.GetCloneTargets());
        // Removing the last target ends the stage with true.
        place(new GridPos { row = 1, column = 0 });
        Assert.Equal(new[] { true }, results);

        progress.Load(stage);
        place(new GridPos { row = 0, column = 1 });
        progress.LoadHistory(stage, false);
        Assert.Equal(2, progress.GetCloneTargets().Count);
        // (1, 1) holds no target, so each placement there only uses up a move.
        place(new GridPos { row = 1, column = 1 });
        place(new GridPos { row = 1, column = 1 });
        Assert.Equal(new[] { true, false }, results);
        // Traced as Load 2, place 1, place 0 (cleared); then Load 2, place 1, LoadHistory back to
        // 2, and two misses give 1 and 0, which ends the stage with false.
        Assert.Equal(new[] { 2, 1, 0, 2, 1, 2, 1, 0 }, movesLeft);
    }

    [Fact]
    public void LocalizedTextComesFromTheShippedData()
    {
        // With the UI culture set to en, the lookup that names no language is expected to return
        // English text.
        CultureInfo.CurrentUICulture = new CultureInfo("en");
        var manager = LocalizedTextManager.GetInstance();

        var title = manager.GetTextData(LocalizedTextManager.TextKey.Title);
        Assert.Equal("Tap to start", title.text);
        Assert.Equal(1.0f, title.lineSpace);
        Assert.Equal(HorizontalWrapMode.Overflow, title.horizontalWrapMode);
        // Asks for the ja data by name. Its line spacing and wrap mode differ from the English
        // title's.
        var text = manager.GetLocalizedData("ja").GetTextData(LocalizedTextManager.TextKey.DailyRewardPopup_Text2);
        Assert.Equal(1.3f, text.lineSpace);
        Assert.Equal(HorizontalWrapMode.Wrap, text.horizontalWrapMode);
        Assert.NotNull(manager.GetFont());
    }

    [Fact]
    public void TheEggIsDrawnFromTheFloorsMonsters()
    {
        // GetEgg may return null, so nulls are dropped. The 200 draws give both ids a chance to
        // appear, and no other id may appear.
        var eggs = Enumerable.Range(0, 200).Select(i => MonsterEggManager.GetInstance().GetEgg(15)).ToList();

        Assert.Equal(new[] { 2, 3 }, eggs.Where(x => x != null).Select(x => x.id).Distinct().OrderBy(x => x));
    }

    [Fact]
    public void TheHouseAdIsFetchedShownAndTapped()
    {
        var manager = new GameObject("RemoteDataManager").AddComponent<RemoteDataManager>();
        var popup = new GameObject("Popup_Ad").AddComponent<AdPopup>();
        // Ten frames give the manager time to fetch the JSON, download the image from the stub and
        // save both.
        Frames(10);

        Assert.Equal("ad1", RemoteData.Instance.id);
        // The image and GameSaveData.json are written under the temp persistentDataPath that the
        // static constructor set.
        Assert.True(File.Exists(RemoteData.Instance.imagePath));
        Assert.True(File.Exists(Path.Combine(Application.persistentDataPath, "GameSaveData.json")));
        Assert.Contains("PopUp Popup_Ad", Output(() => manager.Show()));
        // The served image is 600 by 300 pixels, so the fitter's ratio is 600 / 300 = 2.
        Assert.Equal(2.0f, popup.GetComponent<AspectRatioFitter>().aspectRatio);
        Assert.Equal(1, GameSaveData.Instance.remoteDataShownCount);
        // Tapping opens the google_play link, not app_store, and then closes the popup.
        Assert.Equal("OpenURL https://play.example/app\nClose Popup_Ad\n", Output(() => popup.OnAdImageTap()));

        new GameObject("RemoteDataManager 2").AddComponent<RemoteDataManager>();
        Assert.Same(manager, RemoteDataManager.GetInstance());

        // The next launch gets malformed data, and still shows the saved ad.
        typeof(RemoteDataManager).GetField("instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        GameSaveData.Instance.nextFetchRemoteDataUnixtime = 0;
        served["/monster_sandwich.json"] = Encoding.UTF8.GetBytes("{");
        var next = new GameObject("RemoteDataManager 3").AddComponent<RemoteDataManager>();
        Frames(2);
        Assert.Contains("PopUp Popup_Ad", Output(() => next.Show()));
    }

    [Fact]
    public void MonstersFaceTheirAttackAndComeBackFromAnImpulse()
    {
        var gameObject = new GameObject("Monster");
        gameObject.AddComponent<Animator>();
        var monster = gameObject.AddComponent<Monster>();
        Frames(1);

        // A leftward attack plays the attackRight trigger and mirrors the monster by setting the x
        // scale to -1. A right-down diagonal sets it back to 1.
        Assert.Equal("Monster: trigger attackRight\n", Output(() => monster.Attack(GridPos.Direction.HorizontalLeft)));
        Assert.Equal(-1, monster.transform.localScale.x);
        monster.Attack(GridPos.Direction.DiagonalRightDown);
        Assert.Equal(1, monster.transform.localScale.x);

        // An impulse of 5 along x pushes the monster right within five frames. After 300 more
        // frames the impulse has decayed to zero and the monster is back at the origin.
        monster.impulse = new Vector3(5, 0, 0);
        Frames(5);
        Assert.True(monster.transform.position.x > 0);
        Frames(300);
        Assert.Equal(Vector3.zero, monster.impulse);
        Assert.Equal(Vector3.zero, monster.transform.position);

        var item = gameObject.AddComponent<StageItem>();
        // With a StageItem on the same object, Pick makes that object's Monster play a state.
        Assert.Contains("Monster: play state", Output(() => item.Pick()));
    }

    [Fact]
    public void TheScreenIsCapturedAfterTheFrame()
    {
        var capture = new ScreenCapture();
        // Nothing is captured until a frame has been stepped.
        Assert.False(capture.isFinished);
        Frames(1);
        Assert.True(capture.isFinished);

        var texture = new Texture2D(1, 1);
        // SaveToFile returns the path it wrote. Decoding that PNG shows it has the screen's size.
        texture.LoadImage(File.ReadAllBytes(capture.SaveToFile("capture")));
        Assert.Equal(new[] { Screen.width, Screen.height }, new[] { texture.width, texture.height });
        capture.Dispose();
    }

    [Fact]
    public void TheMovieRewardCallsBackAndTheQuitInterstitialQuits()
    {
        var movie = new GameObject("Movie").AddComponent<AdfurikunMovieRewardManager>();
        // The movie counts as prepared until it is played. Play calls back once with true.
        Assert.True(movie.IsMoviePrepared());
        var played = new List<bool>();
        movie.Play(x => played.Add(x));
        Assert.Equal(new[] { true }, played);
        Assert.False(movie.IsMoviePrepared());

        var ads = new GameObject("Ads").AddComponent<AdfurikunBannerInterstitialManager>();
        // Banners use id 0 and the quit interstitial uses id 1. Sending
        // AdfurikunIntersAdCustomClose with 1 is what quits.
        Assert.Equal("Banner ad 0 shown\nBanner ad 0 hidden\n", Output(() => { ads.ShowBanner(true); ads.ShowBanner(false); }));
        Assert.Equal("Interstitial ad 1 shown\n", Output(() => ads.ShowInterstitialAtQuit()));
        Assert.Equal("Quit\n", Output(() => ads.gameObject.SendMessage("AdfurikunIntersAdCustomClose", 1)));
    }

    [Fact]
    public void TheAnimationTestPopupShowsAndClosesAfterASecond()
    {
        var popup = new GameObject("Popup_AnimationTest").AddComponent<AnimationTestPopup>();
        SSSceneManager.Instance.PopUp("Popup_AnimationTest", null, null, null);
        Engine.Press(KeyCode.UpArrow);

        Assert.Equal("Popup_AnimationTest: Show = True\n", Output(() => Frames(1)));
        // Show = False is printed within 50 frames of closing, and the scene manager's Close
        // appears only after 20 more frames.
        Assert.Equal("Popup_AnimationTest: Show = False\n", Output(() => { popup.OnCloseButtonPressed(); Frames(50); }));
        Assert.Equal("Close Popup_AnimationTest\n", Output(() => Frames(20)));

        var clicked = new GameObject("Button");
        // There is no assertion: the click is only expected to run without throwing.
        clicked.AddComponent<UGUIDebug>().OnClick(new PointerEventData { pointerEnter = clicked });
    }

    [Fact]
    public void SoundPushAndSlackWriteTheirLines()
    {
        Assert.Equal("BGM BGM_Stage\nSE SE_Eat\n", Output(() => { SoundManager.GetInstance().PlayStage(); SoundManager.GetInstance().PlayEat(); }));

        var push = Output(() => new GameObject("Push").AddComponent<PushNotificator>());
        // The first notificator reports a failed registration of the placeholder app code and a
        // badge of 0. A second notificator prints nothing.
        Assert.Equal("Push registration of YOUR_PUSHWOOSH_APP_CODE failed: no push service\nBadge number 0\n", push);
        Assert.Empty(Output(() => new GameObject("Push 2").AddComponent<PushNotificator>()));

        var slack = new GameObject("Slack").AddComponent<SlackManager>();
        new GameObject("Slack 2").AddComponent<SlackManager>();
        // The second SlackManager does not replace the first as the instance.
        Assert.Same(slack, SlackManager.GetInstance());
        Assert.Equal("Slack #unitylog: hello\n", Output(() => SlackManager.GetInstance().Send("hello")));
    }
}
