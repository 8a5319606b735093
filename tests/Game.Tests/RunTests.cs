// The run, played from the start as the host plays it: the track, pick-ups, obstacles, titans,
// pause, death and results, the tutorial, sound and camera. A new player's first stretch is the
// guide ground: nothing on it before z = -190, nothing in the left lane before z = -399. What a
// test needs nearer it places itself, as SceneCore places the tables' prefabs.
using System.Linq;
using System.Text.RegularExpressions;
using Hydrogen.Core;
using JaldeLio.Table;
using UnityEngine;
using Xunit;

public class RunTests : GameTests
{
    /// <summary>A new player starts a run (answering Yes to the novice prompt) and gets control.</summary>
    static void StartRun()
    {
        TestGame.Start();
        // Yes skips the guide steps that a No brings; the three seconds let the run begin before a
        // test sends moves.
        TestGame.Do("click Panel/MainController/Start", "click GuideMessage/Yes", "wait 3");
    }

    static Vector3 Role
    {
        get { return PlayerCore.Role.transform.position; }
    }

    /// <summary>The game's own prefab, that far ahead of the runner at that x.</summary>
    static GameObject Place(ResourceManager.ResourcePath path, string name, float x, float ahead)
    {
        GameObject placed = ResourceManager.Instance.LoadGameObject(path, name);
        // The runner moves toward negative z, so "ahead" is subtracted: with the role at z = -20
        // and ahead = 10 the prefab sits at z = -30, just above the track at y = 0.05.
        placed.transform.position = new Vector3(x, 0.05f, Role.z - ahead);
        return placed;
    }

    /// <summary>Waits until the screen shows the text (at most that long); gives the screen.</summary>
    static string WaitFor(string text, float seconds)
    {
        string screen = TestGame.Do("show");
        // Polls in 0.1-second steps, about sixty polls for six seconds, and gives the last screen
        // even when the text never came, so the caller's assert fails showing that screen.
        for (float waited = 0; !screen.Contains(text) && waited < seconds; waited += 0.1f)
        {
            screen = TestGame.Do("wait 0.1");
        }
        return screen;
    }

    static int Label(string screen, string widget)
    {
        // Screen labels print as the widget path, two spaces and the quoted text; if the widget is
        // missing the group is empty and int.Parse throws.
        return int.Parse(Regex.Match(screen, widget + "  \"(\\d+)").Groups[1].Value);
    }

    [Fact]
    public void TheRoleRunsOnATrackBuiltAheadAndReleasedBehindBendsAndSwipesChangeLaneJumpAndSlide()
    {
        StartRun();
        SceneCore scene = GameObject.Find("MainScene").GetComponent<SceneCore>();
        GameObject firstPiece = scene.NewGroundList.Peek();
        // A left swipe puts the role at x = 2.2, so left is positive x here; the other tests place
        // prefabs in that lane.
        Assert.Contains("Role  x=2.2 ", TestGame.Do("swipe left"));
        Assert.Contains(" JUMP", TestGame.Do("swipe up"));
        Assert.True(Role.y > 0.3f);
        Assert.Contains(" RUN", TestGame.Do("wait 1"));
        Assert.Equal(0, Role.y, 1);

        GameObject beam = Place(ResourceManager.ResourcePath.Obstacle, "Beam", Role.x, 10);
        Assert.Contains(" SLIDE", TestGame.Do("swipe down"));
        Assert.Contains(" RUN", TestGame.Do("wait 1"));
        // Still running and more than 5 past the beam placed in its lane shows that the slide went
        // under it.
        Assert.True(Role.z < beam.transform.position.z - 5);

        // The road, flat at the start, bends once the track is ten pieces long.
        string screen = TestGame.Do("wait 8");
        // A nonzero _Dist on the road material is taken as the bend being on.
        Assert.True(scene.materialArray[0].GetFloat("_Dist") > 0f);
        // The label may trail the true distance by up to one, because both sides are truncated.
        Assert.InRange(Label(screen, "Distance"), (int)-Role.z - 1, (int)-Role.z);
        // == is used rather than Assert.Null because Unity's overloaded == reports a destroyed
        // object as null, which shows the first piece was released.
        Assert.True(firstPiece == null);
        // The newest piece lies more than eight ground lengths ahead of the runner.
        Assert.True(scene.NewGroundList.Last().transform.position.z < Role.z - SceneCore.GroundLength * 8);

        // A volume light given its row as SceneCore gives it, on the left of the road, faces it.
        GameObject light = Place(ResourceManager.ResourcePath.Props, "VolumeLight", 4.5f, 20);
        // Row 290 is handed over the way SceneCore hands it over; DontRequireReceiver keeps the
        // call from failing, and the angle check below is what proves the light received it.
        light.SendMessage("InitPropData", 290, SendMessageOptions.DontRequireReceiver);
        TestGame.Do("wait 0.1");
        Assert.Equal(180, light.transform.localEulerAngles.y, 1);
    }

    [Fact]
    public void BuyingDoubleChargesAndCoolsDownCoinsCountTwoAndItsSliderEnds()
    {
        StartRun();
        TestGame.Do("swipe left");
        // Earning exactly the price makes a balance of 0 afterwards show that the whole cost was
        // charged.
        PlayerMyself.GetMe().EarnMoney(RunningController.doubleCost);
        string screen = TestGame.Do("click RunningController/Double");
        Assert.Equal(0, PlayerMyself.GetMe().Money);
        // The cooldown overlay starts with an empty fill; the dot is escaped so the pattern
        // matches "0." literally.
        Assert.Matches("Double/Overlay  sprite=cooldown fill=0\\.0", screen);
        Assert.Contains("StateSlider/Icon  sprite=doublecoin", screen);

        Place(ResourceManager.ResourcePath.Props, "Coin", Role.x, 10);
        // One coin placed in the lane is counted as two while double is on.
        Assert.Contains("RunningController/Coin  \"2\"", TestGame.Do("wait 1"));
        // Ten more seconds later the state slider is gone, so double has ended.
        Assert.DoesNotContain("StateSlider", TestGame.Do("wait 10"));
    }

    [Fact]
    public void ANewPowerUpEndsTheOneBeforeAFlightLandsAndATitanFormTurnsBack()
    {
        StartRun();
        TestGame.Do("swipe left");
        Place(ResourceManager.ResourcePath.Props, "Fly", Role.x, 8);
        TestGame.Do("wait 1.5");
        // Above y = 5 the role is flying after picking up Fly.
        Assert.True(Role.y > 5);
        // Both prices are earned so that Double here and Magnet below can each be bought.
        PlayerMyself.GetMe().EarnMoney(RunningController.doubleCost + RunningController.magnetCost);
        TestGame.Do("click RunningController/Double", "wait 2");
        // Buying Double during the flight ends it, and the role is back on the ground within two
        // seconds.
        Assert.Equal(0, Role.y, 0);

        Place(ResourceManager.ResourcePath.Props, "TitanForm", Role.x, 8);
        TestGame.Do("wait 1");
        Assert.True(PlayerCore.isTitan);
        TestGame.Do("click RunningController/Magnet");
        // The magnet ends the titan form at once.
        Assert.False(PlayerCore.isTitan);
        // The magnet's timer, the only one, still runs at 7.5 of its 10 seconds.
        TestGame.Do("wait 7");
        Assert.True(PlayerCore.isMag);
    }

    [Fact]
    public void UndeadPassesABeamTheScarecrowFliesOffForCoinsAndAfterwardsAFenceKills()
    {
        StartRun();
        TestGame.Do("swipe left");
        Place(ResourceManager.ResourcePath.Props, "Undead", Role.x, 8);
        GameObject beam = Place(ResourceManager.ResourcePath.Obstacle, "Beam", Role.x, 25);
        Place(ResourceManager.ResourcePath.Obstacle, "Scarecrow", Role.x, 35);
        string screen = TestGame.Do("wait 2.5");
        // Passing more than 10 beyond the beam while still running shows that undead let the role
        // through it.
        Assert.True(Role.z < beam.transform.position.z - 10);
        Assert.Contains(" RUN", screen);
        // The coin label is expected to equal ACTOR_TYPE.SCARECROW cast to int.
        Assert.Contains("RunningController/Coin  \"" + (int)ACTOR_TYPE.SCARECROW + "\"", screen);

        TestGame.Do("wait 7");
        Place(ResourceManager.ResourcePath.Obstacle, "Fence", Role.x, 15);
        // After the seven-second wait undead no longer protects the role, and a fence in its lane
        // ends the run.
        Assert.Contains(" DIE", TestGame.Do("wait 1"));
    }

    [Fact]
    public void ACatchIsPaidOffAndATappedTitanDiesForItsReward()
    {
        StartRun();
        // The role has not swiped and stays in the middle lane, while this titan is in the left
        // lane, 45 ahead.
        Place(ResourceManager.ResourcePath.Obstacle, "Titan", 2.2f, 45).GetComponent<TitanControl>().SetMoveDirection((int)MoveDirection.BACK);
        string screen = WaitFor("ReviveMessage", 6);
        // 701: the text PlayerCore.PlayerCatched gives the revive popup.
        Assert.Contains("ReviveMessage/Text  \"" + Game.BaseModule.LanguageManager.GetWords(701) + "\"", screen);
        // Exactly the base revive cost is earned, so Yes can pay it.
        PlayerMyself.GetMe().EarnMoney(CommonMessage.ReviveBaseCost);
        TestGame.Do("click ReviveMessage/Yes", "wait 1");
        float freed = Role.z;
        Assert.Contains(" RUN", TestGame.Do("wait 0.5"));
        // Half a second after release the role has moved more than 5 on, so it runs freely again.
        Assert.True(Role.z < freed - 5);

        // A runner in a titan's lane passes under it: only the swing reaches its body.
        TestGame.Do("swipe left");
        Place(ResourceManager.ResourcePath.Obstacle, "Titan", 2.2f, 30).GetComponent<TitanControl>().SetMoveDirection((int)MoveDirection.BACK);
        TestGame.Do("wait 3");
        // Running through under the titan does not count as hitting it.
        Assert.False(PlayerCore.isHitTitan);

        GameObject titan = Place(ResourceManager.ResourcePath.Obstacle, "Titan", 2.2f, 45);
        titan.GetComponent<TitanControl>().SetMoveDirection((int)MoveDirection.BACK);
        // The tap comes 0.2 seconds after placing, while the titan is still ahead.
        TestGame.Do("wait 0.2", "tap Titan");
        Assert.True(PlayerCore.isAttacking);
        Assert.Contains("RunningController/Coin  \"" + PlayerCore.KillTitanCoin + "\"", WaitFor("Coin  \"" + PlayerCore.KillTitanCoin + "\"", 8));
        Assert.Equal(1, PlayerCore.iTotalKillNum);
        // The player started at 0, so the whole balance is the kill reward.
        Assert.Equal(PlayerCore.KillTitanCoin, PlayerMyself.GetMe().Money);
    }

    [Fact]
    public void EscapeAndThePauseButtonPauseContinueResumesAndReturnGoesToTheMenu()
    {
        StartRun();
        Assert.Contains("PauseController/Continue", TestGame.Do("key escape"));
        float paused = Role.z;
        TestGame.Do("wait 1");
        // While paused the role does not move at all.
        Assert.Equal(paused, Role.z);

        Assert.Contains("RunningController/Distance", TestGame.Do("click PauseController/Continue", "wait 1"));
        // After Continue it covers more than 10 in a second.
        Assert.True(Role.z < paused - 10);

        TestGame.Do("click RunningController/Pause");
        Assert.Contains("Panel/MainController/Start", TestGame.Do("click PauseController/Return", "wait 1"));
    }

    [Fact]
    public void DeathOpensReviveAfterHalfASecondYesRevivesNoShowsTheResultsAndRestartRunsAgain()
    {
        StartRun();
        Place(ResourceManager.ResourcePath.Obstacle, "Fence", 0, 15);
        while (PlayerCore.ActionState != PlayerState.DIE && Role.z > -100) TestGame.Do("wait 0.05");
        Assert.DoesNotContain("ReviveMessage", TestGame.Do("wait 0.4"));
        // No popup at 0.4 seconds but one at 0.6 seconds places the revive popup between the two.
        Assert.Contains("ReviveMessage/Cost  \"" + CommonMessage.ReviveBaseCost + "\"", TestGame.Do("wait 0.2"));
        PlayerMyself.GetMe().EarnMoney(CommonMessage.ReviveBaseCost);
        Assert.Contains(" RUN", TestGame.Do("click ReviveMessage/Yes"));
        Assert.Equal(0, PlayerMyself.GetMe().Money);

        // The coin is 8 ahead and the fence 15 ahead, so the role takes the coin and then dies,
        // which is why RunCoin reads 1 below.
        Place(ResourceManager.ResourcePath.Props, "Coin", 0, 8);
        Place(ResourceManager.ResourcePath.Obstacle, "Fence", 0, 15);
        string screen = TestGame.Do("wait 2", "click ReviveMessage/No");
        int distance = PlayerCore.RunningDistance;
        Assert.Contains("ResultController/RunDistance  \"" + distance + "\"", screen);
        Assert.Contains("ResultController/RunCoin  \"1\"", screen);
        Assert.Contains("ResultController/KillNum  \"0\"", screen);
        // The rank is made up: (distance + a random 0..999) / 1000.
        float rank = float.Parse(Regex.Match(screen, "RankValue  \"([0-9.]+)").Groups[1].Value);
        // For example, a distance of 250 allows a rank from 0.25 to 1.249.
        Assert.InRange(rank, distance / 1000f, (distance + 999) / 1000f);
        // A fresh player's records are all zero, so this run's distance becomes the only record.
        Assert.Equal(new[] { distance, 0, 0, 0, 0, 0 }, PlayerMyself.GetMe().RecordArray);

        screen = TestGame.Do("click ResultController/Restart", "wait 1");
        Assert.Contains("RunningController/Distance", screen);
        Assert.DoesNotContain("MainController", screen);
        Assert.True(Role.z < PlayerCore.MaxSpeed - 10);
    }

    [Fact]
    public void ARevivedRunnerIsInvincibleForASecondChangesLaneTowardASideHitAndTapsATitan()
    {
        StartRun();
        // A double still running at death, and a fence reaching into the middle lane from the
        // left: a side hit.
        PlayerMyself.GetMe().EarnMoney(RunningController.doubleCost + CommonMessage.ReviveBaseCost);
        TestGame.Do("click RunningController/Double");
        // The fence stands at x = 1.4, between the middle lane and the left lane at 2.2.
        Place(ResourceManager.ResourcePath.Obstacle, "Fence", 1.4f, 15);
        WaitFor("ReviveMessage", 3);
        TestGame.Do("click ReviveMessage/Yes", "wait 0.25");
        // A quarter second after Yes the revived runner is still invincible.
        Assert.True(PlayerCore.isUndead);
        Assert.Contains("Role  x=2.2 ", TestGame.Do("swipe left"));
        Place(ResourceManager.ResourcePath.Obstacle, "Titan", 2.2f, 45).GetComponent<TitanControl>().SetMoveDirection((int)MoveDirection.BACK);
        TestGame.Do("wait 0.2", "tap Titan");
        Assert.True(PlayerCore.isAttacking);
    }

    [Fact]
    public void ANoviceWhoSaysNoIsGuidedStepByStepAndIsNoNoviceAfterTheLast()
    {
        TestGame.Start();
        TestGame.Do("click Panel/MainController/Start", "click GuideMessage/No");
        // The answer to each step of GuideInfoConfig, in id order (LEFT ... KILL_TITAN).
        string[] answers = { "swipe left", "swipe right", "swipe up", "swipe down", "swipe left", "swipe down", "tap Titan" };
        // Ids run from 1 to 7, one for each answer, and answers[id - 1] gives the answer for each
        // step.
        for (int id = 1; id <= answers.Length; id++)
        {
            // The expected hint is the text of that step's DisId, looked up the way the game looks
            // it up.
            string hint = "GuidePlayer/Hint  \"" + Game.BaseModule.LanguageManager.GetWords(TableManager.GetGuideInfoConfigByID(id).DisId) + "\"";
            Assert.Contains(hint, WaitFor("GuidePlayer", 20));
            if (id == 5)
            {
                // No answer: the hand catches the runner, who is let go at once and runs on.
                TestGame.Do("wait 7");
                float caught = Role.z;
                // Ten seconds without an answer: the hint is still shown and the role has moved
                // more than 5 since the catch.
                Assert.Contains(hint, TestGame.Do("wait 3"));
                Assert.True(Role.z < caught - 5);
            }
            if (id == 1)
            {
                string ignored = TestGame.Do("swipe right");
                Assert.Contains(hint, ignored);
                // A wrong swipe on step 1 keeps the hint up and leaves the role in the middle lane
                // at x = 0.0.
                Assert.Contains("Role  x=0.0 ", ignored);
            }
            // The right answer removes the guide panel before the next step is awaited.
            Assert.DoesNotContain("GuidePlayer", TestGame.Do(answers[id - 1]));
        }
        Assert.False(GameManager.Instance.isGuideMode());
        // Once the last step is answered, guide mode is off and the player is no longer marked a
        // novice.
        Assert.Equal(0, PlayerMyself.GetMe().IsNovice);
    }

    /// <summary>Whether a footstep went through SoundManager within a second of running.</summary>
    static bool StepSounds()
    {
        // Steps sixty frames and returns at the first frame where a left step is loaded.
        for (int i = 0; i < 60; i++)
        {
            Engine.Step();
            GameObject effects = GameObject.Find("EFFECTPOOL");
            // The effect pool may not exist in the first frames, so those frames are skipped.
            if (effects == null) continue;
            AudioStack sounds = effects.GetComponent<AudioStack>();
            // The feet alternate: a left and a right step never sound in the same frame.
            Assert.False(sounds.IsLoaded("LeftStep") && sounds.IsLoaded("RightStep"));
            if (sounds.IsLoaded("LeftStep")) return true;
        }
        return false;
    }

    static AudioStackItem Music()
    {
        return GameObject.Find("BACKGROUNDPOOL").GetComponent<AudioStack>().LoadedItems["background0"];
    }

    [Fact]
    public void SoundPlaysAsTheSettingsAllowAndTheCameraFollowsAndShakesOnACrash()
    {
        StartRun();
        Assert.True(StepSounds());
        Assert.True(Music().Source.isPlaying);
        // 0.2 is the music volume when the settings are untouched.
        Assert.Equal(0.2f, Music().Source.volume);

        Transform camera = Camera.main.transform;
        // Before the crash the camera sits exactly NearCameraDistance from the role in z.
        Assert.Equal(Role.z + PlayerCore.NearCameraDistance, camera.position.z);
        Place(ResourceManager.ResourcePath.Obstacle, "Fence", 0, 10);
        float shake = 0;
        for (int i = 0; i < 60; i++)
        {
            Engine.Step();
            // shake keeps the largest deviation from that offset seen over sixty frames.
            shake = Mathf.Max(shake, Mathf.Abs(camera.position.z - Role.z - PlayerCore.NearCameraDistance));
        }
        Assert.Equal(PlayerState.DIE, PlayerCore.ActionState);
        Assert.True(shake > 0.1f);

        TestGame.Start();
        // A new game with sound and music switched off before the run; with these settings no step
        // sounds and the music volume is 0.
        TestGame.Do("click Panel/MainController/Setting", "click SettingController/SoundOff", "click SettingController/MusicOff",
            "click SettingController/Return", "click Panel/MainController/Start", "click GuideMessage/Yes", "wait 3");
        Assert.False(StepSounds());
        Assert.Equal(0f, Music().Source.volume);
    }
}
