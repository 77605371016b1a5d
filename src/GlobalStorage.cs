/*
 * Keeps one persistent GlobalStorage that exposes the loaded GeneralData and InventoryMaster to
 * other code. The Instance getter first searches the scene and, only if none is found, creates a
 * new object and runs Load on it. Awake keeps the first instance alive across scene loads and
 * destroys later copies. Load sets the tween duplicate rule, loads GeneralData and the inventory,
 * then applies quality, launch-count and device settings in that order.
 */
using UnityEngine;

public class GlobalStorage : MonoBehaviour
{
	public static bool DISPLAY_DEVELOPMENT_UTILS = false;
	
	//Name of intermediate scene for loading, IE LevelLoader or ZoneLoader
	public string LoaderIntermediateSceneName { get; set; }
	
	private InventoryMaster inventoryMaster;
	public InventoryMaster InventoryMaster {
		get { return inventoryMaster; }
	}
	
	private GeneralData generalData;
	public GeneralData GeneralData {
		get { return generalData; }
	}
	
	private static GlobalStorage instance;
	public static GlobalStorage Instance {
		get {
			if (instance == null) {
				// An instance found in the scene is returned without calling Load here, so its
				// GeneralData and InventoryMaster stay null unless Load has been called on it.
				instance = FindObjectOfType(typeof(GlobalStorage)) as GlobalStorage;
				if (instance == null) {
					GameObject go = new GameObject("_GlobalStorage");
					// AddComponent runs Awake at once, which stores this component as instance and
					// marks its object to survive scene loads before Load is called.
					instance = go.AddComponent<GlobalStorage>();
					instance.Load();
				}
			}
			return instance;
		}
	}
	
	void Awake ()
	{
		if (instance == null) {
			instance = this;
			DontDestroyOnLoad (gameObject);
		} else if (instance != this) {
			// A second GlobalStorage, for example from reloading a scene that contains one, is
			// destroyed so that every caller shares the first.
			Destroy(gameObject);
			return;
		}
	}
	
	public void Load()
	{
		Go.duplicatePropertyRule = DuplicatePropertyRuleType.RemoveRunningProperty;
		
		// The resource must be a GameObject carrying GeneralData; if nothing is at that path the
		// cast yields null and GetComponent throws.
		generalData = ((GameObject)Resources.Load("Data/GeneralData")).GetComponent<GeneralData>();
		
		inventoryMaster = InventoryLoader.LoadInventory();
		SetQualitySettings();
		FirstLoadCheck();
		DeviceSettings();
	}
	
	private void DeviceSettings()
	{
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		
		// Slow mobile devices are capped at 30 frames per second and all others at 60.
		if( Platforms.IsMobileSlow ) {
			Application.targetFrameRate = 30;
		} else {
			Application.targetFrameRate = 60;
		}
	}
	
	private void FirstLoadCheck(){
		int numOfTimesLaunched = SaveData.GetNumOfTimesLaunched();
		// The launch count is read before it is incremented, so only the very first launch seeds
		// the rating countdown.
		if(numOfTimesLaunched <= 0){
			SaveData.SetNumOfTimesUntilShowRating(GeneralUtils.numTimesUntilShowRating);
		}
		SaveData.IncNumOfTimesLaunched();
	}
	
	//Choose which quality level to play at.
	private void SetQualitySettings()
	{
		
		if(Platforms.IsiOSSuperFast || Platforms.IsAndroidSuperFast) {
			//We can afford more shader effect stuff on really fast computers
			QualitySettings.SetQualityLevel((int)QualityLevelTypes.Beautiful);
			
		} else {
			//all other platforms go for only the best performance
			QualitySettings.SetQualityLevel((int)QualityLevelTypes.Fast);
		}
		
		// Reads back the level actually in effect so the log shows its enum name.
		int qualityLevel = QualitySettings.GetQualityLevel();
		
		QualityLevelTypes qualityType = (QualityLevelTypes) qualityLevel;
		
		Debug.Log ("Setting quality settings to "+qualityType);
	}
	
	public void Empty()
	{
	}
}
