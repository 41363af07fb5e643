// Small effects: UI scaling, the pipe's hover tint, the flag's pulse, the 3D panel's close button.
using UnityEngine;
using Xunit;

public class SmallEffectsTests : SceneTest
{
    [Fact]
    public void UIadaptive_ScalesTheEightGroupsOnASmallScreen()
    {
        // At 864x630, each of the eight groups is at 0.8, 0.8, 1 after two frames; back at
        // 1280x720, one frame returns them to 1.
        Screen.SetResolution(864, 630, false);
        Run("frames 2");
        foreach (string g in new[] { "UpBanner_UI", "RightBtn_UI", "RightUp_UI", "ShowPanel_UI", "LeftBtn_UI", "CenterPopup_UI", "LeftDown", "RightDown" })
            Assert.Equal(new Vector3(0.8f, 0.8f, 1), Obj("UI Root/UIParentPanel/" + g).transform.localScale);
        Screen.SetResolution(1280, 720, false);
        Run("frames 1");
        Assert.Equal(Vector3.one, Obj("UI Root/UIParentPanel/RightUp_UI").transform.localScale);
    }

    [Fact]
    public void Tubing_HoverTintsThePipeAndLeavingRestoresIt()
    {
        Color before = Get<MeshRenderer>("Equipment/Pipe/PipeA").material.color;
        // Hovering the parent tints both child pipes with one colour; leaving gives back the
        // colour read before.
        Run("frames 1\nhover Equipment/Pipe on");
        Assert.Equal(new Color(0.9254902f, 0.29803923f, 0.3372549f), Get<MeshRenderer>("Equipment/Pipe/PipeA").material.color);
        Assert.Equal(new Color(0.9254902f, 0.29803923f, 0.3372549f), Get<MeshRenderer>("Equipment/Pipe/PipeB").material.color);
        Run("hover Equipment/Pipe off");
        Assert.Equal(before, Get<MeshRenderer>("Equipment/Pipe/PipeA").material.color);
    }

    [Fact]
    public void FlagShake_PlanePulsesBetweenTheTwoScales()
    {
        Transform plane = Obj("Equipment/Flag/Plane").transform;
        // min starts at 1 and max at 0, so the first sample replaces both. The 40 frames sampled
        // after 0.4 s reach both ends of the pulse, 0.05 and 0.08 to three places.
        Run("frames 1\nwait 0.4");
        float min = 1, max = 0;
        for (int i = 0; i < 40; i++)
        {
            Run("frames 1");
            min = Mathf.Min(min, plane.localScale.x);
            max = Mathf.Max(max, plane.localScale.x);
        }
        Assert.Equal(0.05f, min, 3);
        Assert.Equal(0.08f, max, 3);
    }

    [Fact]
    public void CloseBtn3DUI_ClosesThe3DPanel()
    {
        // Clicking the 3D close button deactivates its board.
        Run("frames 1\nclick Equipment/InfoBoard/CloseBtn3D");
        Assert.False(Obj("Equipment/InfoBoard").activeSelf);
        NoErrors();
    }
}
