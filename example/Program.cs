using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Object = UnityEngine.Object;

/// <summary>
/// Does the engine's part: builds each scene, runs its frames, delivers what a player and the
/// physics would cause, and prints what the scripts did.
/// </summary>
public static class Program
{
	static void Show (string label, object value) => Console.WriteLine (label + ": " + value);

	static string OnOff (bool value) => value ? "on" : "off";

	/// <summary>
	/// Names the first child of the chopper's inner cage; the stub's GetChild orders children by
	/// when their objects were made.
	/// </summary>
	public static string CarInCage (MainMenuChopperHandler chopper) => chopper._InnerCage.transform.GetChild (0).gameObject.name;

	/// <summary>
	/// Reads each fill's x scale with two decimals; Scenes.Menu starts all three at 2.
	/// </summary>
	public static string Bars (MainMenuChopperHandler chopper) =>
		$"{chopper._FillTopSpeed.localScale.x:0.00} {chopper._FillAcce.localScale.x:0.00} {chopper._FillHandling.localScale.x:0.00}";

	/// <summary>Runs frames for `seconds` and gathers every rocket that was alive in any of them.</summary>
	public static HashSet<MoveTheParticle> Watch (float seconds)
	{
		var rockets = new HashSet<MoveTheParticle> ();
		// Counts frames of 0.02 s while the counter is below seconds / 0.02, so 5 seconds gives
		// about 250 frames.
		for (int i = 0; i < seconds / 0.02f; i++) {
			Engine.Run (0.02f);
			// FindObjectsOfType returns only active objects, so gathering after every frame also
			// keeps rockets that are gone by the end; the set counts each rocket once.
			rockets.UnionWith (Object.FindObjectsOfType<MoveTheParticle> ());
		}
		return rockets;
	}

	/// <summary>Boost held for `frames` frames, as the boost button calls it.</summary>
	public static void HoldBoost (int frames)
	{
		// Boost is called before its frame runs, so 10 frames give 10 calls and 0.2 s of time.
		for (int i = 0; i < frames; i++) {
			BoostHandler.Instance.Boost ();
			Engine.Run (0.02f);
		}
	}

	public static void Main ()
	{
		// MainMenu.Instance is set by Awake during the AddComponent inside Scenes.Menu, so it can
		// be read before any frame runs.
		var chopper = Scenes.Menu (2);
		var button = MainMenu.Instance._Buttons[0].GetComponent<Collider> ();
		// Engine.Run turns seconds into frames of 0.02 s: 1 s is 50 frames, and the first of them
		// calls each Start.
		Engine.Run (1f);
		Show ("menu: buttons during the intro", OnOff (button.enabled));
		Engine.Run (2f);
		Show ("menu: buttons at the end of the intro", OnOff (button.enabled));
		Show ("menu: car in the cage", CarInCage (chopper));
		Show ("menu: bar widths (top speed, acceleration, handling)", Bars (chopper));
		chopper.ChangeCar (4);
		Show ("menu: car button 4, buttons", OnOff (button.enabled));
		Engine.Run (2f);
		Show ("menu: car in the cage", CarInCage (chopper) + ", bars " + Bars (chopper) + ", buttons " + OnOff (button.enabled));
		chopper.ChangeCar (5);
		Show ("menu: special cart, cars shown", string.Join (" ", Object.FindObjectsOfType<Transform> ().Select (t => t.gameObject.name).Where (n => n.StartsWith ("Car"))));
		Show ("menu: special cart, cage", OnOff (chopper._InnerCage.activeSelf) + ", helicopter renderers " + OnOff (chopper._ChopperRenders[0].enabled));
		chopper.ChangeCar (9);
		Show ("menu: car 9, chosen car", DataHandler.ChoosenCarNo);

		var car = Scenes.Truck (0.5f);
		// Five frames let CarController.Start hand its 80 and 40 to BoostHandler as the normal
		// values before any boost.
		Engine.Run (0.1f);
		HoldBoost (10);
		Show ("boost: held 10 frames, speed and torque", car._MaxForwardSpeed + " " + car._MaxTorque + ", reserve " + DataHandler.RemainingBoost.ToString ("0.00"));
		// The reserve is set straight to zero, and one Boost call with no frame after it shows
		// what Boost does on an empty reserve.
		DataHandler.RemainingBoost = 0f;
		BoostHandler.Instance.Boost ();
		Show ("boost: empty reserve, speed and torque", car._MaxForwardSpeed + " " + car._MaxTorque);
		BoostHandler.Instance.BoostRemaining = 3f;
		Show ("boost: refuel of 3, reserve", DataHandler.RemainingBoost);
		BoostHandler.Instance.HeadStartBoost ();
		Engine.Run (0.5f);
		Show ("boost: head start after 0.5 s, speed", car._MaxForwardSpeed);
		Engine.Run (0.6f);
		Show ("boost: head start after 1.1 s, speed", car._MaxForwardSpeed);
		// The rock is a bare BoxCollider; SendMessage passes it as the one argument, so every
		// truck component with a one-parameter OnTriggerEnter receives it.
		var rock = new GameObject ("Rock").AddComponent<BoxCollider> ();
		car.gameObject.SendMessage ("OnTriggerEnter", rock);
		// No frame runs between the two hits.
		car.gameObject.SendMessage ("OnTriggerEnter", rock);
		Show ("damage: two hits in one frame, health", DataHandler.TruckHealth.ToString ("0.00"));
		// At most 30 more hits, 10 frames apart, stopping as soon as GameOver is set.
		for (int i = 0; i < 30 && !DataHandler.GameOver; i++) {
			Engine.Run (0.2f);
			car.gameObject.SendMessage ("OnTriggerEnter", rock);
		}
		Show ("damage: after more hits, health", DataHandler.TruckHealth + ", game over " + DataHandler.GameOver);

		var wheel = Scenes.Wheel (60f, 0);
		Engine.Run (0.5f);
		Show ("wheel: on the ground at 60 rpm, height", wheel.transform.position.y.ToString ("0.00") + ", spun " + wheel.transform.localEulerAngles.x.ToString ("0") + " degrees in 0.5 s");
		// The wheel scene holds one BoxCollider, the ground, so index 0 is the ground; once it is
		// inactive, the stub's Raycast no longer finds it.
		Object.FindObjectsOfType<BoxCollider> ()[0].gameObject.SetActive (false);
		Engine.Run (0.2f);
		Show ("wheel: 0.2 s after the ground is gone, height", wheel.transform.position.y.ToString ("0.00"));

		foreach (var state in new[] { ChopperAction.Drop, ChopperAction.PickUp, ChopperAction.FlyAway }) {
			var heli = Scenes.Chopper (state, 1);
			// Only the pick-up run gets a target, 10 units along x from the origin.
			if (state == ChopperAction.PickUp)
				heli.TargetObject = Scenes.Part ("Target car", null, new Vector3 (10f, 0f, 0f));
			Engine.Run (1f);
			Show ("helicopter: " + state + " for 1 s, at", heli.transform.position + ", muted " + heli.audio.mute);
		}

		Scenes.Fireworks ();
		var rockets = Watch (5f);
		// The stub's isPlaying turns on with Play and never off, so the second count is the
		// rockets whose burst was ever played.
		Show ("fireworks: rockets spawned in 5 s", rockets.Count + ", bursts played " + rockets.Count (r => r.FireWorkEffect.isPlaying) + ", left " + Object.FindObjectsOfType<MoveTheParticle> ().Length);

		var offset = Scenes.Offset ();
		// 0.06 s is 3 frames and the later 0.04 s is 2 more, as Engine.Run rounds seconds to whole
		// frames.
		Engine.Run (0.06f);
		Show ("offset: after 3 frames", offset._mMyMaterial.mainTextureOffset);
		Engine.Run (0.04f);
		Show ("offset: after 5 frames, wrapped", offset._mMyMaterial.mainTextureOffset);

		var ads = Scenes.Ads ();
		// The three requests are 10 s and then 40 s of simulated time apart.
		Show ("ads: first full-screen request", ads.IsAdsDisplayAllowed (eEXTERNAL_REQ_TYPE.Show_FullScreen_Ads));
		Engine.Run (10f);
		Show ("ads: again 10 s later", ads.IsAdsDisplayAllowed (eEXTERNAL_REQ_TYPE.Show_FullScreen_Ads));
		Engine.Run (40f);
		Show ("ads: again 50 s later", ads.IsAdsDisplayAllowed (eEXTERNAL_REQ_TYPE.Show_FullScreen_Ads));

		// Write leaves the line open, so anything the tap prints follows the label.
		Console.Write ("scroll menu: tap on an item: ");
		Scenes.ScrollMenu ().gameObject.SendMessage ("OnMouseUpAsButton");
	}
}
