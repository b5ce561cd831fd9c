/*
 * Tests saving and loading machines and weapons through the garage's save/load panel, the
 * custom-data store and the standalone loader. Each test first clears the save folders and the
 * in-memory save data with NoSaves, then opens a garage and drives it by stepping the engine loop
 * until commonVariables._fleezeControl is back to zero. A save is saveCurrently followed by the
 * confirmation button (svCurrentlyPre), and a load is loadCurrently followed by the same button.
 * The results are checked in SaveData keys, in files under the save paths and in the rebuilt
 * parts. SaveData, ModSaveData, playerParameter and commonVariables are static, so state left by
 * one test carries into the next unless it is reset.
 */
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

public class SaveLoadTests : GameTest
{
	// No save data and no custom machine or weapon files yet.
	private static void NoSaves()
	{
		// Deleting each folder recursively removes screenshots and encrypted files from earlier
		// tests, so every slot starts out showing "no data".
		foreach (string dir in new[] { SaveData.SavePath, ModSaveData._customMachinePath, ModSaveData._customWeaponPath })
		{
			if (Directory.Exists(dir))
			{
				Directory.Delete(dir, true);
			}
		}
		// Deleting the files does not touch the private static field _data, so it is set to null
		// through reflection.
		typeof(SaveData).GetField("_data", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
		ModSaveData.WipeCustomDatabases();
	}

	private static Garage OpenWithSaveLoadPanel()
	{
		NoSaves();
		Garage g = Garage.Open();
		g.SaveLoad.openSvld();
		// Waits up to 200 frames for the panel's freeze to end, then takes one more step before
		// the slots are read.
		Assert.True(EngineLoop.RunUntil(() => commonVariables._fleezeControl == 0, 200));
		EngineLoop.Step();
		return g;
	}

	private static svldSumbBtn Slot(Garage g, string name)
	{
		// Each slot is a child of the scroll view whose name is its slot number, such as "1" or
		// "301".
		return g.SaveLoad._scrollview.transform.Find(name).GetComponent<svldSumbBtn>();
	}

	// The confirmed save or load of the garage: the confirmation's button, then frames until the builds are done.
	private static void Confirm(Garage g)
	{
		Assert.True(g.Design._svConfirmTw.enabled);
		g.Design.svCurrentlyPre();
		Finish();
	}

	private static void Finish()
	{
		// The result of this first wait is not asserted, so a step that never sets the freeze
		// still goes on to the asserted wait of up to 1000 frames.
		EngineLoop.RunUntil(() => commonVariables._fleezeControl > 0, 50);
		Assert.True(EngineLoop.RunUntil(() => commonVariables._fleezeControl == 0, 1000));
		EngineLoop.Step();
	}

	[Fact]
	public void AMachineSavedToASlotLoadsBack()
	{
		Garage g = OpenWithSaveLoadPanel();
		svldSumbBtn slot = Slot(g, "1");
		Assert.Equal("Slot 1: no data", slot._dataName.text);
		Assert.Equal(1, commonVariables._currentSelectedSaveSlot);

		g.Design.saveCurrently();
		Confirm(g);

		Assert.Equal(Garage.Machine1, SaveData.GetString("slot_1_machine"));
		// Only a prefix is compared, so the stored colour may carry more text after _colorMain.
		Assert.StartsWith(playerParameter._colorMain, SaveData.GetString("slot_1_color"));
		Assert.Equal(Garage.Wep, SaveData.GetString("slot_1_Lwep"));
		Assert.Equal("Main", SaveData.GetString("slot_1_name"));
		Assert.True(File.Exists(SaveData.SavePath + "slot1.png"));
		// The save file holds encrypted text, so the machine code is found only after
		// Crypt.Decrypt.
		Assert.Contains(Garage.Machine1, Crypt.Decrypt(File.ReadAllText(SaveData.SavePath + SaveData._fileName)));
		Assert.Equal("Slot 1: Main", slot._dataName.text);
		Assert.Equal(Screen.width, slot._dataPic.mainTexture.width);

		// The design is reset and the name changed first, so the asserts after the load show
		// values that came from slot 1.
		g.Design.machineDesignInitialize();
		playerParameter._machineNameMain = "Other";
		Assert.True(g.Rebuilt());
		g.Design.loadCurrently();
		Confirm(g);

		Assert.Equal("A02_01", g.Machine._leftLegConnector[0].transform.GetChild(0).name);
		Assert.Equal(Garage.Machine1, playerParameter._partsCodeMain);
		Assert.Equal("Main", g.UI._machineName.text);
		Assert.Equal(Garage.Machine1, SaveData.GetString("pPartsCodeMain"));
	}

	[Fact]
	public void ACustomMachineIsWrittenEncryptedAndReadBack()
	{
		Garage g = OpenWithSaveLoadPanel();
		// The custom-data button switches the panel to the custom store, and the panel is then
		// reopened so it lists slot 301.
		GameObject.Find("UI Root/vanish/leftSide/Container/saveMenu/btn_page05/btn_customdata").SendMessage("OnClick");
		g.SaveLoad.openSvld();
		Assert.True(EngineLoop.RunUntil(() => commonVariables._fleezeControl == 0, 200));
		EngineLoop.Step();
		Assert.True(ModSaveData._isCustomData);
		Assert.Equal("Custom Data : no data", Slot(g, "301")._dataName.text);
		Assert.Equal(301, commonVariables._currentSelectedSaveSlot);

		g.Design.saveCurrently();
		Confirm(g);

		string file = File.ReadAllText(ModSaveData._customMachinePath + "CustomMachine.json");
		// The plaintext key does not appear in the file, which holds only the encrypted text.
		Assert.DoesNotContain("slot_301_machine", file);
		Assert.Contains(Garage.Machine1, Crypt.Decrypt(file));
		Assert.True(File.Exists(ModSaveData._customMachinePath + "CustomMachine.png"));
		// The custom save is not written into SaveData.
		Assert.Null(SaveData.GetString("slot_301_machine"));
		Assert.Equal("Custom Data : Main", Slot(g, "301")._dataName.text);
		ModSaveData.SetStringCustomMachine("slot_301_name", "Renamed");
		Assert.Equal("Renamed", ModSaveData.GetStringCustomMachine("slot_301_name"));

		g.Design.machineDesignInitialize();
		Assert.True(g.Rebuilt());
		// The in-memory custom data is wiped before the load, so the machine has to be read back
		// from CustomMachine.json.
		ModSaveData.WipeCustomDatabases();
		g.Design.loadCurrently();
		Confirm(g);

		Assert.Equal("A02_01", g.Machine._leftLegConnector[0].transform.GetChild(0).name);
		Assert.Equal(Garage.Machine1, playerParameter._partsCodeMain);
	}

	[Fact]
	public void SlotsAreListedByPageUpToTheFirstEmptyOne()
	{
		NoSaves();
		// Slots 51, 52 and 54 are filled and 53 is left empty. The second page lists 51 and 52,
		// stops at the empty 53 and never reaches 54.
		foreach (int n in new[] { 51, 52, 54 })
		{
			SaveData.SetString("slot_" + n + "_name", "M" + n);
			Application.CaptureScreenshot(SaveData.SavePath + "slot" + n + ".png");
		}
		Garage g = Garage.Open();

		g.SaveLoad.openSvldSlot2();
		g.SaveLoad.openSvld();
		Assert.True(EngineLoop.RunUntil(() => commonVariables._fleezeControl == 0, 200));
		EngineLoop.Step();

		Assert.Equal(new[] { "51", "52", "53" }, g.SaveLoad._scrollview.transform.Cast<Transform>().Select(t => t.name));
		Assert.Equal("Slot 52: M52", Slot(g, "52")._dataName.text);
		Assert.Equal("Slot 53: no data", Slot(g, "53")._dataName.text);
		Assert.Equal(51, commonVariables._currentSelectedSaveSlot);
		Assert.True(Slot(g, "51").selectedObj.activeSelf);
		Assert.Equal(3, g.SaveLoad._loadCount);

		// Selecting the empty slot 53 clears the selection mark on 51, and loadCurrently then
		// opens no confirmation.
		Slot(g, "53").svSumbDown();
		EngineLoop.Step();
		g.Design.loadCurrently();
		Assert.False(Slot(g, "51").selectedObj.activeSelf);
		Assert.False(g.Design._svConfirmTw.enabled);
	}

	[Fact]
	public void AWeaponIsSavedUnderItsNameAndWeightAndLoadsBack()
	{
		NoSaves();
		Garage g = Garage.Open();
		g.UI.currentlyWeaponDesignL();
		// Waits until the left weapon design has built its three parts and the freeze has ended.
		Assert.True(EngineLoop.RunUntil(() => g.Design._wepObj.GetComponentsInChildren<partsData>().Length == 3 && commonVariables._fleezeControl == 0, 500));
		g.SaveLoad.openSvld();
		Finish();

		g.Design.saveCurrently();
		// A weapon save asks for a name, which defaults to "new weapon", before anything is
		// written.
		g.Design.svCurrentlyPre();
		Assert.Equal("new weapon", g.UI._wepNameInputLabel.text);
		g.UI._wepNameInputLabel.text = "Lance";
		g.UI.submitNewNameWep();
		Finish();

		Assert.Equal(Garage.Wep, SaveData.GetString("wepSlot_1_code"));
		// The stored name is prefixed with "[L]" for the left weapon, and the slot label has the
		// form "1: [L]Lance (200)".
		Assert.Equal("[L]Lance", SaveData.GetString("wepSlot_1_name"));
		Assert.Equal("200", SaveData.GetString("wepSlot_1_weight"));
		Assert.True(File.Exists(SaveData.SavePath + "wepSlot1.png"));
		Assert.Equal("1: [L]Lance (200)", Slot(g, "1")._dataName.text);

		g.Design.weaponDesignInitialize();
		// After the reset and one second of frames only one part is left, so three parts after the
		// load come from the save.
		playerParameter._wName = string.Empty;
		EngineLoop.RunFor(1f);
		Assert.Single(g.Design._wepObj.GetComponentsInChildren<partsData>());
		g.Design.loadCurrently();
		Confirm(g);

		Assert.Equal(3, g.Design._wepObj.GetComponentsInChildren<partsData>().Length);
		Assert.Equal("Lance", playerParameter._wName);
	}

	[Fact]
	public void TheStandaloneLoaderLoadsASavedMachine()
	{
		NoSaves();
		Garage g = Garage.Open();
		string code = Garage.Code("0101", (1, "A0000201MVPR"));
		SaveData.SetString("slot_7_machine", code);
		SaveData.SetString("slot_7_color", playerParameter._colorSub);
		SaveData.SetString("slot_7_Lwep", "C1LDE0000101MVPREDAL");
		SaveData.SetString("slot_7_name", "Seven");
		// The loader is wired to the garage's builders. Its TweenAlpha starts disabled so the test
		// can see whether a load has begun.
		dataloadStandalone loader = new GameObject("dataload").AddComponent<dataloadStandalone>();
		loader._buildMachine = g.Machine;
		loader._buildWepL = g.WepL;
		loader._buildWepR = g.WepR;
		loader._buildData = g.Data;
		loader._uiAlpha = loader.gameObject.AddComponent<TweenAlpha>();
		loader._uiAlpha.enabled = false;

		// Slot 8 holds no data, so the loader leaves the tween disabled.
		commonVariables._currentSelectedSaveSlot = 8;
		loader.loadMachineDataSub();
		Assert.False(loader._uiAlpha.enabled);
		commonVariables._currentSelectedSaveSlot = 7;
		loader.loadMachineDataSub();
		Finish();

		Assert.Equal(code, playerParameter._partsCodeSub);
		Assert.Equal("C1LDE0000101MVPREDAL", playerParameter._wepLCodeSub);
		Assert.Equal(Garage.Wep, playerParameter._wepRCodeSub);
		Assert.Equal("Seven", playerParameter._machineNameSub);
		// Loading into the sub machine leaves the main machine's parts code unchanged.
		Assert.Equal(Garage.Machine1, playerParameter._partsCodeMain);
		Assert.Equal("A02_01", g.Machine._leftLegConnector[1].transform.GetChild(0).name);
		Assert.Equal("E01_01", g.WepL._rootObj.GetComponent<partsData>()._connectors[0].GetChild(0).name);
		Assert.Equal(code, SaveData.GetString("pPartsCodeSub"));

		// With _isCustomData set, the loader reads slot 301 from the custom store even though slot
		// 7 is still selected. The flag is cleared afterwards because it is static.
		ModSaveData._isCustomData = true;
		ModSaveData.SetStringCustomMachine("slot_301_machine", Garage.Machine1);
		ModSaveData.SetStringCustomMachine("slot_301_color", playerParameter._colorMain);
		ModSaveData.SetStringCustomMachine("slot_301_name", "Custom");
		ModSaveData.SaveCustomMachine();
		loader.loadMachineDataSub();
		Finish();
		ModSaveData._isCustomData = false;

		Assert.Equal(Garage.Machine1, playerParameter._partsCodeSub);
		Assert.Equal("Custom", playerParameter._machineNameSub);
		Assert.Equal("A02_01", g.Machine._leftLegConnector[0].transform.GetChild(0).name);
	}
}
