/*
 * Xunit facts that drive small UI components through scene helpers inherited from Job, then check
 * their public fields, colors and the cursor. X1 to X3 open a scene and simulate taps, pointer
 * hover or a press. X4 and X5 build components on fresh GameObjects without a scene.
 */
using MaterialUI;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class SmallComponentTests : Job
{
    [Fact]
    public void X1_the_animation_trigger_counts_after_printing()
    {
        Open("Start Mobile");
        Tap("Animation");
        Tap("Animation");
        // Two taps are expected to leave anim1Index at 2, one count per tap.
        Assert.Equal(2, Find<CamAnim1Trigger>("Intro Animation").anim1Index);
    }

    [Fact]
    public void X2_the_delete_bar_darkens_while_the_pointer_is_over_it()
    {
        Open("PanelEditor");
        Named("Delete Bar").SetActive(true);
        Engine.SetPointerOverUI(Named("Delete Bar"));
        // A frame runs after each pointer change before isOver is read.
        Engine.Frame();
        Assert.True(Find<DeleteBar>("Delete Bar").isOver);
        Engine.SetPointerOverUI(null);
        Engine.Frame();
        Assert.False(Find<DeleteBar>("Delete Bar").isOver);
        // After the pointer leaves, the bar is expected at red 255,60,60 with alpha 80.
        Assert.Equal(new Color32(255, 60, 60, 80), (Color32)Find<Image>("Delete Bar").color);
    }

    [Fact]
    public void X3_hovering_a_part_shows_the_move_cursor()
    {
        Open("PanelEditor");
        Find<QuarolinPanelManager>("Panel Manager").AddElementGUI(BaseElement.MAILBOX);
        Engine.Run(0.2f);
        GameObject mailbox = Named("Mailbox(Clone)");
        Engine.Press(mailbox);
        Assert.True(mailbox.GetComponent<MoveIconChanger>().isEnter);
        // Assert.Same compares references, so Cursor.current must be the very texture object the
        // component holds.
        Assert.Same(mailbox.GetComponent<MoveIconChanger>().cursorTexture, Cursor.current);
        Engine.Release();
        Assert.Null(Cursor.current);
        Assert.False(mailbox.GetComponent<MoveIconChanger>().isEnter);
    }

    [Fact]
    public void X4_RAL_codes_are_read_with_or_without_their_prefix()
    {
        var ral = new GameObject("RAL").AddComponent<RALManager>();
        ral.JSONString = Scenes.Res("ral.json");
        Assert.Equal("204-6-5", ral.GetRGB("RAL 3020"));
        // A spaced prefix, a lower-case unspaced prefix and no prefix resolve alike; an unknown
        // code yields null from GetRGB and Color.clear from GetColor.
        Assert.Equal("204-6-5", ral.GetRGB("ral3020"));
        Assert.Equal(new Color(1, 1, 1), ral.GetColor("9010"));
        Assert.Null(ral.GetRGB("RAL 1234"));
        Assert.Equal(Color.clear, ral.GetColor("RAL 1234"));
    }

    [Fact]
    public void X5_one_information_and_one_icon_at_a_time()
    {
        var infos = new GameObject("Informations").AddComponent<InformationsManager>();
        infos.informations = new[] { new GameObject("A"), new GameObject("B") };
        infos.gameObject.SetActive(false);
        infos.ShowInfo(1);
        // ShowInfo(0) after ShowInfo(1) must leave B hidden, since only the last requested entry
        // shows.
        infos.ShowInfo(0);
        Assert.Equal((true, true, false), (infos.gameObject.activeSelf, infos.informations[0].activeSelf, infos.informations[1].activeSelf));
        infos.CloseInformations();
        Assert.Equal((false, false), (infos.gameObject.activeSelf, infos.informations[0].activeSelf));

        var icons = new GameObject("Button").AddComponent<ButtonChangeIcon>();
        icons.iconOpen = new GameObject("Open");
        icons.iconClose = new GameObject("Close");
        // Each setter shows one icon and hides the other.
        icons.SetIconClose();
        Assert.Equal((false, true), (icons.iconOpen.activeSelf, icons.iconClose.activeSelf));
        icons.SetIconOpen();
        Assert.Equal((true, false), (icons.iconOpen.activeSelf, icons.iconClose.activeSelf));
    }
}
