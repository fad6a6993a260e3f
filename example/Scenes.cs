using UnityEngine;

//builds what the Menu and Game scene files hold: the objects, their components and inspector values; art and sound are blank placeholders
public static class Scenes
{
	//the Menu scene
	public static void Menu()
	{
		// The tests expect these colours: grey at rest, yellow while hovered, and red for the
		// title.
		Color grey = new Color(0.8f, 0.8f, 0.8f, 1);
		Color yellow = new Color(1, 1, 0, 1);
		MenuButton start = Text("Start", 0.5f, 0.5f, "Start game").gameObject.AddComponent<MenuButton>();
		start.func = 1;
		start._color = grey;
		start._overColor = yellow;
		MenuButton tutorial = Text("Tutorial", 0.5f, 0.4f, "Tutorial").gameObject.AddComponent<MenuButton>();
		tutorial.func = 0;
		tutorial._color = grey;
		tutorial._overColor = yellow;
		Text("Title", 0.5f, 0.8f, "Three Lanes").gameObject.AddComponent<TextColor>()._color = new Color(1, 0, 0, 1);
		new GameObject("bloodfx").AddComponent<ParticleSystem>().duration = 1f;
		// The tests find this object by name after the next level has loaded.
		new GameObject("Music").AddComponent<DontDestroy>();
	}

	//the Game scene: player 0's base near (8, 6), BaseUpper near (-16, -16), the lanes between them
	public static void Game()
	{
		GameObject damageFx = Fx("DamageFx");
		GameObject destroyFx = Fx("DestroyFx");
		GameObject arrow = new GameObject("Arrow", true);
		arrow.AddComponent<Arrow>()._damageFx = damageFx;
		Body(arrow, 0.25f).isTrigger = true;

		Warrior warrior = Prefab<Warrior>("Warrior", damageFx, destroyFx);
		Archer archer = Prefab<Archer>("Archer", damageFx, destroyFx);
		archer._projectile = arrow;
		Healer healer = Prefab<Healer>("Healer", damageFx, destroyFx);
		healer._healFx = Fx("HealFx");
		healer._healDmgFx = Fx("HealDamageFx");
		healer._healSfx = new AudioClip { name = "heal" };
		healer._manaBg = new Texture { name = "manaBg" };
		healer._manaFg = new Texture { name = "manaFg" };
		// This order fixes each unit type's index: 0 warrior, 1 archer, 2 healer. The buttons'
		// _buttonId and the three team colours per side follow the same order.
		GameObject[] units = { warrior.gameObject, archer.gameObject, healer.gameObject };

		// A single prefab tile. The tests find 25, 12 and 25 tiles laid from it along the three
		// lanes, with the end tiles drawn in _homeMat.
		GameObject grid = new GameObject("Grid", true);
		grid.AddComponent<Grid>()._homeMat = new Material { name = "home" };
		grid.AddComponent<Renderer>().material = new Material { name = "tile" };
		grid.AddComponent<ParticleSystem>().loop = true;
		Body(grid, 1f);
		new GameObject("Pathing").AddComponent<Pathing>()._pfGrid = grid;

		Manager manager = new GameObject("Manager").AddComponent<Manager>();
		manager.gameObject.AddComponent<AudioSource>();
		manager._selectProduceUnitSfx = new AudioClip { name = "select" };
		manager._winSfx = new AudioClip { name = "win" };
		manager._teamColors0 = new Color[] { new Color(0, 0, 1, 1), new Color(0, 0.5f, 1, 1), new Color(0, 1, 1, 1) };
		manager._teamColors1 = new Color[] { new Color(1, 0, 0, 1), new Color(1, 0.5f, 0, 1), new Color(1, 0, 1, 1) };
		// Index 0 is player 0's base and index 1 the opponent's. They sit at (7, 0.8, 7) and (-17,
		// 0.8, -17), each -5 ± 12.
		manager._bases = new HomeBase[] { Base("BaseLower", 7, units, damageFx, destroyFx), Base("BaseUpper", -17, units, damageFx, destroyFx) };
		//player 1's nodes mirror player 0's about (-5, -5)
		float[] nodes = { 10, 2, 2, 10, 4, 0, 0, 4 };
		manager._nodes0 = new BaseNode[4];
		manager._nodes1 = new BaseNode[4];
		for(int i = 0; i < 4; i++)
		{
			manager._nodes0[i] = Node("Node" + i, nodes[i * 2], nodes[i * 2 + 1], arrow, damageFx, destroyFx);
			// Each coordinate c becomes -10 - c, so Node0 at (10, 2) faces NodeUpper0 at (-20,
			// -12).
			manager._nodes1[i] = Node("NodeUpper" + i, -10 - nodes[i * 2], -10 - nodes[i * 2 + 1], arrow, damageFx, destroyFx);
		}

		Text("MouseOverText", 0.5f, 0.5f, "");
		Text("MouseOverTextShadow", 0.5f, 0.5f, "");
		Text("SlotText", 0.9f, 0.95f, "");
		Text("MiddleText", 0.5f, 0.6f, "");
		Text("QuitButton", 0.5f, 0.4f, "Back to menu").gameObject.AddComponent<QuitButton>();
		// The frame is 60 wide at x 4, around a 48-wide button at 10 + 60 × i, with 6 to spare on
		// each side. The tests see it move to 64 for button 1 and to 124 for button 2.
		new GameObject("IconSelect").AddComponent<GUITexture>().pixelInset = new Rect(4, -70, 60, 60);
		string[] buttons = { "WarriorButton", "ArcherButton", "HealerButton" };
		for(int i = 0; i < 3; i++)
		{
			GameObject button = new GameObject(buttons[i]);
			button.AddComponent<GUITexture>().pixelInset = new Rect(10 + 60 * i, -64, 48, 48);
			button.AddComponent<Button>()._buttonId = i;
			button.AddComponent<GUIOver>();
		}
		GameObject cameraBase = new GameObject("CameraBase");
		// It sits 20 up over (-5, -5), the point the two sides mirror about.
		cameraBase.transform.position = new Vector3(-5, 20, -5);
		cameraBase.AddComponent<CameraBase>();
		cameraBase.AddComponent<Camera>();
	}

	/// <summary>
	/// x and y are fractions of the screen, as GUIText reads them from its transform, so (0.5, 0.5)
	/// is the centre.
	/// </summary>
	static GUIText Text(string name, float x, float y, string text)
	{
		GUIText guiText = new GameObject(name).AddComponent<GUIText>();
		guiText.transform.position = new Vector3(x, y, 0);
		guiText.text = text;
		return guiText;
	}

	//a short effect that plays on awake and destroys itself when done
	static GameObject Fx(string name)
	{
		// The flag is the one Unit<T> passes as prefab; the tests find clones named like
		// DamageFx(Clone).
		GameObject fx = new GameObject(name, true);
		ParticleSystem particles = fx.AddComponent<ParticleSystem>();
		particles.duration = 0.5f;
		particles.playOnAwake = true;
		fx.AddComponent<AutoDestroy>();
		return fx;
	}

	static Collider Body(GameObject go, float radius)
	{
		Collider collider = go.AddComponent<Collider>();
		collider.radius = radius;
		return collider;
	}

	//a unit, base or node with its sound source, collider, effects, health bar and sounds
	static T Unit<T>(string name, Vector3 position, bool prefab, float radius, GameObject damageFx, GameObject destroyFx) where T : Unit, new()
	{
		// The sound source and collider are added before T, so they exist from the moment T is
		// added; the fields below are set only after that.
		GameObject go = new GameObject(name, prefab);
		go.transform.position = position;
		go.AddComponent<AudioSource>();
		Body(go, radius);
		T unit = go.AddComponent<T>();
		unit._damageFx = damageFx;
		unit._destroyFx = destroyFx;
		unit._damageSfx = new AudioClip { name = "damage" };
		unit._destroySfx = new AudioClip { name = "destroy" };
		unit._progressBg = new Texture { name = "hpBg" };
		unit._progressFg = new Texture { name = "hpFg" };
		return unit;
	}

	static T Prefab<T>(string name, GameObject damageFx, GameObject destroyFx) where T : MovingUnit, new()
	{
		T unit = Unit<T>(name, new Vector3(0, 0, 0), true, 0.5f, damageFx, destroyFx);
		unit.gameObject.AddComponent<Renderer>().material = new Material { name = name };
		unit._stoppedTex = new Texture2D { name = "stopped" };
		return unit;
	}

	static HomeBase Base(string name, float xz, GameObject[] units, GameObject damageFx, GameObject destroyFx)
	{
		HomeBase homeBase = Unit<HomeBase>(name, new Vector3(xz, 0.8f, xz), false, 1f, damageFx, destroyFx);
		homeBase._pfUnits = units;
		homeBase._startBuild = new AudioClip { name = "buildStart" };
		homeBase._finishedBuild = new AudioClip { name = "buildFinished" };
		homeBase._buildBg = new Texture { name = "buildBg" };
		homeBase._buildFg = new Texture { name = "buildFg" };
		return homeBase;
	}

	static BaseNode Node(string name, float x, float z, GameObject arrow, GameObject damageFx, GameObject destroyFx)
	{
		BaseNode node = Unit<BaseNode>(name, new Vector3(x, 0.8f, z), false, 0.75f, damageFx, destroyFx);
		node._projectile = arrow;
		return node;
	}
}
