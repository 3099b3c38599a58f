// What the scene files would hold: each scene's objects, components, field values, button listeners and
// prefabs, built in code for the engine stand-in. Blank placeholders stand for the art.
using System;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public static class Scenes
{
    // The moods in the order of MoodHome's buttons and the maps "Map0" to "Map3".
    static readonly Type[] movements = { typeof(mouvementBulleJoie), typeof(mouvementBulleSad), typeof(mouvementBulleFear), typeof(mouvementFuiteImpulse) };

    /// <summary>
    /// Builders are registered by scene name; the four maps share one builder that takes the mood.
    /// </summary>
    public static void Register()
    {
        Engine.Register("Intro", Intro);
        Engine.Register("Home", Home);
        Engine.Register("MoodHome", MoodHome);
        for (int mood = 0; mood < 4; mood++)
        {
            // A copy for each pass, so each lambda captures its own number; the loop variable
            // itself is shared and would be 4 by the time any map is built.
            int map = mood;
            Engine.Register("Map" + map, () => Map(map));
        }
    }

    /// <summary>
    /// Creates an object holding T and the other component types, puts it under parent (or at the
    /// root when parent is null) and returns its T.
    /// </summary>
    static T Make<T>(string name, Transform parent = null, params Type[] others) where T : Component
    {
        GameObject go = new GameObject(name, [typeof(T), .. others]);
        go.transform.SetParent(parent);
        return go.GetComponent<T>();
    }

    // UI objects sit in screen pixels.
    static T Ui<T>(string name, Transform parent, float x, float y, params Type[] others) where T : Component
    {
        // The RectTransform is what ScreenPosition in Program.cs looks for when it reads a
        // position as pixels.
        T widget = Make<T>(name, parent, [typeof(RectTransform), .. others]);
        // The world position is set, not the local one, so a child lands on these pixels wherever
        // its parent is.
        widget.transform.position = new Vector3(x, y, 0);
        return widget;
    }

    static Button MakeButton(string name, string label, Transform parent, float x, float y, UnityAction onClick)
    {
        Button button = Ui<Button>(name, parent, x, y, typeof(RawImage));
        // The label child, named Text, sits on the button's own pixels. Label finds it for click,
        // and Show skips it because its parent holds the Button.
        Ui<Text>("Text", button.transform, x, y).text = label;
        button.onClick.AddListener(onClick);
        return button;
    }

    /// <summary>
    /// A canvas is a plain root object; Shown in Program.cs hides everything under it once its
    /// Canvas is disabled.
    /// </summary>
    static Transform MakeCanvas(string name) => Make<Canvas>(name, null).transform;

    static Camera MakeCamera(float size)
    {
        // Each scene builds its own camera; Camera.main is the first enabled one found.
        Camera camera = Make<Camera>("Main Camera");
        camera.orthographicSize = size;
        camera.transform.position = new Vector3(0, 0, -10);
        return camera;
    }

    static GameObject MakeText(string name, Transform parent, float y, bool active)
    {
        TextMeshPro text = Make<TextMeshPro>(name, parent);
        // Local position, so the text sits y units above its parent's centre; inactive texts start
        // hidden.
        text.transform.localPosition = new Vector3(0, y, 0);
        text.gameObject.SetActive(active);
        return text.gameObject;
    }

    static void Intro()
    {
        MakeCamera(5);
        // The video player gets a blank MovieTexture, which reports ready a tenth of a second
        // after it is made.
        Make<VideoPlayerScript>("Video").video = new MovieTexture();
    }

    static void Home()
    {
        // The AudioSource sits on the same object because SetCurrentMusic fetches it with
        // GetComponent. On a return to Home the new copy destroys itself and the first one keeps
        // playing.
        Make<AudioSourceSingleton>("Audio", null, typeof(AudioSource));
        Transform canvas = MakeCanvas("Canvas");
        MusicListUIController ui = Make<MusicListUIController>("UI");

        // The music button template: its click is wired to its own MusicListButtonScript, and a
        // Text child carries its label.
        GameObject prefab = Engine.Prefab("MusicButton", typeof(RectTransform), typeof(RawImage), typeof(Button), typeof(MusicListButtonScript));
        ((RectTransform)prefab.transform).sizeDelta = new Vector2(200, 100);
        prefab.GetComponent<Button>().onClick.AddListener(prefab.GetComponent<MusicListButtonScript>().OnButtonClick);
        Make<Text>("Text", prefab.transform, typeof(RectTransform));

        MusicListScript list = Ui<MusicListScript>("MusicList", canvas, 0, 500);
        list.musicPrefab = prefab;
        // Start begins not interactable, and until something changes that, "click Start" only
        // prints that it is not interactable. The list is handed its object.
        Button start = MakeButton("Start", "Start", canvas, 640, 200, ui.OnLoginClicked);
        start.interactable = false;
        list.startButton = start.gameObject;

        // The controller holds these as GameObjects; Server is a TMP field, so "type Server ..."
        // sets its text without focusing it.
        ui.serverInputField = Ui<TMP_InputField>("Server", canvas, 640, 350).gameObject;
        ui.offlineToggle = Ui<Toggle>("Offline", canvas, 540, 300).gameObject;
        ui.randomToggle = Ui<Toggle>("Random", canvas, 740, 300).gameObject;
    }

    static void MoodHome()
    {
        MakeCamera(5);
        Make<WebsocketClientController>("Client", null, typeof(WebSocketClientDestruction));
        // Comment storage, the offline client and the music map share one object, so when
        // storage's Awake destroys a later copy, the copies of the other two go with it.
        Make<CommentStorageController>("Comments", null, typeof(OfflineClientController), typeof(MusicMapSingleton));
        Transform canvas = MakeCanvas("Canvas");
        Ui<Text>("SongTitle", canvas, 640, 680, typeof(SongTitleScript));

        MoodHomeUIController ui = Make<MoodHomeUIController>("UI");
        MakeButton("Music", "Music", canvas, 80, 680, ui.OnMusicButtonClick);
        for (int mood = 0; mood < 4; mood++)
        {
            int chosen = mood;
            // chosen is copied on each pass for the listener; buttons Mood0 to Mood3 stand at x
            // 160, 480, 800 and 1120 and pass their number to OnMoodButtonClick.
            MakeButton("Mood" + mood, "Mood" + mood, canvas, 160 + 320 * mood, 60, () => ui.OnMoodButtonClick(chosen));

            // Each bubble gets physics, scaling, pulsing and its mood's movement from movements.
            BulleController bubble = Make<BulleController>("Bulle" + mood, null, typeof(Rigidbody2D), typeof(CircleCollider2D),
                typeof(AutoScaleScript), typeof(PulseScript), movements[mood]);
            // World x -6, -2, 2 and 6; with camera size 5 on a 1280 by 720 screen, ScreenPosition
            // puts them at 208, 496, 784 and 1072 pixels.
            bubble.transform.position = new Vector3(-6 + 4 * mood, 0, 0);
            bubble.GetComponent<Rigidbody2D>().drag = 2;
            bubble.GetComponent<CircleCollider2D>().radius = 1.5f;
            // Commentaire starts inactive and NomDate active, both at the bubble's centre.
            bubble.commentaire = MakeText("Commentaire", bubble.transform, 0, false);
            bubble.nomdate = MakeText("NomDate", bubble.transform, 0, true);
        }
    }

    static void Map(int mood)
    {
        // The map camera carries four controllers; the main one is also handed to the scene
        // controller below.
        Camera camera = MakeCamera(5);
        // The bounds hold every comment: x from -90 to 90, y from -20 to 20.
        camera.gameObject.AddComponent<SmoothMapCameraController>().cameraBound = new Rect(-100, -25, 200, 50);
        camera.gameObject.AddComponent<FollowCameraController>();
        MapMainCameraController cameraController = camera.gameObject.AddComponent<MapMainCameraController>();
        camera.gameObject.AddComponent<MapZoomCameraController>();

        Transform background = Make<MapBGController>("MapBG").transform;
        Make<ParticleSystem>("Particles", background);
        MapEnvBGController environment = Make<MapEnvBGController>("EnvBG", background);
        // Parallax distances 2 and 4: when the camera moves 8 units, ZoomInBG follows by 4 and
        // ZoomOutBG by 6, so the second seems further away.
        environment.zoomInBG = MakeBackground("ZoomInBG", environment.transform, 2, 10);
        environment.zoomOutBG = MakeBackground("ZoomOutBG", environment.transform, 4, 20);

        MapSceneController scene = Make<MapSceneController>("SceneController");
        // The scene controller learns the mood it was built for, its camera controller and a blank
        // cursor texture.
        scene.currentMood = mood;
        scene.cameraController = cameraController;
        scene.addCursorTexture = new Texture2D();

        MapCommentFactory factory = Make<MapCommentFactory>("CommentFactory");
        factory.sceneController = scene.gameObject;
        // The comment template has content, mouse handling, physics with a distance joint, and the
        // same movement as this mood's bubble.
        factory.commentPrefab = Engine.Prefab("Comment", typeof(MapCommentContent), typeof(MapCommentMouseController),
            typeof(Rigidbody2D), typeof(DistanceJoint2D), typeof(CircleCollider2D), movements[mood]);
        factory.commentPrefab.GetComponent<Rigidbody2D>().drag = 2;
        factory.commentPrefab.GetComponent<CircleCollider2D>().radius = 1;
        MapCommentContent content = factory.commentPrefab.GetComponent<MapCommentContent>();
        // Content starts hidden at the centre; Author sits 0.3 above it and Date 0.3 below.
        content.content = MakeText("Content", factory.commentPrefab.transform, 0, false);
        content.author = MakeText("Author", factory.commentPrefab.transform, 0.3f, true);
        content.date = MakeText("Date", factory.commentPrefab.transform, -0.3f, true);
        scene.commentFactory = factory;

        AddCommentCanvasController add = Make<AddCommentCanvasController>("AddCommentCanvas", null, typeof(RectTransform), typeof(Canvas));
        // The object is its own canvas, so disabling its Canvas hides Author, Comment, Add and
        // Cancel from click, type and show.
        add.canvas = add.gameObject;
        add.sceneController = scene.gameObject;
        add.authorInputField = Ui<InputField>("Author", add.transform, 640, 450);
        add.commentInputField = Ui<InputField>("Comment", add.transform, 640, 360, typeof(CommentInputController));
        // 140 characters at most; the Counter text, placed below and to the right, is given to
        // CommentInputController as its label.
        add.commentInputField.characterLimit = 140;
        add.commentInputField.GetComponent<CommentInputController>().limitLabel = Ui<Text>("Counter", add.transform, 900, 330);
        MakeButton("Add", "Add", add.transform, 740, 260, add.OnAddComment);
        MakeButton("Cancel", "Cancel", add.transform, 540, 260, add.OnCancelComment);
        scene.addCommentController = add;

        CommentInfoCanvasController info = Make<CommentInfoCanvasController>("CommentInfoCanvas", null, typeof(RectTransform), typeof(Canvas));
        // The info canvas works the same way: its Close button is hidden along with it.
        info.canvas = info.gameObject;
        info.sceneController = scene.gameObject;
        MakeButton("Close", "Close", info.transform, 640, 100, info.OnCancel);
        scene.commentInfoController = info;

        // MainCanvas holds the map's controls, and its Canvas is handed to the scene controller;
        // Music and Home call the scene controller's handlers.
        MapSceneUIController ui = Make<MapSceneUIController>("MainCanvas", null, typeof(RectTransform), typeof(Canvas));
        ui.topGradient = Ui<RawImage>("TopGradient", ui.transform, 640, 720).gameObject;
        ui.bottomGradient = Ui<RawImage>("BottomGradient", ui.transform, 640, 0).gameObject;
        ui.positionSlider = Ui<Slider>("Position", ui.transform, 640, 20);
        ui.musicInfoText = Ui<Text>("SongText", ui.transform, 640, 700);
        MakeButton("Music", "Music", ui.transform, 60, 700, scene.DidClickMusicButton);
        MakeButton("Home", "Home", ui.transform, 1220, 700, scene.DidClickHomeButton);
        scene.mainCanvas = ui.GetComponent<Canvas>();

        // The add icon is a sprite object kept by the scene controller.
        scene.addIcon = Make<AddIconController>("AddIcon", null, typeof(SpriteRenderer)).gameObject;
    }

    static GameObject MakeBackground(string name, Transform parent, float distance, float z)
    {
        // A background sprite tagged BG, set at local z with the given parallax distance.
        SpriteRenderer background = Make<SpriteRenderer>(name, parent, typeof(ParallaxController));
        background.sprite = new Sprite();
        background.gameObject.tag = "BG";
        background.transform.localPosition = new Vector3(0, 0, z);
        background.GetComponent<ParallaxController>().distance = distance;
        return background.gameObject;
    }
}
