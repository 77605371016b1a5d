using UnityEngine;

/// <summary>The bank and the dialog of the menu scene.</summary>
public static partial class MenuScene
{
	public static BankView bankView;
	public static DialogSystem dialogSystem;

	// Parked off screen until the store opens it: a row per pack, its button named after the pack type.
	static void BuildBank(Transform parent)
	{
		string[] packs = { "BondsSmall", "BondsMedium", "BondsLarge" };
		bankView = Add<BankView>("BankView", parent, -1000, 0);
		bankView.packButtons = new MenuButton[packs.Length];
		bankView.packTitleTextMeshes = new tk2dTextMesh[packs.Length];
		bankView.packPriceTextMeshes = new tk2dTextMesh[packs.Length];
		for (int i = 0; i < packs.Length; i++)
		{
			bankView.packButtons[i] = Button(packs[i], bankView.transform, -10, 20 - 15 * i, string.Empty);
			bankView.packTitleTextMeshes[i] = Label(bankView.packButtons[i]);
			bankView.packPriceTextMeshes[i] = Text(packs[i] + "Price", bankView.packButtons[i].transform, 25, 0, string.Empty);
		}
		bankView.storeUnavailableTextMesh = Text("StoreUnavailable", bankView.transform, 0, -25, string.Empty);
	}

	// On screen, hidden until shown: a background whose collider blocks taps behind it, and the box.
	static void BuildDialogSystem(Transform parent)
	{
		dialogSystem = Add<DialogSystem>("DialogSystem", parent, 0, 0);
		dialogSystem.background = Obj("DialogBackground", dialogSystem.transform, 0, 0);
		dialogSystem.background.transform.SetLocalPositionZ(-5);
		dialogSystem.background.AddComponent<BoxCollider>().size = new Vector3(100, 100, 1);
		dialogSystem.background.AddComponent<Renderer>();
		dialogSystem.background.SetActive(false);
		DialogBox box = dialogSystem.dialogBox = Add<DialogBox>("DialogBox", dialogSystem.transform, 0, 0);
		box.transform.SetLocalPositionZ(-6);
		box.titleTextMesh = Text("DialogTitle", box.transform, 0, 10, string.Empty);
		box.descriptionTextMesh = Text("DialogText", box.transform, 0, 0, string.Empty);
		box.okBtn = Button("DialogOk", box.transform, -10, -10, string.Empty);
		box.okTextMesh = Label(box.okBtn);
		box.cancelBtn = Button("DialogCancel", box.transform, 10, -10, string.Empty);
		box.cancelTextMesh = Label(box.cancelBtn);
		box.gameObject.SetActive(false);
	}

	static tk2dTextMesh Label(MenuButton button)
	{
		return button.transform.GetChild(0).GetComponent<tk2dTextMesh>();
	}
}
