/*
 * Checks that a crystal payment the player cannot afford is refused: the callback does not run, no
 * crystals are spent, and the shop prompt opens instead. Before the Role is attached, the test
 * loads the character data, gives the UI manager a camera and builds a Level object. The Role gets
 * 30 crystals and is then asked to pay 100.
 */
using System.Collections;
using AutoGenerate.Type;
using UnityEngine;
using Xunit;

public class MessageBoxTests
{
    // Each test starts from no objects, as a new start of the player does.
    public MessageBoxTests()
    {
        UnityEngine.PlayerLoop.Reset();
    }

    [Fact]
    public void CrystalCostAsksForCrystalsAndRefusesWhenThePlayerLacksThem()
    {
        // LoadData is an iterator, so draining it with MoveNext runs the whole load synchronously
        // before the Role is used.
        IEnumerator load = CharacterDefineData.Instance.LoadData();
        while (load.MoveNext())
        {
        }
        UIManager.Instance.uiCamera = new GameObject("UICamera").AddComponent<Camera>();
        GameObject levelObject = new GameObject("Level");
        // The object stays inactive until gameScene is set, so the Level's startup does not run
        // while that field is still empty.
        levelObject.SetActive(false);
        Level level = levelObject.AddComponent<Level>();
        level.gameScene = levelObject.AddComponent<SceneBase>();
        levelObject.SetActive(true);
        try
        {
            Role role = new Role();
            level.PlayerRole = role;
            role.Crystal = 30;
            bool paid = false;

            Assert.False(role.ResourceManager.CrystalCost(100, () => paid = true));

            Assert.False(paid);
            Assert.Equal(30, role.Crystal);
            MessageBoxEnterShop box = MessageBoxManager.Instance.GetMessageBox(MessageBoxManager.MessageBoxType.EnterShop) as MessageBoxEnterShop;
            Assert.True(box.IsActive());
            Assert.Equal("NOT_ENOUGH_CRYSTAL", box.title.text);
            // Confirming hands the missing resource back to the caller.
            Assert.Equal((int)CostType.Crystal, box.btnOk.idx);
        }
        finally
        {
            // Runs even when an assertion fails, so the Level is gone before the next test resets
            // the loop.
            Object.DestroyImmediate(levelObject);
        }
    }
}
