/// <summary>
/// A reward amount, as set on GeneralData.
/// </summary>
[System.Serializable]
public class RewardObject
{
	public float value;
}
