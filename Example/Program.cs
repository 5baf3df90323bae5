// The start: builds scene 0 in code, then hands each typed command to the scripts as Unity's input
// and the scene's triggers would, runs frames and prints one status line.
using System;
using System.Linq;
using UnityEngine;

// Registers Scene0.Build as the scene builder and loads scene 0, then reads commands until
// standard input ends. Each command picks at most one action, which runs as the input of the first
// frame only, after the Start calls and before Update. wait N runs N frames with no input. After
// the frames, the status line reads the objects again, and every live Animator's triggers are
// cleared so that each line lists only the triggers set since the previous command.
Engine.Scenes = Scene0.Build;
Application.LoadLevel(0);
string line;
while ((line = Console.ReadLine()) != null)
{
	// RemoveEmptyEntries turns a blank line into an empty array, whose FirstOrDefault is null, so
	// it falls to the help text.
	var word = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
	// Looked up again for each command, because a replay click reloads the scene with new objects.
	var player = GameObject.Find("NhanVat").GetComponent<DieuKhienNhanVat>();
	var manager = GameObject.Find("GameManager").GetComponent<ManagerG>();
	int frames = 1;
	Action input = null;
	switch (word.FirstOrDefault())
	{
		case "play": input = () => manager.Pause = false; break;
		case "jump": input = player.Jump; break;
		case "point": input = manager.AnDiem; break;
		case "fish": input = player.daChamCa; break;
		case "refill": input = player.hoiRam; break;
		// TryParse writes straight into frames, so wait 50 runs 50 frames, one second of Time.time
		// at 0.02 each; wait 0 runs no frame but still prints the status.
		case "wait" when word.Length == 2 && int.TryParse(word[1], out frames): break;
		case "click" when word.Length == 3 && float.TryParse(word[1], out var x) && float.TryParse(word[2], out var y):
			// A second frame starts the scene that the click may have loaded.
			Engine.Click = new Vector2(x, y);
			frames = 2;
			break;
		default:
			Console.WriteLine("commands: play, jump, point, fish, refill, wait N, click X Y");
			continue;
	}
	// Clearing input in the increment gives the action to the first frame alone.
	for (int i = 0; i < frames; i++, input = null)
		Engine.Frame(input);
	// Gathered after the frames, so the animators of a reloaded scene are the ones read and
	// cleared.
	var animators = GameObject.Live.Select(g => g.GetComponent<Animator>()).Where(a => a != null).ToList();
	player = GameObject.Find("NhanVat").GetComponent<DieuKhienNhanVat>();
	Console.WriteLine($"t={Time.time:0.00} y={player.transform.position.y:0.00} boosts={player.CountFart} " +
		$"score={GameObject.Find("Diem").guiText.text} paused={GameObject.Find("GameManager").GetComponent<ManagerG>().Pause} " +
		$"triggers=[{string.Join(",", animators.SelectMany(a => a.Triggers).Distinct())}] ad={GameObject.Find("admob").GetComponent<AdMobPlugin>().Shown} " +
		$"high={PlayerPrefs.GetFloat("HighScore")} drew=[{string.Join(" ", GUI.Drawn)}]");
	// Without this clear, triggers from every earlier command would pile up in the status line.
	animators.ForEach(a => a.Triggers.Clear());
}

public static class Scene0
{
	static Texture2D Art(string name, int width, int height) => new Texture2D(width, height) { name = name };

	/// <summary>
	/// The position is set before parenting, and the parent setter does not move the child, so x
	/// and y are world positions; under the player at the origin they are also offsets.
	/// </summary>
	static GameObject Thing(string name, float x, float y, Transform parent = null)
	{
		var thing = new GameObject(name);
		thing.transform.position = new Vector3(x, y, 0);
		if (parent != null)
			thing.transform.parent = parent;
		return thing;
	}

	static GameObject Box(GameObject thing, float width, float height, string layer)
	{
		thing.layer = LayerMask.NameToLayer(layer);
		thing.AddComponent<Collider2D>().size = new Vector2(width, height);
		return thing;
	}

	public static void Build(int level)
	{
		var manager = Thing("GameManager", 0, 0);
		manager.AddComponent<ManagerG>().GhiDiem = manager.AddComponent<AudioSource>();
		var over = manager.AddComponent<DrawOver>();
		over.Nen = Art("Nen", 600, 450);
		over.NutChoiLai = Art("NutChoiLai", 200, 100);
		over.NutChoiLaiNhap = Art("NutChoiLaiNhap", 200, 100);
		Thing("Diem", 0, 0).AddComponent<GUIText>().text = "0";
		Thing("DiemBong", 0, 0).AddComponent<GUIText>().text = "0";
		Thing("Main Camera", 0, 0).AddComponent<Animator>();
		Thing("admob", 0, 0).AddComponent<AdMobPlugin>();

		// The player stands on the ground; the first AudioSource is its running sound.
		var player = Box(Thing("NhanVat", 0, 0), 1, 1, "Default");
		player.AddComponent<AudioSource>();
		player.AddComponent<Animator>();
		player.AddComponent<Rigidbody2D>();
		player.AddComponent<Renderer>();
		var nhanVat = player.AddComponent<DieuKhienNhanVat>();
		nhanVat.SpeedMax = 20;
		nhanVat.Speedf = 1;
		// Added after the running sound, so gameObject.audio, which returns the first AudioSource,
		// never picks these.
		nhanVat.audio = new[] { player.AddComponent<AudioSource>(), player.AddComponent<AudioSource>() };
		nhanVat.hitaudio = player.AddComponent<AudioSource>();
		nhanVat.hitcaaudio = player.AddComponent<AudioSource>();
		nhanVat.HoiRam = player.AddComponent<AudioSource>();
		// The two ground checks sit 0.1 below the player's box, whose bottom is at -0.5, which
		// puts them inside the ground box from -1.5 to -0.5.
		Thing("CheckChamDat", -0.3f, -0.6f, player.transform);
		Thing("CheckChamDat2", 0.3f, -0.6f, player.transform);
		Thing("CheckChamTuong", 0.6f, 0, player.transform);
		Thing("CheckCaBay", 0.6f, 0.5f, player.transform);
		var khoi = Thing("Khoi", -0.5f, -0.5f, player.transform).AddComponent<ControThaKhoi>();
		khoi.Ram = khoi.gameObject.AddComponent<ParticleSystem>();
		khoi.Khoi = khoi.gameObject.AddComponent<ParticleSystem>();
		khoi.Mau = khoi.gameObject.AddComponent<ParticleSystem>();

		// It is 100 wide and centred at x 0, so it covers x -50 to 50, with its top at -0.5, where
		// the player's box rests.
		Box(Thing("Dat", 0, -1), 100, 1, "Dat");
		// High enough that one jump passes under it and a second one in the air runs into it.
		Box(Thing("Khoi Dat", 1, 6), 1, 1, "Dat");
		// A prefab stays out of GameObject.Live, so Find("Cot") gives null until a spawner copies
		// it.
		var cot = Box(new GameObject("Cot", prefab: true), 1, 2, "Dat");
		var tru = Thing("Tru", 12, 0).AddComponent<Tru>();
		tru.TimeStartMin = 1;
		tru.TimeStartMax = 2;
		tru.Cot = new[] { cot };
		Thing("TruDat", 14, 0).AddComponent<TruDat>().Cot = new[] { cot };
	}
}
