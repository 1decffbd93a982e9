using UnityEngine;
using Xunit;

/// <summary>
/// HorizontalAlign and HorizontalTransitionAlign in the shared scene: the 800 x 480 screen is wider
/// than the 720 x 480 layout, so aligned objects move by half the extra width toward their edge.
/// </summary>
[Collection(SceneFixture.Collection)]
public class AlignTests
{
    readonly SceneFixture scene;

    public AlignTests(SceneFixture scene)
    {
        this.scene = scene;
    }

    [Fact]
    public void AlignedObjectsAndPanelTransitionsMoveByHalfTheExtraWidth()
    {
        HUDView hud = GameObjectPool.Instance.View_HUD;
        Assert.Equal(hud.transform.position.x + 40f, hud.btn_Pause.transform.position.x, 3);
        Assert.Equal(hud.transform.position.x - 40f, hud.btn_SoundOn.transform.position.x, 3);

        GameObjectPool.Instance.EntityGameManager.BtnBackToMenu();
        scene.Run("press To_Panel_Profile", "wait 0.1");
        UIPanel profile = GameObjectPool.Instance.PanelManager_Menu.CurrentPanel;
        AnimParams slide = profile.Transitions.list[0].animParams[0];
        Assert.Equal(new[] { -680f, 40f }, new[] { slide.vec.x, slide.vec2.x });
        Assert.Equal(profile.transform.parent.position.x + 40f, profile.transform.position.x, 3);
        scene.Run("press BtnBackToMenu");
    }
}
