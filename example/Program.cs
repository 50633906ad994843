// The start: plays Unity's part for the game's scripts. BuildStage lays out one stage's scene as Unity loads it
// (the scene files are not part of src/), and Main plays a throw through it, as the player and the physics would.
using System;
using UnityEngine;

public static class Program
{
	/// <summary>
	/// Seconds per host frame. It is a power of two, so Time.time sums it exactly in float: 256
	/// frames give exactly 4.
	/// </summary>
	public const float step = 1 / 64f;
	/// <summary>
	/// Product ids given to both stores. The Google test expects "total skus: 5" from this count,
	/// and buying "300cadecoins" is expected to add 300 coins.
	/// </summary>
	static readonly string[] coinPacks = { "100cadecoins", "300cadecoins", "1000cadecoins", "3000cadecoins", "10000cadecoins" };

	/// <summary>
	/// Creates a named object under parent, or at the root for null, and adds one component. The
	/// stub runs OnEnable inside AddComponent, before BuildStage sets any field. Start waits for
	/// the first Engine.Frame, when every field is set.
	/// </summary>
	static T Add<T>(string name, GameObject parent = null) where T : Component, new()
	{
		GameObject go = new GameObject(name);
		go.transform.parent = parent?.transform;
		return go.AddComponent<T>();
	}

	public static ThrowScript BuildStage()
	{
		// Clears the scene, pending Invokes and Time.time, so each call starts a fresh stage.
		// Statics such as stageManager.score keep their values, and so do PlayerPrefs.
		Engine.Unload();
		PlayerPrefs.SetString("appstore", "google");
		IAPPersistentObject iap = Add<IAPPersistentObject>("IAPPersistentObject");
		iap.googleIABProductIDs = iap.amazonProductIDs = coinPacks;
		Add<ChartboostAds>("ChartboostPersistentObject");
		Add<AppLovinAds>("ApplovinPersistentObject");
		Add<appLovinScript>("Menu");

		GameObject stage = Add<stageManager>("Stage").gameObject;
		ThrowScript thrower = Add<ThrowScript>("GameManager", stage);
		thrower.anim_Intro_Player = Add<Animator>("IntroPlayer", stage);
		thrower.intro_Player = thrower.anim_Intro_Player.gameObject;
		// Body parts go under FallGuy, which sits under IntroPlayer, so deactivating either hides
		// every part from GameObject.Find. Hips carries the Rigidbody whose velocity gives the
		// launch.
		thrower.fallGuy = new GameObject("FallGuy");
		thrower.fallGuy.transform.parent = thrower.intro_Player.transform;
		thrower.fallGuyRoot = Add<Rigidbody>("Hips", thrower.fallGuy).gameObject;
		thrower.redGrid = new GameObject("RedGrid");
		thrower.redGrid.SetActive(false);
		thrower.painCounter = Add<dfLabel>("PainCounter");
		thrower.painGO_Counter = Add<dfLabel>("PainGOCounter");
		thrower.painWIN_Counter = Add<dfLabel>("PainWINCounter");
		thrower.winPanel = Add<dfPanel>("WinPanel");
		thrower.winPanel.gameObject.AddComponent<PanelFader>().panel = thrower.winPanel;
		thrower.goPanel = Add<dfPanel>("GameOverPanel");
		thrower.winPanel.Opacity = thrower.goPanel.Opacity = 0;
		thrower.firstButton = Add<dfButton>("FirstButton");
		thrower.skipBtn = Add<dfButton>("SkipButton");
		thrower.upSlider = Add<dfSlider>("UpSlider");
		thrower.leftSlider = Add<dfSlider>("LeftSlider");
		thrower.throwSound = new AudioClip { name = "throw" };
		thrower.PressedSound = new AudioClip { name = "press" };
		thrower.PressedSound2 = new AudioClip { name = "press2" };
		thrower.up = true;
		thrower.upSliderSpeed = 1000;

		PainManager painManager = Add<PainManager>("PainManager", stage);
		painManager.gameObject.tag = "PainManager";
		painManager.gameObject.AddComponent<Renderer>().materials = new Material[8];
		for (int i = 0; i < 8; i++)
		{
			painManager.renderer.materials[i] = new Material();
		}
		// Shared template. The stub's Instantiate makes an empty copy named "HitEffect(Clone)".
		GameObject hit = new GameObject("HitEffect");
		AudioClip[] smacks = { new AudioClip { name = "smack1" }, new AudioClip { name = "smack2" } };
		// Each name must match a public smack field "is_" + name, spelled as here. Otherwise
		// GetField gives null and SetValue throws.
		foreach (string part in new[] { "Head", "Chest", "ArmL", "ArmR", "LegL", "LegR", "ThigeL", "ThigeR" })
		{
			smack body = Add<smack>(part, thrower.fallGuy);
			// failTrigger reacts only to this tag, and Enter passes the Collider added on the next
			// line.
			body.gameObject.tag = "Player";
			body.gameObject.AddComponent<Collider>();
			body.gameObject.AddComponent<Rigidbody>();
			typeof(smack).GetField("is_" + part).SetValue(body, true);
			body.hit = hit;
			body.smacks = smacks;
		}

		exitTrigger exit = Add<exitTrigger>("Exit", stage);
		exit.gameManager = thrower.gameObject;
		exit.winSound = new AudioClip { name = "win" };
		Add<failTrigger>("FailZone", stage).gameManager = thrower.gameObject;
		carRandomiser car = Add<SimpleMove>("Car", stage).gameObject.AddComponent<carRandomiser>();
		car.carMats = new[] { new Material(), new Material() };
		car.colors = new[] { Color.red, Color.yellow, new Color(0, 0, 1, 1) };
		return thrower;
	}

	public static void Run(float seconds)
	{
		// Rounds to whole frames: 0.25 s is 16 frames, and 4 + step is 257, which leaves Time.time
		// just past 4.
		for (int frame = 0; frame < Math.Round(seconds / step); frame++)
		{
			Engine.Frame(step);
		}
	}

	public static void Hit(string part, float speed)
	{
		// Fakes a collision: the part's own components get OnCollisionEnter with an upward
		// relative velocity of that speed. A part that is inactive or absent makes Find give null,
		// and the call throws.
		GameObject.Find(part).SendMessage("OnCollisionEnter", new Collision { relativeVelocity = Vector3.up * speed });
	}

	public static void Enter(string trigger, GameObject body)
	{
		GameObject.Find(trigger).SendMessage("OnTriggerEnter", body.GetComponent<Collider>());
	}

	static void Main()
	{
		ThrowScript thrower = BuildStage();
		Run(4 + step);
		Console.WriteLine("Idle: power slider shown " + thrower.upSlider.IsVisible + ", button shown " + thrower.firstButton.IsVisible);
		Run(0.5f);
		// setHeight freezes the power meter. jumper then launches, and the stub's AddForce turns
		// this at once into velocity z = -power × 0.02 and y = upPower × 0.02.
		thrower.setHeight();
		Console.WriteLine("Power: " + thrower.fwdPower);
		thrower.jumper();
		Vector3 velocity = thrower.fallGuyRoot.rigidbody.velocity;
		Console.WriteLine("Launch velocity: " + velocity.x + ", " + velocity.y + ", " + velocity.z);
		foreach (var (part, speed) in new[] { ("Head", 12f), ("LegL", 5f), ("Chest", 25f) })
		{
			Run(0.25f);
			Hit(part, speed);
			Run(step);
			Console.WriteLine("Hit on " + part + " at " + speed + ": pain " + thrower.painCounter.Text);
		}
		Enter("Exit", GameObject.Find("Chest"));
		// The fade test shows 0.5 opacity after 0.5 s, so 1.5 s is enough to reach 1.
		Run(1.5f);
		Console.WriteLine("Win panel: shown " + thrower.winPanel.IsVisible + ", opacity " + thrower.winPanel.Opacity);
		Console.WriteLine("Score: " + stageManager.score);
		// With the stub billing every purchase fails, so the coin total printed next is unchanged.
		GameObject.Find("IAPPersistentObject").SendMessage("TryToConsumeProduct", "300cadecoins");
		Console.WriteLine("Coins: " + PlayerPrefs.GetInt("totalCoins"));
	}
}
