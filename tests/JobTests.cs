/*
 * Begin returns the shared static engine to a fresh intro: it resets the engine, turns the offline
 * and random-comment settings off, registers the scenes, loads Intro and runs its first frame.
 * Each test then feeds Run the commands Player understands and lets time pass with Player.Wait or
 * Point. It reads results back through All and Named, which find only components on active
 * objects. OnlineTests reuses Begin, Run and All.
 */
using System.Linq;
using System.Threading.Tasks;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

/// <summary>
/// One test a job, offline, through the start's scenes and typed commands; frames are driven, not slept.
/// </summary>
public class JobTests
{
    /// <summary>
    /// xUnit builds a new instance for each test, so every test starts from its own fresh intro.
    /// </summary>
    public JobTests()
    {
        Begin();
    }

    public static void Begin()
    {
        Engine.Reset();
        ResonanceConfiguration.isOffline = ResonanceConfiguration.randomComments = false;
        Scenes.Register();
        // The load only takes effect at the next frame, which the following step runs on a worker
        // task with a 5000 ms limit, so a frame that never returns fails the test instead of
        // hanging the run.
        SceneManager.LoadScene("Intro");
        // The intro's first frame comes back while its movie is still loading.
        Assert.True(Task.Run(Engine.Step).Wait(5000));
    }

    public static void Run(params string[] commands)
    {
        foreach (string command in commands) Player.Run(command);
    }

    public static string Scene => SceneManager.GetActiveScene().name;

    /// <summary>
    /// Only components on objects active in the hierarchy count, in the order their objects were
    /// made, so prefabs and hidden objects are never found.
    /// </summary>
    public static T[] All<T>() => Object.FindObjectsOfType<T>();

    /// <summary>
    /// First throws when no active component of that type has the name, so a missing widget fails
    /// the test at this call.
    /// </summary>
    public static T Named<T>(string name) where T : Component => All<T>().First(c => c.name == name);

    // Puts the pointer on a world point and runs a frame.
    public static void Point(Vector3 world)
    {
        Camera camera = Camera.main;
        // Pixels per world unit for an orthographic view of the 720-pixel-high screen: with an
        // orthographicSize of 5 that is 72, so a point 2 units right of the camera lands at x =
        // 640 + 144 = 784.
        float pixels = Screen.height / (2 * camera.orthographicSize);
        Input.mousePosition = new Vector3(640 + (world.x - camera.transform.position.x) * pixels, 360 + (world.y - camera.transform.position.y) * pixels, 0);
        Engine.Step();
    }

    // Offline, with or without the random comments, into the map of a mood.
    static void IntoMap(int mood, bool random)
    {
        Run("press", "click Pharrell Williams - Happy", "click Offline");
        if (random) Run("click Random");
        Run("click Start");
        Player.Wait(0.2f, false);
        Run("click Mood" + mood);
    }

    // A comment at the screen's centre, where the pointer starts.
    static void AddComment(string author)
    {
        Run("press", "type Author " + author, "type Comment Hello", "key Return");
    }

    [Fact]
    public void IntroGoesHomeOnAClickOrAfter14Seconds()
    {
        // 13.9 s leaves the intro showing and 0.2 s more passes 14 s, so the switch to Home falls
        // between the two checks.
        Player.Wait(13.9f, false);
        Assert.Equal("Intro", Scene);
        Player.Wait(0.2f, false);
        Assert.Equal("Home", Scene);

        Begin();
        Run("press");
        Assert.Equal("Home", Scene);
    }

    [Fact]
    public void PickingASongMarksItEnablesStartAndPlaysIt()
    {
        Run("press");
        RawImage[] songs = All<MusicListButtonScript>().Select(s => s.GetComponent<RawImage>()).ToArray();
        Assert.Equal(4, songs.Length);
        // Pairs each button with the one made before it: every song sits 210 units to the right of
        // the previous one.
        Assert.All(songs.Skip(1).Zip(songs), pair => Assert.Equal(210, pair.First.transform.position.x - pair.Second.transform.position.x));
        Assert.False(Named<Button>("Start").interactable);

        Run("click Rufus Wainwright - Hallelujah", "click Pharrell Williams - Happy");

        // After two picks only the button at index 1 is marked, in black with black text, and the
        // song playing has id 1, the last one clicked.
        Assert.Equal(Color.white, songs[0].color);
        Assert.Equal(Color.black, songs[1].color);
        Assert.Equal(Color.black, songs[1].gameObject.GetComponentInChildren<Text>().color);
        Assert.True(Named<Button>("Start").interactable);
        Assert.Equal(1, AudioSourceSingleton.GetInstance().GetCurrentMusic().id);
        AudioSource audio = AudioSourceSingleton.GetInstance().GetComponent<AudioSource>();
        Assert.Equal("Audio/happy", audio.clip.name);
        Assert.True(audio.isPlaying);
    }

    [Fact]
    public void StartStoresTheSettingsAndOpensMoodHome()
    {
        // The stored settings are set before Home opens, so the first checks show that Home's
        // fields load them.
        WebsocketClientController.serverAddress = "ws://127.0.0.1:1/";
        ResonanceConfiguration.isOffline = true;
        Run("press");
        Assert.Equal("ws://127.0.0.1:1/", Named<TMP_InputField>("Server").text);
        Assert.True(Named<Toggle>("Offline").isOn);
        Assert.False(Named<Toggle>("Random").isOn);

        Run("type Server ws://127.0.0.1:2/", "click Offline", "click Random", "click Bharati - Bole Chudiyan", "click Start");

        Assert.Equal("MoodHome", Scene);
        Assert.Equal("ws://127.0.0.1:2/", WebsocketClientController.serverAddress);
        Assert.True(ResonanceConfiguration.isOffline);
        Assert.True(ResonanceConfiguration.randomComments);
    }

    [Fact]
    public void MoodHomeShowsTheSongAndLivelyBubblesAndLeadsOn()
    {
        Run("press", "click Pharrell Williams - Happy", "click Offline", "click Start", "mouse 0 0");
        Assert.Equal("Pharrell Williams - Happy", Named<Text>("SongTitle").text);
        BulleController bubble = Named<BulleController>("Bulle2");
        Vector3 position = bubble.transform.position, scale = bubble.transform.localScale;

        // After one second the bubble has moved and changed size, and pointing at it shows its
        // comment but not its name and date.
        Player.Wait(1, false);
        Assert.NotEqual(position, bubble.transform.position);
        Assert.NotEqual(scale, bubble.transform.localScale);
        Assert.False(bubble.commentaire.activeSelf);
        Point(bubble.transform.position);
        Assert.True(bubble.commentaire.activeSelf);
        Assert.False(bubble.nomdate.activeSelf);

        Run("click Music");
        Assert.Equal("Home", Scene);
        Run("click Pharrell Williams - Happy", "click Start", "click Mood2");
        Assert.Equal("Map2", Scene);
    }

    [Fact]
    public void MapShowsTheGeneratedCommentsOfItsMood()
    {
        IntoMap(1, true);

        // Random comments give 45 in storage across all moods; the map must show exactly those of
        // mood 1.
        Assert.Equal(45, CommentStorageController.GetInstance().GetComments().Count);
        MapCommentContent[] shown = All<MapCommentContent>();
        Assert.Equal(CommentStorageController.GetInstance().GetComments().Count(c => c.mood == 1), shown.Length);
        MapCommentContent one = shown.OrderBy(c => c.transform.position.x).First();
        TextComment comment = (TextComment)one.GetComment();
        Assert.Equal(1, comment.mood);
        Assert.True(Vector2.Distance(comment.position, one.transform.position) <= 2.01f);
        Assert.Equal(comment.author, one.author.GetComponent<TextMeshPro>().text);
        Assert.NotNull(one.date.GetComponent<TextMeshPro>().text);

        // Centres the camera on the comment and the pointer on the screen centre, so one frame
        // puts the pointer over it.
        Camera.main.transform.position = new Vector3(one.transform.position.x, one.transform.position.y, -10);
        Input.mousePosition = new Vector3(640, 360, 0);
        Engine.Step();
        Assert.True(one.content.activeSelf);
        Assert.Equal(comment.content, one.content.GetComponent<TextMeshPro>().text);
    }

    [Fact]
    public void AddingACommentOffline()
    {
        IntoMap(0, false);
        GameObject canvas = All<MapSceneController>().Single().addCommentController.gameObject;
        // Taken before any input: a new comment lands here because the pointer starts at the
        // screen centre; the implicit conversion drops z.
        Vector2 centre = Camera.main.transform.position;

        Run("press", "type Comment Hello", "key Tab");
        Assert.True(canvas.activeSelf);
        Assert.Equal("5/140", Named<Text>("Counter").text);
        Assert.True(Named<InputField>("Author").isFocused);
        // Return with only a comment typed keeps the form open and adds nothing.
        Run("key Return");
        Assert.True(canvas.activeSelf);
        Assert.Empty(All<MapCommentContent>());
        Run("key Escape");
        Assert.False(canvas.activeSelf);

        // 150 characters go in, but the stored comment keeps 140, the limit the counter shows.
        Run("press", "type Author Bob", "type Comment " + new string('x', 150), "click Add");

        Assert.False(canvas.activeSelf);
        TextComment added = (TextComment)All<MapCommentContent>().Single().GetComment();
        Assert.Equal("Bob", added.author);
        Assert.Equal(140, added.content.Length);
        Assert.Equal(centre, added.position);
    }

    [Fact]
    public void ClickingACommentOpensItsInfoAndTheCameraFollows()
    {
        IntoMap(0, false);
        AddComment("Bob");
        Run("mouse 1280 360");
        Player.Wait(0.25f, false);
        Run("mouse 640 360");
        float cameraX = Camera.main.transform.position.x;
        MapCommentContent comment = All<MapCommentContent>().Single();

        Point(comment.transform.position);
        // Down and up are set on separate frames because the stub's Input holds each for one frame
        // only.
        Input.mouseDown = true;
        Engine.Step();
        Input.mouseUp = true;
        Engine.Step();
        GameObject info = Named<CommentInfoCanvasController>("CommentInfoCanvas").gameObject;
        Assert.True(info.activeSelf);
        Player.Wait(5, false);
        // Following the comment takes the camera more than 3 units left of where it was before the
        // click.
        Assert.True(Camera.main.transform.position.x < cameraX - 3);

        Run("key Escape");
        Assert.False(info.activeSelf);
        Assert.True(Camera.main.GetComponent<SmoothMapCameraController>().enabled);
        Assert.False(Camera.main.GetComponent<FollowCameraController>().enabled);
    }

    [Fact]
    public void TheMapPansZoomsAndLeads()
    {
        IntoMap(3, false);
        Camera camera = Camera.main;
        Run("mouse 0 720");
        Player.Wait(2, false);
        // Compared as text, which rounds to two decimals, so float drift in the pan does not fail
        // the check.
        Assert.Equal(new Vector3(-100 + 8.888889f, 20, -10).ToString(), camera.transform.position.ToString());
        Assert.Equal(0, Named<Slider>("Position").value);
        Run("mouse 1280 360");
        Assert.True(Named<Slider>("Position").value > 0);

        // Scrolling in three times brings orthographicSize under 2.1, fades the zoom-in background
        // up and the zoom-out one down, and moves the top gradient up.
        Run("mouse 640 360", "scroll -1 3");
        Assert.True(camera.orthographicSize < 2.1f);
        Assert.True(Named<SpriteRenderer>("ZoomInBG").color.a > 0.95f);
        Assert.True(Named<SpriteRenderer>("ZoomOutBG").color.a < 0.05f);
        Assert.True(Named<RectTransform>("TopGradient").anchoredPosition.y > 35);

        Run("scroll 1 2");
        Assert.Equal("MoodHome", Scene);
        Run("click Mood3", "click Home");
        Assert.Equal("MoodHome", Scene);
        Run("click Mood3", "click Music");
        Assert.Equal("Home", Scene);
    }

    [Fact]
    public void SongAndCommentsLastUntilHome()
    {
        IntoMap(0, false);
        AddComment("Bob");
        Run("click Home", "click Mood0");
        Assert.Equal("Bob", ((TextComment)All<MapCommentContent>().Single().GetComment()).author);

        Run("click Music");

        Assert.Empty(All<MapCommentContent>());
        // Comparing with == applies Unity's null if the instance is a Unity object, so a destroyed
        // one counts as gone, and the string makes a failure readable.
        Assert.Null(CommentStorageController.GetInstance() == null ? null : "storage kept");
        Assert.Null(WebsocketClientController.GetInstance() == null ? null : "client kept");
        Assert.Equal(1, AudioSourceSingleton.GetInstance().GetCurrentMusic().id);
    }
}
