/*
 * Builds each scene's objects by hand and fills in the fields that an inspector would set. Each
 * builder except Part, Prefab and Rocket first calls Engine.Clear, which destroys all objects,
 * coroutines and timers but keeps statics. For that reason the builders reset the DataHandler
 * values that their scene depends on. Fields are mostly set after AddComponent, so Awake has
 * already run by then. Start sees them on the first frame of Engine.Run.
 */
using UnityEngine;

/// <summary>
/// Builds the objects that a scene would hold, with the values that its inspector would give.
/// Each builder but Rocket starts a new scene.
/// </summary>
public static class Scenes
{
	/// <summary>
	/// The parent is set first because the stub's parent setter keeps the world position;
	/// localPosition is then taken relative to that parent. In the other order, localPosition would
	/// act as a world position.
	/// </summary>
	public static GameObject Part (string name, Transform parent, Vector3 localPosition)
	{
		var part = new GameObject (name);
		part.transform.parent = parent;
		part.transform.localPosition = localPosition;
		return part;
	}

	/// <summary>
	/// Inactive, so its behaviours get no Awake, Start or Update and FindObjectsOfType skips it;
	/// Instantiate's copies come out active.
	/// </summary>
	static GameObject Prefab (string name)
	{
		var prefab = new GameObject (name);
		prefab.SetActive (false);
		return prefab;
	}

	/// <summary>The main menu: its buttons, the sound manager and the helicopter with six menu cars.</summary>
	public static MainMenuChopperHandler Menu (int carNo)
	{
		Engine.Clear ();
		// Set before any menu script is added, so it is already in place when their Awake runs.
		DataHandler.ChoosenCarNo = carNo;
		var menu = new GameObject ("Menu").AddComponent<MainMenu> ();
		menu._Buttons = new GameObject[3];
		for (int i = 0; i < menu._Buttons.Length; i++) {
			menu._Buttons[i] = Part ("Button" + i, menu.transform, new Vector3 (i, 0f, 0f));
			// MainMenu's SetButtons finds this collider with GetComponent<Collider> and switches
			// its enabled flag.
			menu._Buttons[i].AddComponent<BoxCollider> ();
		}
		var sound = new GameObject ("Sound");
		// The AudioSource goes on first, since SoundManagerCustom plays through the AudioSource on
		// its own object.
		sound.AddComponent<AudioSource> ();
		// One clip, at index 0, which is SoundClip.ChooperRope's value.
		sound.AddComponent<SoundManagerCustom> ()._Clips = new[] { new AudioClip { name = "ChooperRope" } };

		var chopper = new GameObject ("Chopper").AddComponent<MainMenuChopperHandler> ();
		var body = chopper.transform;
		chopper._ChopperStartZPos = new Vector3 (0f, 4f, -30f);
		chopper._ChopperEndZPos = new Vector3 (0f, 4f, 0f);
		chopper._ChopperEndZRot = new Vector3 (0f, 10f, 0f);
		chopper._CageDownPos = new Vector3 (0f, -3f, 0f);
		chopper._ChopperDoorL = Part ("DoorL", body, new Vector3 (-1f, 0f, 0f));
		chopper._ChopperDoorR = Part ("DoorR", body, new Vector3 (1f, 0f, 0f));
		chopper._Cage = Part ("Cage", body, new Vector3 (0f, -1f, 0f));
		chopper._CageDoor = Part ("CageDoor", chopper._Cage.transform, new Vector3 (0f, 0f, 1f));
		chopper._InnerCage = Part ("InnerCage", chopper._Cage.transform, Vector3.zero);
		chopper._Holder1 = Part ("Holder1", chopper._Cage.transform, new Vector3 (-1f, 0f, 0f));
		chopper._Holder2 = Part ("Holder2", chopper._Cage.transform, Vector3.zero);
		chopper._Holder3 = Part ("Holder3", chopper._Cage.transform, new Vector3 (1f, 0f, 0f));
		// The fills have no parent, so these local positions are world positions.
		chopper._FillTopSpeed = Part ("FillTopSpeed", null, new Vector3 (0f, 2f, 0f)).transform;
		chopper._FillAcce = Part ("FillAcce", null, new Vector3 (0f, 1f, 0f)).transform;
		chopper._FillHandling = Part ("FillHandling", null, Vector3.zero).transform;
		foreach (var fill in new[] { chopper._FillTopSpeed, chopper._FillAcce, chopper._FillHandling })
			fill.localScale = new Vector3 (2f, 0.2f, 1f);
		chopper._ChopperRenders = new[] { chopper.gameObject.AddComponent<Renderer> (), chopper._Cage.AddComponent<Renderer> () };
		// One inactive prefab per car, Car0 to Car5; inactive objects are not returned by
		// FindObjectsOfType.
		chopper.MenuCars = new GameObject[DataHandler.TotalCars];
		for (int i = 0; i < chopper.MenuCars.Length; i++)
			chopper.MenuCars[i] = Prefab ("Car" + i);
		return chopper;
	}

	/// <summary>The truck with its controller, boost, damage and trigger collider.</summary>
	public static CarController Truck (float boost)
	{
		Engine.Clear ();
		// These statics outlive Engine.Clear, so a truck scene starts from full health, no game
		// over and the given reserve.
		DataHandler.GameOver = false;
		DataHandler.TruckHealth = 1f;
		DataHandler.RemainingBoost = boost;
		var truck = new GameObject ("Truck");
		var car = truck.AddComponent<CarController> ();
		// Set after Awake but before the first frame, so CarController.Start passes 80 and 40 on
		// to BoostHandler.
		car._MaxForwardSpeed = 80f;
		car._MaxTorque = 40f;
		truck.AddComponent<Rigidbody> ();
		truck.AddComponent<BoostHandler> ();
		var damage = truck.AddComponent<CarDamageHandler> ();
		damage.Car = truck.transform;
		damage.triggerCollider = Part ("Trigger", truck.transform, Vector3.zero).transform;
		// The trigger box is 3.6 wide, 2.5 high and 1 deep, centred on the truck.
		damage.triggerCollider.gameObject.AddComponent<BoxCollider> ().size = new Vector3 (3.6f, 2.5f, 1f);
		return car;
	}

	/// <summary>A wheel of car carNo over a ground box on layer 8, its collider 1.2 up.</summary>
	public static WheelController Wheel (float rpm, int carNo)
	{
		Engine.Clear ();
		DataHandler.ChoosenCarNo = carNo;
		// The 1-unit-high ground box is centred on the origin, so its top is at y 0.5.
		var ground = new GameObject ("Ground") { layer = 8 };
		ground.AddComponent<BoxCollider> ().size = new Vector3 (50f, 1f, 50f);
		// The axle sits 1.2 up with a 0.4 radius and 0.5 of suspension travel.
		var axle = Part ("Axle", null, new Vector3 (0f, 1.2f, 0f)).AddComponent<WheelCollider> ();
		axle.rpm = rpm;
		axle.radius = 0.4f;
		axle.suspensionDistance = 0.5f;
		var wheel = Part ("Wheel", null, axle.transform.position).AddComponent<WheelController> ();
		wheel._WheelCollider = axle;
		// Mask 256 matches only layer 8, as the stub's Raycast tests (1 << layer) & mask.
		wheel._Layer = 1 << 8;
		return wheel;
	}

	public static ChopperControl Chopper (ChopperAction state, int musicEnabled)
	{
		Engine.Clear ();
		// Set before ChopperControl is added, so it is already in place when that script's Awake
		// runs.
		DataHandler.MusicEnabled = musicEnabled;
		var body = Part ("Helicopter", null, new Vector3 (0f, 10f, 0f));
		body.AddComponent<AudioSource> ();
		var chopper = body.AddComponent<ChopperControl> ();
		chopper._EndPos = new Vector3 (20f, 10f, 0f);
		chopper.ChopperState = state;
		chopper.Speed = 4f;
		return chopper;
	}

	/// <summary>A rocket prefab: it climbs and then plays its burst.</summary>
	public static GameObject Rocket ()
	{
		// A rocket is only copied by Instantiate; it gets no Engine.Clear because it belongs to
		// the fireworks scene.
		var rocket = Prefab ("Rocket");
		var move = rocket.AddComponent<MoveTheParticle> ();
		move.SpeedY = 10f;
		move.DelayTime = 0.2f;
		move.FireWorkEffect = rocket.AddComponent<ParticleSystem> ();
		return rocket;
	}

	/// <summary>Four rockets, one each 0.5 seconds.</summary>
	public static GenerateFireWorkParticle Fireworks ()
	{
		Engine.Clear ();
		var fireworks = new GameObject ("Fireworks").AddComponent<GenerateFireWorkParticle> ();
		// A single prefab, so each rocket comes from the same one.
		fireworks.FireworkPrefab = new[] { Rocket () };
		fireworks.HowmanyTimes = 4;
		fireworks.DelayTime = 2f;
		fireworks.RotationMax_X = fireworks.RotationMax_Z = 20f;
		return fireworks;
	}

	public static OffSetManager Offset ()
	{
		Engine.Clear ();
		var offset = new GameObject ("Road").AddComponent<OffSetManager> ();
		// The material is built by the scene; the script moves its mainTextureOffset.
		offset._mMyMaterial = new Material ();
		offset._fSpeedX = 0.25f;
		return offset;
	}

	public static AdsHandler Ads ()
	{
		Engine.Clear ();
		return new GameObject ("Ads").AddComponent<AdsHandler> ();
	}

	/// <summary>A scroll menu with one item.</summary>
	public static GUIItem ScrollMenu ()
	{
		Engine.Clear ();
		var menu = new GameObject ("ScrollMenu");
		menu.AddComponent<ScrollMenuItemManager> ();
		// The item's parent holds the ScrollMenuItemManager, and that parent is where GUIItem
		// looks for its ScrollAndPaging on a tap.
		return Part ("Item", menu.transform, Vector3.zero).AddComponent<GUIItem> ();
	}
}
