/*
 * Builds the menu scene in code. Build creates the root menu inside a Host.LoadScene callback and
 * hands the root's transform to each builder, which parents its part under it and fills the
 * component fields with the objects it makes. Obj, Add, Text and Button stack on one another and
 * are shared by every builder of the partial class. The build order matters, because later parts
 * read fields that earlier parts set.
 */
using UnityEngine;

/// <summary>
/// The menu scene as Unity's scene file would hold it: the objects, the references between them and
/// the audio clips. Positions are in screen units; the screen spans -50 to 50 on x and y.
/// </summary>
public static partial class MenuScene
{
	public static PrimaryMenu Build()
	{
		// Set inside the callback; Build returns whatever it holds once Host.LoadScene has
		// returned.
		PrimaryMenu menu = null;
		Host.LoadScene(() =>
		{
			menu = Add<PrimaryMenu>("PrimaryMenu", null, 0, 0);
			// The HUD is built first because the stats page's bars take its hard-currency text
			// transform.
			menu.rankCurrencyDisplay = BuildHud(menu.transform);
			BuildDecorations(menu.transform);
			statsPage = BuildStatsPage(menu.transform, menu.rankCurrencyDisplay);
			// The bank has to exist before the store page is built, since BuildStorePage moves it
			// under the store.
			BuildBank(menu.transform);
			BuildDialogSystem(menu.transform);
			MenuSounds sounds = Add<MenuSounds>("MenuSounds", menu.transform, 0, 0);
			// At 44100 samples a second, 11025 mono samples last a quarter second and 22050 last
			// half a second.
			sounds.equipItem = AudioClip.Create("EquipItem", 11025, 1, 44100, false);
			sounds.purchasedItem = AudioClip.Create("PurchasedItem", 22050, 1, 44100, false);
			// One store page object fills all four fields: the menu's first page, the stats page's
			// next page and store page, and the menu's store page.
			menu.firstPage = statsPage.nextPage = statsPage.storePage = menu.storePage = BuildStorePage(menu.transform);
		});
		return menu;
	}

	static RankCurrencyDisplay BuildHud(Transform parent)
	{
		RankCurrencyDisplay hud = Add<RankCurrencyDisplay>("Hud", parent, 0, 45);
		Add<Renderer>("BondIcon", hud.transform, -35, 0);
		hud.hardCurrencyCountTextMesh = Text("HardCurrency", hud.transform, -30, 0, string.Empty);
		Add<Renderer>("NutIcon", hud.transform, -20, 0);
		hud.softCurrencyCountTextMesh = Text("Nuts", hud.transform, -15, 0, string.Empty);
		hud.rankTextMesh = Text("Rank", hud.transform, 10, 0, string.Empty);
		hud.progressBarTransform = Add<Renderer>("RankBar", hud.transform, 20, 0).transform;
		hud.openBankBtn = Button("HudBankButton", hud.transform, -40, 0, "+");
		return hud;
	}

	static void BuildDecorations(Transform parent)
	{
		GameObject decorations = Obj("Decorations", parent, 0, -45);
		HideOnLowEndPlatforms glow = Add<HideOnLowEndPlatforms>("Glow", decorations.transform, -20, 0);
		// The glow gets an empty replacement array and a second renderer, while the sky gets one
		// replacement for its one shared material.
		glow.optionalMaterialReplacements = new Material[0];
		glow.optionalSecondaryRenderer = Add<Renderer>("GlowHalo", decorations.transform, -15, 0);
		glow.gameObject.AddComponent<Renderer>();
		HideOnLowEndPlatforms sky = Add<HideOnLowEndPlatforms>("Sky", decorations.transform, 0, 0);
		sky.optionalMaterialReplacements = new[] { new Material("SkyFlat") };
		sky.gameObject.AddComponent<Renderer>().sharedMaterials = new[] { new Material("SkyShiny") };
		HideAllChildrenOnLowEndPlatforms props = Add<HideAllChildrenOnLowEndPlatforms>("Props", decorations.transform, 20, 0);
		Add<Renderer>("Crate", props.transform, 0, 0);
		Add<Renderer>("Barrel", props.transform, 5, 0);
	}

#region helpers
	static GameObject Obj(string name, Transform parent, float x, float y)
	{
		GameObject go = new GameObject(name);
		// The parent is set before the position, so x and y end up as coordinates local to the
		// parent. A null parent leaves the object at the root.
		go.transform.parent = parent;
		go.transform.localPosition = new Vector3(x, y, 0);
		return go;
	}

	static T Add<T>(string name, Transform parent, float x, float y) where T : Component, new()
	{
		// The object and the component are made together, so each component in the scene sits on
		// an object of its own name.
		return Obj(name, parent, x, y).AddComponent<T>();
	}

	static tk2dTextMesh Text(string name, Transform parent, float x, float y, string text)
	{
		tk2dTextMesh textMesh = Add<tk2dTextMesh>(name, parent, x, y);
		textMesh.text = text;
		return textMesh;
	}

	// A button with its label as a child text mesh.
	static MenuButton Button(string name, Transform parent, float x, float y, string label)
	{
		MenuButton button = Add<MenuButton>(name, parent, x, y);
		// The label is added as the button's first child, which is what Label in BankScene reads
		// through GetChild(0).
		Text(name + "Label", button.transform, 0, 0, label);
		return button;
	}
#endregion
}
