/*
 * Plays the sample lane-battle scene and the gallery scene through the host's simulated frames,
 * key presses and waits, then checks the text screen, warrior states and score. Each test starts a
 * scene through the base class, presses Space or Return, and advances time with Host.Wait.
 * Warriors are told apart by direction: 1 for blue, -1 for red. Red places enemy warriors at
 * chosen x positions to stage fights and the end-zone outcomes. Timings rely on the seeded random
 * draws and empty prefs that the base constructor sets up.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using State = CharacterBehaviour.CharacterState;

public class SampleSceneTests : SceneTest
{
    static GameManager Manager
    {
        get { return SingletonMonoBehaviour<GameManager>.instance; }
    }

    /// <summary>
    /// Keeps only warriors whose direction equals the given value exactly, so passing 1 finds the
    /// blue side and -1 finds the red side.
    /// </summary>
    static CharacterBehaviour[] Warriors(float direction)
    {
        return Object.FindObjectsOfType<CharacterBehaviour>().Where(w => w.direction == direction).ToArray();
    }

    /// <summary>
    /// Spawns a red warrior of the given type at height -180, facing -1, with leftPos as the final
    /// argument, and returns its behaviour component.
    /// </summary>
    static CharacterBehaviour Red(string type, float x)
    {
        return Manager.SpawnWarrior(type, "red", new Vector3(x, -180, 0), -1, Manager.leftPos).GetComponent<CharacterBehaviour>();
    }

    [Fact]
    public void LaneGameWaitsBlinkingThenStartsOnSpace()
    {
        Start(Scenes.Sample);
        var tap = Find<Image>("TapToStart");
        float alpha = tap.color.a;
        // A different alpha after 0.1 s shows that the prompt is animating, and no blue warrior
        // may exist before Space is pressed.
        Host.Wait(0.1f);
        Assert.NotEqual(alpha, tap.color.a);
        Assert.Empty(Warriors(1));
        Host.Key(KeyCode.Space);
        Assert.Contains("Score: 000000", Screen);
        Assert.DoesNotContain("[TapToStart]", Screen);
        Host.Wait(1.5f);
        var blue = Assert.Single(Warriors(1));
        // Precision 1 compares to one decimal place, so the waiting warrior must stand 200 units
        // right of leftPos.
        Assert.Equal(Manager.leftPos + 200, blue.transform.position.x, 1);
        Assert.Equal(State.Select, blue.state);
        var red = Assert.Single(Warriors(-1));
        Assert.Equal(State.Move, red.state);
        Assert.True(red.transform.position.x < Manager.rightPos);
    }

    [Fact]
    public void ChangeSwapsTheWaitingWarriorAndGoSendsIt()
    {
        Start(Scenes.Sample);
        Host.Key(KeyCode.Space);
        Assert.Equal("sword_m", Assert.Single(Warriors(1)).type);
        // A second Space press during play changes the waiting warrior's type, here from sword_m
        // to sword_l.
        Host.Key(KeyCode.Space);
        var waiting = Assert.Single(Warriors(1));
        Assert.Equal("sword_l", waiting.type);
        Host.Key(KeyCode.Return);
        Host.Wait(0.5f);
        Assert.Equal(State.Move, waiting.state);
        // After 0.5 s the sent warrior must be more than 50 units past its starting offset of 200.
        Assert.True(waiting.transform.position.x > Manager.leftPos + 250);
        Assert.DoesNotContain("Change: Change", Screen);
        Assert.Contains("CountDownText: 2", Screen);
        // The countdown hides the Change button; 1.6 s later the button is back and a new waiting
        // warrior stands beside the moving one.
        Host.Wait(1.6f);
        Assert.Contains("Change: Change", Screen);
        Assert.Equal(2, Warriors(1).Length);
    }

    [Fact]
    public void ABlueWarriorBeatsARedOneOfItsOwnTypeForAHundredPoints()
    {
        Start(Scenes.Sample);
        Host.Key(KeyCode.Return);
        var red = Red("sword_m", -150);
        Host.Key(KeyCode.Return);
        Host.Wait(1);
        Assert.Equal(State.Damage, red.state);
        Assert.True(red.transform.position.x > -150 - 100);
        Host.Wait(1.2f);
        // Unity's bool conversion treats a destroyed object as false, so this checks that the red
        // warrior was removed.
        Assert.False(red);
        Assert.Contains("Score: 000100", Screen);
    }

    [Fact]
    public void ARedWarriorOfAnotherTypeBeatsTheBlueOneForNoPoints()
    {
        Start(Scenes.Sample);
        Host.Key(KeyCode.Return);
        var red = Red("spear_l", -150);
        var blue = Assert.Single(Warriors(1));
        Host.Key(KeyCode.Return);
        Host.Wait(2.2f);
        Assert.False(blue);
        Assert.True(red);
        Assert.Contains("Score: 000000", Screen);
    }

    [Fact]
    public void ABlueWarriorThatReachesTheRightEndScores()
    {
        Start(Scenes.Sample);
        Host.Key(KeyCode.Return);
        // It spawns 30 units short of rightPos, and one frame passes before Run is called.
        var blue = Manager.SpawnWarrior("sword_s", "blue", new Vector3(Manager.rightPos - 30, -180, 0), 1, Manager.rightPos);
        Host.Frame();
        blue.GetComponent<CharacterBehaviour>().Run();
        Host.Wait(0.3f);
        Assert.False(blue);
        Assert.Contains("Score: 000100", Screen);
    }

    [Fact]
    public void ARedWarriorAtTheLeftEndEndsTheGameAndSpaceRestartsIt()
    {
        Start(Scenes.Sample);
        Host.Key(KeyCode.Space);
        // It starts 20 units right of leftPos, so it reaches the left end within 0.5 s.
        Red("sword_s", Manager.leftPos + 20);
        Host.Wait(0.5f);
        Assert.Equal(GameState.GameOver, Manager.state);
        Assert.Contains("GameOver: Game Over", Screen);
        var bgm = Find<AudioSource>("AudioManager");
        Assert.False(bgm.isPlaying);
        var old = Assert.Single(Warriors(1));
        Assert.Equal(State.Pause, old.state);

        Host.Key(KeyCode.Space);
        Assert.Contains("Score: 000000", Screen);
        Assert.DoesNotContain("GameOver: Game Over", Screen);
        Assert.False(old);
        Assert.Single(Warriors(1));
        Assert.True(bgm.isPlaying);
    }

    [Fact]
    public void GalleryPlaysTheNextAnimationEveryThreeSeconds()
    {
        Start(Scenes.Gallery);
        foreach (var animation in new[] { "Idle", "Move", "Attack", "Damage", "Idle" })
        {
            Assert.Equal(new[] { "Character 1 ~ " + animation, "Character 2 ~ " + animation, "AnimationType: " + animation }, Screen);
            // Waiting 3.05 s instead of exactly 3 leaves slack, so each wait crosses one animation
            // switch.
            Host.Wait(3.05f);
        }
    }
}
