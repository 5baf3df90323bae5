/*
 * Drives scene 0 frame by frame with Engine.Frame and checks the game scripts through what the
 * engine classes record: animator triggers, play counts, positions, PlayerPrefs and the GUI.Drawn
 * list. Every test begins with Load, which wipes stored prefs and rebuilds the scene. Most tests
 * then unpause with Play as a frame's input, since the scene starts paused. Input given to
 * Engine.Frame runs after Start and before Update, so its effects can be asserted right after that
 * same frame.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// One class, so that the tests, which share the engine's static state, run one at a time.
public class GameTests
{
	DieuKhienNhanVat player;
	ManagerG manager;

	static T Find<T>(string name) => GameObject.Find(name).GetComponent<T>();
	static void Frames(int count)
	{
		for (int i = 0; i < count; i++)
			Engine.Frame();
	}

	// Builds scene 0 with the start's own builder, with no stored high score; no frame has run yet.
	void Load()
	{
		// PlayerPrefs lives for the whole process, so without this a score stored by an earlier
		// test would carry over.
		PlayerPrefs.DeleteAll();
		Engine.Scenes = Scene0.Build;
		Application.LoadLevel(0);
		player = Find<DieuKhienNhanVat>("NhanVat");
		manager = Find<ManagerG>("GameManager");
	}
	void Play() => manager.Pause = false;

	/// <summary>
	/// Unpauses, scores points one per frame and touches a fish. It then runs frames until the
	/// manager pauses again, giving up after 500, and adds 100 more frames before the checks.
	/// </summary>
	void GameOver(int points)
	{
		Engine.Frame(Play);
		for (int i = 0; i < points; i++)
			Engine.Frame(manager.AnDiem);
		Engine.Frame(player.daChamCa);
		for (int i = 0; i < 500 && !manager.Pause; i++)
			Engine.Frame();
		Frames(100);
	}

	[Fact]
	public void SceneStartsPausedUntilPlay()
	{
		Load();
		Engine.Frame(player.Jump);
		Frames(200);
		Assert.True(PlayerPrefs.HasKey("HighScore"));
		Assert.Equal(0f, PlayerPrefs.GetFloat("HighScore"));
		Assert.Equal(2, player.CountFart);
		Assert.Equal(0f, player.transform.position.y);
		Assert.Null(GameObject.Find("Cot"));
		Engine.Frame(Play);
		Frames(200);
		Assert.NotNull(GameObject.Find("Cot"));
	}

	[Fact]
	public void JumpSpendsBoostsUntilNoneLeft()
	{
		Load();
		Engine.Frame(Play);
		// Only three of the four jumps play a sound and a puff, and the boost count ends at zero.
		for (int i = 0; i < 4; i++)
			Engine.Frame(player.Jump);
		Assert.Equal(0, player.CountFart);
		Assert.Equal(3, player.audio.Sum(a => a.Plays));
		Assert.Equal(3, Find<ControThaKhoi>("Khoi").Ram.Plays);
		Assert.True(player.transform.position.y > 1);
		player.hoiRam();
		Assert.Equal(2, player.CountFart);
	}

	[Fact]
	public void LandingRefillsBoostsOnce()
	{
		Load();
		Engine.Frame(Play);
		Engine.Frame(player.Jump);
		Frames(2);
		Engine.Frame(player.Jump);
		var triggers = Find<Animator>("NhanVat").Triggers;
		var dust = Find<ControThaKhoi>("Khoi").Khoi;
		int dustInAir = dust.Plays;
		Assert.Contains("Chay", triggers);
		Assert.False(player.gameObject.audio.isPlaying);
		Assert.Equal(1, player.CountFart);
		Frames(100);
		Assert.Equal(2, player.CountFart);
		// Single shows that the landing sets DanhRam once in these 100 frames, not on every frame
		// spent on the ground.
		Assert.Single(triggers, "DanhRam");
		Assert.True(dust.Plays > dustInAir);
		Assert.True(player.gameObject.audio.isPlaying);
		Assert.True(player.HoiRam.isPlaying);
	}

	[Fact]
	public void WallHitKillsAndLetsThePlayerFall()
	{
		Load();
		Engine.Frame(Play);
		Engine.Frame(player.Jump);
		Frames(20);
		Engine.Frame(player.Jump);
		Frames(10);
		float x = player.transform.position.x;
		Engine.Frame();
		Assert.Contains("Die", Find<Animator>("NhanVat").Triggers);
		Assert.Equal(new[] { "nvdie" }, Find<Animator>("Main Camera").Triggers);
		Assert.True(player.hitaudio.isPlaying);
		Assert.Equal(1, Find<ControThaKhoi>("Khoi").Mau.Plays);
		Assert.True(Find<AdMobPlugin>("admob").Shown);
		Assert.False(player.collider2D.enabled);
		Assert.Equal(0f, player.rigidbody2D.gravityScale);
		Assert.True(player.transform.position.x < x);
		Engine.Frame(player.Jump);
		Assert.Equal(1, player.CountFart);
		Assert.True(player.rigidbody2D.velocity.y < 0);
		Frames(150);
		Assert.Equal(1.5f, player.rigidbody2D.gravityScale);
	}

	[Fact]
	public void FlyingFishKillsThePlayer()
	{
		Load();
		Engine.Frame(Play);
		// The fish hit is this frame's input, so its trigger, sound and blood show at once, while
		// the collider is off only after the next frame.
		Engine.Frame(player.daChamCa);
		Assert.Contains("Chay", Find<Animator>("NhanVat").Triggers);
		Assert.True(player.hitcaaudio.isPlaying);
		Assert.Equal(1, Find<ControThaKhoi>("Khoi").Mau.Plays);
		Assert.Equal(new[] { "nvdie" }, Find<Animator>("Main Camera").Triggers);
		Engine.Frame();
		Assert.False(player.collider2D.enabled);
	}

	[Fact]
	public void PointsAddToTheShownScore()
	{
		Load();
		Engine.Frame(Play);
		Engine.Frame(manager.AnDiem);
		Engine.Frame(manager.AnDiem);
		Assert.Equal(2f, manager.Score);
		Assert.Equal(2, manager.GhiDiem.Plays);
		Assert.Equal("2", Find<GUIText>("Diem").text);
		Assert.Equal("2", Find<GUIText>("DiemBong").text);
	}

	[Theory]
	[InlineData(0f, 3f)]
	[InlineData(5f, 5f)]
	public void GameOverCountsUpThenRaisesTheHighScore(float high, float kept)
	{
		Load();
		// The first frame calls every Start before the chosen high score is stored.
		Frames(1);
		PlayerPrefs.SetFloat("HighScore", high);
		GameOver(3);
		var over = Find<DrawOver>("GameManager");
		Assert.Equal(3f, over.Hdiem);
		Assert.Equal(kept, over.DiemCaoNhat);
		Assert.Equal(kept, PlayerPrefs.GetFloat("HighScore"));
		// Nen is 600 by 450, placed at (1024-600)/2 = 212 and (768-450)/2 = 159 on the 1024 by 768
		// screen; the list order is the order of drawing.
		Assert.Equal(new[] { "Nen@212,159", "\"3\"", $"\"{kept}\"", "NutChoiLai@512,468" }, GUI.Drawn);
	}

	[Fact]
	public void ReplayButtonStartsANewRun()
	{
		Load();
		GameOver(1);
		// This point lies in the replay button drawn at 512,468 with size 200 by 100. The first
		// frame's OnGUI sees the click and reloads, and the second frame runs Start on the new
		// objects.
		Engine.Click = new Vector2(550, 490);
		Frames(2);
		var next = Find<ManagerG>("GameManager");
		Assert.NotSame(manager, next);
		Assert.True(next.Pause);
		Assert.Equal(0f, next.Score);
		Assert.Equal(1f, PlayerPrefs.GetFloat("HighScore"));
	}

	[Fact]
	public void SpawnersWaitThenSpawnAtWholeHeights()
	{
		Load();
		var tru = Find<Tru>("Tru");
		var dat = Find<TruDat>("TruDat");
		tru.TimeStartMin = tru.TimeStartMax = 1;
		tru.Time_Min = dat.Time_Min = 0;
		tru.Time_Max = dat.Time_Max = 1;
		Frames(100);
		Engine.Frame(Play);
		Frames(45);
		float truX = tru.transform.position.x, datX = dat.transform.position.x;
		// A lazy query, so each assert below evaluates it again and sees columns spawned later.
		var spawned = GameObject.Live.Where(g => g.name == "Cot").Select(g => g.transform.position);
		Assert.DoesNotContain(spawned, p => p.x == truX);
		Frames(100);
		Assert.All(spawned, p => Assert.True(p.x == truX || p.x == datX));
		foreach (var x in new[] { truX, datX })
			Assert.Equal(new[] { -6f, -5f, -4f }, spawned.Where(p => p.x == x).Select(p => p.y).Distinct().OrderBy(y => y));
	}

	/// <summary>
	/// A script whose OnGUI hands drawing to a ControlTinhDiemC, so the board is drawn during the
	/// frame like any other script.
	/// </summary>
	class Bang : MonoBehaviour
	{
		public ControlTinhDiemC Diem;
		void OnGUI() => Diem.Draw();
	}

	[Fact]
	public void BoardsDrawTheirTextureAndText()
	{
		Load();
		var board = new GameObject("Bang");
		board.AddComponent<Bang>().Diem = new ControlTinhDiemC { Nen = new Texture2D(10, 10) { name = "Bang" }, ToaDo = new Vector2(5, 6) };
		board.AddComponent<ConTinhDiem>();
		Engine.Frame();
		Assert.Contains("Bang@5,6", GUI.Drawn);
		Assert.Contains(GUI.Drawn, d => d.StartsWith("\"Here is a block of text"));
	}
}
