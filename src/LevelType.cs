/// <summary>
/// Level kinds; the Main scene gives one to each of its four pads.
/// </summary>
public enum LevelType
{
	RocketWalaLevel,
	MagnetPickUp,
	AggWalaLeLevel,
	WoodPickUp
}
