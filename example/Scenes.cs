// Does the engine's part: builds the scenes and prefabs in code, in the plainest hierarchy that the
// scripts' lookups need, with blank objects for art.
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.Host;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace Example
{
    /// <summary>
    /// Load is the one public entry; the scenes are handed over as methods rather than built here,
    /// while the prefabs are built at once inside Load.
    /// </summary>
    public static class Scenes
    {
        /// <summary>
        /// Hands the scenes and prefabs to the engine, loads the menu scene and runs its first frame.
        /// </summary>
        public static void Load()
        {
            SceneManager.AddScene(0, MenuScene);
            SceneManager.AddScene(1, GameScene);
            // The prefabs are built now and stored under these resource paths.
            Resources.Add("Prefabs/Player", PlayerPrefab());
            Resources.Add("Prefabs/Cameras", CamerasPrefab());
            SceneManager.LoadScene(0);
            // One frame runs before Program reads any command; Engine.Frame carries on a requested
            // scene load at the end of a frame.
            Engine.Frame();
        }

        #region Scenes
        private static void MenuScene()
        {
            // The components that the buttons call are added last, once their lookups can succeed.
            Menu menu = null;
            CharacterMenu characters = null;
            GameObject canvas = new GameObject("Canvas");
            GameObject main = Child(canvas, "MainMenu");
            // The lambdas capture the variables menu and characters, not their present null
            // values, so a click reaches the components assigned further down in this method.
            Button(main, "Play", () => menu.PlayMenu());
            Button(main, "Quit", () => menu.Quit());
            GameObject play = Child(canvas, "PlayMenu");
            Button(play, "Character", () => menu.CharacterMenu());
            // BackMenu is given the panel to return to: main from PlayMenu, play from
            // CharacterButtons.
            Button(play, "BackToMain", () => menu.BackMenu(main));

            GameObject characterMenu = Child(canvas, "CharacterMenu");
            // This group is also passed to NewCharacterForm, whose FormOK button hands it to
            // NewCharacter.ButtonOk.
            GameObject buttons = Child(characterMenu, "CharacterButtons");
            Button(buttons, "Random", () => characters.ButtonRand());
            Button(buttons, "New", () => characters.ButtonNew());
            Button(buttons, "Edit", () => characters.ButtonEdit());
            Button(buttons, "PlayParty", () => menu.ButtonOkLoadParty());
            Button(buttons, "BackToPlay", () => menu.BackMenu(play));
            GameObject arrows = Child(characterMenu, "Arrows");
            Button(arrows, "Left", () => characters.ButtonDirections(-1));
            Button(arrows, "Right", () => characters.ButtonDirections(1));
            Add<Text>(Child(characterMenu, "Sheet"), "NameClan");
            GameObject mainStats = Child(characterMenu, "MainStats");
            Child(mainStats, "MainStatsLabels");
            // MainStatsLabels is a plain object, while MainStatsValues is a Panel, so only the
            // values carry a Text.
            Panel(mainStats, "MainStatsValues");
            Panel(characterMenu, "SurvivalRacial");
            Panel(characterMenu, "DetailStats");

            // EditStats gets a lambda over characters for the same reason as the buttons above,
            // since CharacterMenu is added only below.
            GameObject form = NewCharacterForm(characterMenu, buttons, () => characters.ButtonMainStats());
            MainStatisticsMenu(characterMenu, form);
            // RandomCharacter is added before CharacterMenu, and both only after the whole
            // character hierarchy, including NewCharacter and Main Statistics, exists.
            characterMenu.AddComponent<RandomCharacter>();
            characters = characterMenu.AddComponent<CharacterMenu>();

            GameObject loading = Child(canvas, "LoadingScreen");
            // Add returns the new component, so the label's text is set in the same statement.
            Add<Text>(loading, "Loading").text = "Loading";
            Add<Slider>(loading, "Progress");
            Add<Text>(loading, "PressKey").text = "Press a key";

            // Appearance is a second root beside Canvas, not under it, holding Wolfy with a Body
            // and a Head renderer.
            GameObject wolfy = Child(new GameObject("Appearance"), "Wolfy");
            Add<Renderer>(wolfy, "Body");
            Add<Renderer>(wolfy, "Head");
            // Menu starts after the sheets, which look up what Menu.Start then hides.
            menu = canvas.AddComponent<Menu>();
        }

        private static GameObject NewCharacterForm(GameObject characterMenu, GameObject buttons, UnityAction mainStats)
        {
            GameObject form = Child(characterMenu, "NewCharacter");
            // NewCharacter is added before its buttons, because ButtonRandName and the others
            // below are method groups bound to this instance when each delegate is made.
            NewCharacter newCharacter = form.AddComponent<NewCharacter>();
            GameObject sex = Child(form, "Sex");
            Add<Toggle>(sex, "Male");
            Add<Toggle>(sex, "Female");
            GameObject nameRow = Child(form, "NameRow");
            Add<InputField>(nameRow, "NameField");
            Button(nameRow, "RandomName", newCharacter.ButtonRandName);
            Add<Text>(nameRow, "NameError");
            GameObject clanRow = Child(form, "ClanRow");
            Add<InputField>(clanRow, "ClanField");
            Button(clanRow, "RandomClan", newCharacter.ButtonRandClan);
            Add<Text>(clanRow, "ClanError");
            GameObject options = Child(form, "Options");
            Add<Toggle>(options, "Clan");
            Button(options, "RandomAppearance", newCharacter.ButtonRandAppearance);
            GameObject statsRow = Child(form, "StatsRow");
            Button(statsRow, "EditStats", mainStats);
            Add<Text>(statsRow, "PointsError");
            Button(statsRow, "RandomStats", newCharacter.ButtonRandMainStats);
            // A lambda, since ButtonOk takes the CharacterButtons group as an argument.
            Button(form, "FormOK", () => newCharacter.ButtonOk(buttons));
            return form;
        }

        private static void MainStatisticsMenu(GameObject characterMenu, GameObject form)
        {
            // The name holds a space, so a command cannot name this object as one word; its
            // buttons have single-word names.
            GameObject stats = Child(characterMenu, "Main Statistics");
            // As in NewCharacterForm, the component comes first so that its methods can be bound
            // as listeners.
            MainStatsMenu menu = stats.AddComponent<MainStatsMenu>();
            StatRow(stats, "Strength", menu.ButtonUpStrength, menu.ButtonDownStrength);
            StatRow(stats, "Endurance", menu.ButtonUpEndurance, menu.ButtonDownEndurance);
            StatRow(stats, "Vigilance", menu.ButtonUpVigilance, menu.ButtonDownVigilance);
            StatRow(stats, "Influence", menu.ButtonUpInfluence, menu.ButtonDownInfluence);
            StatRow(stats, "Agility", menu.ButtonUpAgility, menu.ButtonDownAgility);
            GameObject points = Child(stats, "Points");
            Child(points, "PointsLabel");
            Panel(points, "PointsBox");
            // StatsOK passes the NewCharacter form to MainStatsMenu.ButtonOk.
            Button(stats, "StatsOK", () => menu.ButtonOk(form));
        }

        private static void GameScene()
        {
            // The spawn zones sit at height 0 and cast upward to find the ground.
            new GameObject("Ground").AddComponent<TerrainCollider>().transform.position = new Vector3(0f, 5f, 0f);
            new GameObject("Spawn").AddComponent<SpawnZones>();
            // FrameRate sits on the HUD root, with a Text on its child FrameTime.
            GameObject hud = new GameObject("HUD");
            Add<Text>(hud, "FrameTime");
            hud.AddComponent<FrameRate>();
        }
        #endregion

        #region Prefabs
        private static GameObject PlayerPrefab()
        {
            // Built inactive, since a prefab is never woken.
            GameObject player = new GameObject("Player") { tag = "Player" };
            player.SetActive(false);
            // Head is a child of Player carrying the Camera and an AudioListener, the same pair
            // that CamerasPrefab builds.
            Camera head = Add<Camera>(player, "Head");
            head.gameObject.AddComponent<AudioListener>();
            head.transform.position = new Vector3(0f, 0.6f, 0f);
            Add<Renderer>(player, "Body");
            player.AddComponent<Rigidbody>();
            // The body stands with its centre 0.75 above the ground, within the 0.35 that Controls'
            // ground check reaches below a radius of 0.5.
            player.AddComponent<CapsuleCollider>().height = 1.5f;
            // FPSControl and TPSControl look up Controls with GetComponent in Awake, so Controls
            // must stay on this same object.
            player.AddComponent<Entity>();
            player.AddComponent<Player>();
            player.AddComponent<Controls>();
            player.AddComponent<FPSControl>();
            player.AddComponent<TPSControl>();
            return player;
        }

        private static GameObject CamerasPrefab()
        {
            // Built inactive like the player, with the camera two levels down: Cameras, Pivot,
            // Camera.
            GameObject rig = new GameObject("Cameras");
            rig.SetActive(false);
            Camera camera = Add<Camera>(Child(rig, "Pivot"), "Camera");
            camera.gameObject.AddComponent<AudioListener>();
            // (0, 2, -4): 2 up and 4 towards negative Z.
            camera.transform.position = new Vector3(0f, 2f, -4f);
            rig.AddComponent<TPSCamera>();
            return rig;
        }
        #endregion

        #region Tools
        private static GameObject Child(GameObject parent, string name)
        {
            GameObject child = new GameObject(name);
            // Children are made one at a time in the order of the calls, which is what puts a
            // Panel's label before its Text and a StatRow's Up button before its value.
            child.transform.parent = parent.transform;
            return child;
        }

        private static T Add<T>(GameObject parent, string name) where T : Component, new()
        {
            // The component goes on a new child called name, never on parent itself, and is
            // returned for further setup.
            return Child(parent, name).AddComponent<T>();
        }

        /// <summary>
        /// A blank label as child 0 and the Text as child 1.
        /// </summary>
        private static void Panel(GameObject parent, string name)
        {
            GameObject panel = Child(parent, name);
            Child(panel, name + "Label");
            Add<Text>(panel, name + "Text");
        }

        private static void Button(GameObject parent, string name, UnityAction onClick)
        {
            // The listener joins the Button's onClick, which the `click` command invokes.
            Add<Button>(parent, name).onClick.AddListener(onClick);
        }

        /// <summary>
        /// The + Button, the value Text and the − Button of one attribute.
        /// </summary>
        private static void StatRow(GameObject menu, string name, UnityAction up, UnityAction down)
        {
            // The row is named after the attribute, with children such as StrengthUp,
            // StrengthValue and StrengthDown in that order.
            GameObject row = Child(menu, name);
            Button(row, name + "Up", up);
            Add<Text>(row, name + "Value");
            Button(row, name + "Down", down);
        }
        #endregion
    }
}
