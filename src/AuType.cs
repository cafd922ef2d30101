/// <summary>
/// Sound kinds for SoundController.Play; Select matches a clip whose name contains the member's
/// name.
/// </summary>
public enum AuType {
	simple, coin, dontDest, double1, double2, shield, pusher, boom,
	slider0, slider1, slider2, slider3,
	bonusScoreX2, bonusCoinsX2, bonusSlow, bonusFreezeTime, bonusBomb, bonusLaser, bonusShield
}
