/*
 * Drives the GamePlay scene through the Session helpers to check the two aiming schemes. In the
 * fixed scheme the walk buttons move the player, and a drag on the stay pad draws a path that the
 * released arrow then follows marker by marker while the camera leads toward the aim. In the free
 * scheme one pad both walks and shoots, and the scheme switch shows only while the switch
 * preference is on. Session.Do commands advance real frames, so each assertion reads state after
 * those frames have run.
 */
using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>The aim controls, the drawn path and the camera, in the real GamePlay scene.</summary>
public class ControlTests
{
    /// <summary>
    /// Builds a pointer event at a screen position so the pads' handlers can be called directly
    /// when a drag needs several steps or a check between press and release.
    /// </summary>
    private static PointerEventData At(float x, float y) => new PointerEventData { position = new Vector2(x, y) };

    [Fact]
    public void FixedAimWalksAimsAlongTheDrawnPathAndTheCameraLeadsTheView()
    {
        using var s = PlayTests.Play("LimitTime", online: false);
        PrefsUtil.ChangeView(View.Biggest.ToString());
        PeopleAction player = PlayTests.Player();
        Transform camera = Camera.main.transform;
        float x = player.transform.position.x;
        s.Do("hold OnButtonPressed#2 1");
        // Holding the second walk button for one second moves the player right by walkSpeed. For
        // example, with walkSpeed 3 from x 0 the player must end within 0.2 of 3.
        Assert.Equal(x + player.walkSpeed, player.transform.position.x, 0.2f);
        Assert.Equal(0, player.GetState());
        s.Do("hold OnButtonPressed#1 0.5", "wait 1");
        // The first button walks the other way, so half a second of it leaves the player at x plus
        // half of walkSpeed. The extra second of waiting lets the camera settle on the player.
        Assert.Equal(x + player.walkSpeed / 2, player.transform.position.x, 0.2f);
        Assert.Equal(player.transform.position.x, camera.position.x, 0.5f);

        // Aim up and right; the player's jzd of 0 means no turn off the path.
        player.jzd = 0;
        var pad = s.Get<OnShootStayPressed>();
        ArrowManager arrows = GameUIManager.instance.shootStayPress.arrowManager;
        pad.OnPointerDown(At(0, 0));
        pad.OnDrag(At(30, 60));
        s.Do("wait 0.6");
        Assert.True(arrows.lineRender.gameObject.activeSelf);
        Assert.Equal(arrows.paths[0].position, arrows.lineRender.GetPosition(0));
        // The camera leads by 6 along the aim's x share. For the drag (30, 60) the length is about
        // 67.08, so the lead is 6 × 30 / 67.08 ≈ 2.68 units, within 0.3.
        Assert.Equal(6 * 30 / Mathf.Sqrt(30 * 30 + 60 * 60), camera.position.x - player.transform.position.x, 0.3f);
        // The marker positions are copied before the release, because the drawn line is hidden
        // once the arrow has flown.
        Vector3[] path = arrows.paths.Select(p => p.position).ToArray();
        AudioSource drawSound = player.GetComponent<AudioSource>();
        Assert.True(drawSound.isPlaying);
        pad.OnPointerUp(At(30, 60));
        Assert.False(drawSound.isPlaying);
        // Single throws if the release left more than one active arrow of this player, so it also
        // checks that one release gives one arrow.
        ArrowShoot arrow = Engine.Objects.Select(o => o.GetComponent<ArrowShoot>()).Single(a => a != null && a.gameObject.activeSelf && a.peopleAction == player);
        foreach (Vector3 marker in path.Take(10))
        {
            s.Do("wait 0.04");
            // Each 0.04-second step must bring the arrow within 1e-3 of the next marker, so the
            // drawn path must match the arrow's real flight step by step.
            Assert.True(Vector3.Distance(marker, arrow.transform.position) < 1e-3f, marker + " " + arrow.transform.position);
        }
        Assert.False(arrows.lineRender.gameObject.activeSelf);
    }

    [Fact]
    public void FreeAimShootsUpWalksDownAndTheSwitchShowsOnlyWhenOn()
    {
        using var s = PlayTests.Play("LimitTime", online: false);
        // The scheme switch shows by default, and the free pad stays hidden until
        // ChangeControlModel is clicked. After that click the stay pad and the walk button are
        // hidden, and Free is saved.
        Assert.True(GameUIManager.instance.changeModelObj.activeSelf);
        Assert.False(GameUIManager.instance.shootPress.gameObject.activeSelf);
        s.Do("click GameUIManager.ChangeControlModel");
        Assert.True(GameUIManager.instance.shootPress.gameObject.activeSelf);
        Assert.False(GameUIManager.instance.shootStayPress.gameObject.activeSelf);
        Assert.False(GameUIManager.instance.buttonPresseds[0].gameObject.activeSelf);
        Assert.Equal(ControlModel.Free, PrefsUtil.GetControlModel());

        PeopleAction player = PlayTests.Player();
        float x = player.transform.position.x;
        // A drag that points downward walks the player by more than one unit and changes nothing
        // that GetState reports.
        s.Do("drag OnShootPressed 0 0 40 -30");
        Assert.True(player.transform.position.x > x + 1);
        Assert.Equal(0, player.GetState());
        // Drawn up, then flat at the release: the arrow flies with the charge.
        var free = s.Get<OnShootPressed>();
        float from = player.arrowTop.position.x;
        free.OnPointerDown(At(0, 0));
        // The drag first points up and then flat. The arrow leaves along the flat direction at
        // release and must travel more than 2 units past arrowTop within 0.2 seconds.
        free.OnDrag(At(20, 50));
        free.OnDrag(At(50, 2));
        free.OnPointerUp(At(50, 2));
        s.Do("wait 0.2");
        ArrowShoot flat = Engine.Objects.Select(o => o.GetComponent<ArrowShoot>()).Single(a => a != null && a.gameObject.activeSelf && a.peopleAction == player);
        Assert.True(flat.transform.position.x > from + 2, from + " " + flat.transform.position);
        s.Do("drag OnShootPressed 0 0 20 50");
        Assert.Contains(Engine.Objects, o => o.GetComponent<ArrowShoot>() is ArrowShoot a && a.gameObject.activeSelf && a.peopleAction == player);

        PrefsUtil.ChangeControlSwitch(ControlSwitch.Off);
        // With the switch preference off, the test goes home and starts a fresh round; the waits
        // cover both scene loads. The switch is then hidden while the saved Free scheme keeps the
        // free pad shown.
        s.Do("click GameUIManager.BackToHome", "wait 6", "click HomeManager.GoToLimitTimeModel", "wait 13");
        Assert.False(GameUIManager.instance.changeModelObj.activeSelf);
        Assert.True(GameUIManager.instance.shootPress.gameObject.activeSelf);
    }
}
