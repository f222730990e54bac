/*
 * Declares the integer codes for weapon activation outcomes, actor commands, facing and animation
 * states, ammo and clip kinds, exit motions, item kinds and victim kinds. Each member has an
 * explicit value, numbered from zero with no gaps, so reordering the members does not change the
 * stored numbers.
 */
namespace Damage
{
	public enum ActivateResult : int
	{
		IsJammed = 0,
		NeedsReloading = 1,
		Fired = 2,
		CoolingDown = 3,
		OutOfAmmo = 4,
		Pump = 5,
	}

	/// <summary>
	/// ActorCommand and ActorState share several names but number them differently, for example
	/// Idle1 is 19 here and 25 in ActorState, so casting between the two enums does not match
	/// members by name.
	/// </summary>
	public enum ActorCommand : int
	{
		None = 0,
		RunLeft = 1,
		RunRight = 2,
		Run = 3,
		SlowWalkLeft = 4,
		WalkLeft = 5,
		WalkRight = 6,
		Jump = 7,
		Attack = 8,
		Stop = 9,
		Roll = 10,
		TakeDrug = 11,
		Aim = 12,
		LookIn = 13,
		LookOut = 14,
		GunOff = 15,
		Dig = 16,
		GunOffAndOn = 17,
		GunOn = 18,
		Idle1 = 19,
		Idle2 = 20,
		Idle3 = 21,
		Cooling = 22,
		ClimbUp = 23,
	}

	public enum ActorFacing : int
	{
		Right = 0,
		Left = 1,
		In = 2,
		Out = 3,
	}

	public enum ActorState : int
	{
		StandingStill = 0,
		SlowWalking = 1,
		Walking = 2,
		Running = 3,
		Jumping = 4,
		Rolling = 5,
		Turning = 6,
		TurningInToLeft = 7,
		TurningInToRight = 8,
		TurningInToOut = 9,
		TurningOutToLeft = 10,
		TurningOutToRight = 11,
		TurningOutToIn = 12,
		TurningIn = 13,
		TurningOut = 14,
		ReloadingGun = 15,
		FiringGun = 16,
		FiringGunRun = 17,
		DigGun = 18,
		Dig = 19,
		GunUp = 20,
		GunDown = 21,
		Falling = 22,
		ClimbUp = 23,
		ClimbDown = 24,
		Idle1 = 25,
		Idle2 = 26,
		Idle3 = 27,
		Pump = 28,
		TakeDrug = 29,
		PumpDrug = 30,
		MashDrug = 31,
		StillDrug = 32,
		DrinkDrug = 33,
		ClearingJam = 34,
		EmptyClip = 35,
	}

	/// <summary>
	/// None is 0, so a field or array slot of this type that is never set reads as None; ClipType
	/// works the same way.
	/// </summary>
	public enum AmmoType : int
	{
		None = 0,
		Piss = 1,
		Shit = 2,
	}

	public enum ClipType : int
	{
		None = 0,
		Clip = 1,
		Belt = 2,
		Cartridge = 3,
		Rockets = 4,
	}

	public enum ExitMotion : int
	{
		FromLeft = 0,
		FromRight = 1,
		FromBack = 2,
		FromBackL = 3,
		FromBackR = 4,
		FromForeL = 5,
		FromForeR = 6,
		FromFore = 7,
		ClimbUp = 8,
		ClimbDown = 9,
		Idle = 10,
	}

	public enum ItemType : int
	{
		Feces = 0,
		HandHeld = 1,
		HandHeldBat = 2,
		HandHeldAxe = 3,
		HandHeldChainsaw = 4,
		Grenade = 5,
		Gun = 6,
		Drug = 7,
		Food = 8,
	}

	public enum VictimType : int
	{
		Police = 0,
		Sniper = 1,
		OldLady = 2,
		BusinessMan = 3,
		InfodeskMan = 4,
		DiscoPeople1 = 5,
		DiscoPeople2 = 6,
		DiscoPeople3 = 7,
		DiscoPeople4 = 8,
		DiscoPeople5 = 9,
		DiscoPeople6 = 10,
		BarCustomer1 = 11,
		BarCustomer2 = 12,
		BarCustomer3 = 13,
		BarCustomer4 = 14,
		Wanker1 = 15,
		FatAss1 = 16,
		Porter1 = 17,
		Teaser1 = 18,
		Producer = 19,
		PamelaAndLeroy = 20,
		CameraMan = 21,
	}
}
