/*
 * xUnit tests that drive the game's menu, vehicle, effect, ads and scroll-menu scripts by building
 * a scene through Scenes and advancing simulated time with Engine.Run. Assertions read component
 * fields and the static DataHandler values directly. Program supplies the readings that need more
 * than one field, such as the car in the cage or a run of held boosts. Each test builds its own
 * scene before acting, so no test depends on another's leftovers.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

// The stand-in's world is static: one test at a time, each in a scene of its own.
[assembly: CollectionBehavior (DisableTestParallelization = true)]

/// <summary>
/// Tests of the main-menu helicopter that carries the chosen car in its cage and gates the menu
/// buttons while it moves.
/// </summary>
public class MenuTests
{
	/// <summary>
	/// True only when every menu button's collider is enabled; with no buttons at all, All returns
	/// true.
	/// </summary>
	static bool ButtonsOn () => MainMenu.Instance._Buttons.All (b => b.GetComponent<Collider> ().enabled);

	/// <summary>
	/// Builds the menu for the given car and runs three seconds, which the first test shows is long
	/// enough for the intro to finish and the buttons to come back on.
	/// </summary>
	static MainMenuChopperHandler AfterIntro (int carNo)
	{
		var chopper = Scenes.Menu (carNo);
		Engine.Run (3f);
		return chopper;
	}

	[Fact]
	public void IntroPutsTheChosenCarInTheCageAndFreesTheButtonsAtItsEnd ()
	{
		var chopper = Scenes.Menu (2);
		// One second in, the intro is still running, so the buttons must still be off.
		Engine.Run (1f);
		Assert.False (ButtonsOn ());
		Engine.Run (2f);
		Assert.True (ButtonsOn ());
		Assert.Equal (chopper._CageDownPos, chopper._Cage.transform.localPosition);
		Assert.Equal ("Car2", Program.CarInCage (chopper));
		Assert.Equal ("1.60 1.20 1.30", Program.Bars (chopper));
	}

	[Fact]
	public void ChangeCarSwapsTheCarInTheCageAndItsBars ()
	{
		var chopper = AfterIntro (2);
		// A normal change starts a new cage run and turns the buttons off until it ends, within
		// two seconds.
		chopper.ChangeCar (4);
		Assert.False (ButtonsOn ());
		Engine.Run (2f);
		Assert.Equal ("Car4", Program.CarInCage (chopper));
		Assert.Equal ("2.00 1.80 1.80", Program.Bars (chopper));
		Assert.True (ButtonsOn ());
	}

	[Fact]
	public void SpecialCartHidesCarsCageAndHelicopterAtOnceWithoutLiftingTheCage ()
	{
		var chopper = AfterIntro (2);
		var cage = chopper._Cage.transform.localPosition;
		// Car 5 takes a different path: it shows at once, with no run. Only one object whose name
		// starts with Car is left, the cage and helicopter are hidden, and the buttons stay on.
		chopper.ChangeCar (5);
		Assert.Equal (new[] { "Car5" }, Object.FindObjectsOfType<Transform> ().Select (t => t.gameObject.name).Where (n => n.StartsWith ("Car")));
		Assert.False (chopper._InnerCage.activeSelf);
		Assert.All (chopper._ChopperRenders, r => Assert.False (r.enabled));
		Assert.True (ButtonsOn ());
		Engine.Run (1f);
		// After a second the cage is exactly where it was, so the special cart never starts a
		// lift.
		Assert.Equal (cage, chopper._Cage.transform.localPosition);
	}

	[Fact]
	public void CarChosenAfterTheSpecialCartIsAloneInTheCage ()
	{
		var chopper = AfterIntro (2);
		chopper.ChangeCar (5);
		// Choosing a normal car straight after car 5 must clear the cage, leaving exactly one
		// child.
		chopper.ChangeCar (3);
		Engine.Run (2f);
		Assert.Equal (1, chopper._InnerCage.transform.childCount);
		Assert.Equal ("Car3", Program.CarInCage (chopper));
	}

	[Fact]
	public void CarNumberOutOfRangeSetsTheChoiceBackToOneAndLeavesTheBars ()
	{
		var chopper = AfterIntro (2);
		// 9 is past the range, so the stored choice falls back to 1, while the bars keep car 2's
		// values.
		chopper.ChangeCar (9);
		Assert.Equal (1, DataHandler.ChoosenCarNo);
		Assert.Equal ("1.60 1.20 1.30", Program.Bars (chopper));
	}
}

/// <summary>
/// Tests of the truck's boost, head start and hit damage, and of its wheels.
/// </summary>
public class CarTests
{
	/// <summary>
	/// Builds a truck with the given boost reserve and runs a tenth of a second before handing it
	/// back.
	/// </summary>
	static CarController Truck (float boost)
	{
		var car = Scenes.Truck (boost);
		Engine.Run (0.1f);
		return car;
	}

	[Fact]
	public void BoostRaisesSpeedAndTorqueAndDrainsTheReserveUntilEmpty ()
	{
		var car = Truck (0.5f);
		Program.HoldBoost (10);
		// Boosted limits are 120 and 65 against the base 80 and 40; ten held boosts use 0.2 of the
		// 0.5 reserve, leaving 0.3.
		Assert.Equal ((120f, 65f), (car._MaxForwardSpeed, car._MaxTorque));
		Assert.Equal (0.3f, DataHandler.RemainingBoost, 3);
		DataHandler.RemainingBoost = 0f;
		// With the reserve empty, one call drops the car back to its base limits.
		BoostHandler.Instance.Boost ();
		Assert.Equal ((80f, 40f), (car._MaxForwardSpeed, car._MaxTorque));
	}

	[Fact]
	public void BoostRemainingAddsToTheReserve ()
	{
		Truck (0.5f);
		// The setter adds to the reserve rather than replacing it: 0.5 + 3 = 3.5.
		BoostHandler.Instance.BoostRemaining = 3f;
		Assert.Equal (3.5f, DataHandler.RemainingBoost);
	}

	[Fact]
	public void HeadStartBurstEndsAfterASecond ()
	{
		var car = Truck (0f);
		BoostHandler.Instance.HeadStartBoost ();
		// Still at the burst speed of 170 after 0.9 s, and back to base once 1.1 s have passed.
		Engine.Run (0.9f);
		Assert.Equal (170f, car._MaxForwardSpeed);
		Engine.Run (0.2f);
		Assert.Equal ((80f, 40f), (car._MaxForwardSpeed, car._MaxTorque));
	}

	[Fact]
	public void GameOverStopsTheHeadStartTimer ()
	{
		var car = Truck (0f);
		BoostHandler.Instance.HeadStartBoost ();
		// With the game over, the timer never ends, so the burst speed stays for the full two
		// seconds.
		DataHandler.GameOver = true;
		Engine.Run (2f);
		Assert.Equal (170f, car._MaxForwardSpeed);
	}

	[Fact]
	public void HitsCostHealthUntilGameOverAndCountOncePerTenthOfASecond ()
	{
		var car = Truck (0f);
		var rock = new GameObject ("Rock").AddComponent<BoxCollider> ();
		car.gameObject.SendMessage ("OnTriggerEnter", rock);
		car.gameObject.SendMessage ("OnTriggerEnter", rock);
		// Two hits at the same moment count once: 1 − 0.05 = 0.95.
		Assert.Equal (0.95f, DataHandler.TruckHealth, 4);
		Engine.Run (0.12f);
		car.gameObject.SendMessage ("OnTriggerEnter", rock);
		Assert.Equal (0.90f, DataHandler.TruckHealth, 4);
		// Eighteen more hits, each 0.12 s apart, take 0.90 − 18 × 0.05 down to 0 and set game over
		// only on the last.
		for (int i = 0; i < 18; i++) {
			Assert.False (DataHandler.GameOver);
			Engine.Run (0.12f);
			car.gameObject.SendMessage ("OnTriggerEnter", rock);
		}
		Assert.Equal (0f, DataHandler.TruckHealth);
		Assert.True (DataHandler.GameOver);
	}

	[Fact]
	public void WheelSitsOneRadiusAboveTheGroundAndSpinsWithRpm ()
	{
		var wheel = Scenes.Wheel (60f, 0);
		Engine.Run (0.5f);
		Assert.Equal (0.9f, wheel.transform.position.y, 4);
		// At 60 rpm a wheel makes one turn a second, so after 0.5 s it has turned 180 degrees.
		Assert.Equal (180f, wheel.transform.localEulerAngles.x, 2);
	}

	[Fact]
	public void WheelOffTheGroundEasesTowardsFullSuspension ()
	{
		var wheel = Scenes.Wheel (120f, 0);
		Engine.Run (0.1f);
		// Turns off the ground collider, leaving the wheel in the air.
		Object.FindObjectsOfType<BoxCollider> ()[0].gameObject.SetActive (false);
		Engine.Run (0.2f);
		Assert.Equal (0.8f, wheel.transform.position.y, 4);
	}

	[Fact]
	public void SpecialCartWheelsDoNotSpin ()
	{
		var wheel = Scenes.Wheel (120f, 5);
		Engine.Run (0.5f);
		Assert.Equal (0f, wheel.transform.localEulerAngles.x);
	}
}

public class EffectTests
{
	/// <summary>
	/// Each row gives the helicopter's position one second after the scene starts; PickUp needs a
	/// target, here placed at x = 10.
	/// </summary>
	[Theory]
	[InlineData (ChopperAction.Drop, 4f, 10f)]
	[InlineData (ChopperAction.PickUp, 7.8f, 4.3f)]
	[InlineData (ChopperAction.FlyAway, 19.888f, 10f)]
	public void HelicopterMovesAsItsStateSays (ChopperAction state, float x, float y)
	{
		var chopper = Scenes.Chopper (state, 0);
		if (state == ChopperAction.PickUp)
			chopper.TargetObject = Scenes.Part ("Target car", null, new Vector3 (10f, 0f, 0f));
		Engine.Run (1f);
		Assert.Equal (x, chopper.transform.position.x, 3);
		Assert.Equal (y, chopper.transform.position.y, 3);
	}

	[Theory]
	[InlineData (1, true)]
	[InlineData (0, false)]
	public void HelicopterIsMutedByMusicEnabled (int musicEnabled, bool muted)
	{
		var chopper = Scenes.Chopper (ChopperAction.Drop, musicEnabled);
		Engine.Run (0.02f);
		Assert.Equal (muted, chopper.audio.mute);
	}

	[Fact]
	public void SpawnerMakesHowmanyTimesRocketsOverDelayTime ()
	{
		Scenes.Fireworks ();
		// Four rockets by 2.6 s. The rockets seen over 3 s must all be among those four, so no
		// more appear once the count is reached.
		var rockets = Program.Watch (2.6f);
		Assert.Equal (4, rockets.Count);
		Assert.Subset (rockets, Program.Watch (3f));
	}

	[Theory]
	[InlineData (true, 1)]
	[InlineData (false, 4)]
	public void SpawnerReusesTheFirstRotationWithUseSameRotation (bool useSameRotation, int rotations)
	{
		Scenes.Fireworks ().UseSameRotation = useSameRotation;
		Assert.Equal (rotations, Program.Watch (2.6f).Select (r => r.transform.localEulerAngles).Distinct ().Count ());
	}

	[Theory]
	[InlineData (true)]
	[InlineData (false)]
	public void SpawnerParentsRocketsOnlyWhenDetachToWorldIsOff (bool detachToWorld)
	{
		var fireworks = Scenes.Fireworks ();
		fireworks.DetachToWorld = detachToWorld;
		Assert.Equal (detachToWorld ? null : fireworks.transform, Assert.Single (Program.Watch (0.6f)).transform.parent);
	}

	[Fact]
	public void RocketFliesPlaysItsBurstAndIsDestroyedAfterIt ()
	{
		// Clears the scene by hand, since this rocket comes from Object.Instantiate rather than a
		// Scenes builder.
		Engine.Clear ();
		var rocket = ((GameObject)Object.Instantiate (Scenes.Rocket ())).GetComponent<MoveTheParticle> ();
		Engine.Run (0.6f);
		Assert.True (rocket.transform.position.y > 3f);
		Assert.False (rocket.FireWorkEffect.isPlaying);
		Engine.Run (0.5f);
		Assert.True (rocket.FireWorkEffect.isPlaying);
		Assert.True (rocket != null);
		Engine.Run (1f);
		// Unity's overloaded == reports a destroyed object as null.
		Assert.True (rocket == null);
	}

	[Fact]
	public void TextureOffsetAdvancesEachFrameAndWrapsPastOne ()
	{
		var offset = Scenes.Offset ();
		Engine.Run (0.06f);
		// The offset gains 0.25 every 0.02 s: 0.75, then exactly 1, then 1.25 wraps to 0.25.
		Assert.Equal (0.75f, offset._mMyMaterial.mainTextureOffset.x);
		Engine.Run (0.02f);
		Assert.Equal (1f, offset._mMyMaterial.mainTextureOffset.x);
		Engine.Run (0.02f);
		Assert.Equal (0.25f, offset._mMyMaterial.mainTextureOffset.x);
	}

	[Fact]
	public void FullScreenAdsAreAllowedOncePerFortyFiveSeconds ()
	{
		var ads = Scenes.Ads ();
		Assert.True (ads.IsAdsDisplayAllowed (eEXTERNAL_REQ_TYPE.Show_FullScreen_Ads));
		// The first request is allowed; at 44 s the next is refused, and at 46 s it is allowed
		// again.
		Engine.Run (44f);
		Assert.False (ads.IsAdsDisplayAllowed (eEXTERNAL_REQ_TYPE.Show_FullScreen_Ads));
		Engine.Run (2f);
		Assert.True (ads.IsAdsDisplayAllowed (eEXTERNAL_REQ_TYPE.Show_FullScreen_Ads));
	}

	[Fact]
	public void TapOnAScrollMenuItemOpensThePage ()
	{
		var output = new StringWriter ();
		// Captures console output, where the open-page call is written.
		System.Console.SetOut (output);
		Scenes.ScrollMenu ().gameObject.SendMessage ("OnMouseUpAsButton");
		Assert.Equal ("OpenURL http://www.google.com", output.ToString ().Trim ());
	}
}
