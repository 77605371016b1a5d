/// <summary>
/// Quality levels in the order of the project's quality settings.
/// </summary>
public enum QualityLevelTypes
{
	Fastest,
	Fast,
	Simple,
	Good,
	Beautiful,
	Fantastic
}
