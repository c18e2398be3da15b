/*
 * Drives the example's Program by its typed commands and checks the game's rules from outside; the
 * constructor wipes saved prefs, resets the static score, seeds Random and lays out a fresh scene,
 * so each test starts at level 1 on a known layout.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

// Each test plays the scene that the example lays out, by its typed commands, as a player would.
public class GameTests
{
    static GameController game => GameController.instance;

    public GameTests()
    {
        PlayerPrefs.DeleteAll();
        // The static score survives the previous test's scene; UIController.Start shows the start
        // window only at score 0.
        GameController.score = 0;
        // A layout whose first ring below tier 0 holds a hazard.
        UnityEngine.Random.InitState(7);
        Program.Setup();
    }

    // The first bounce, then the tap that starts the run.
    static void Begin()
    {
        // Thirty frames let the ball bounce once, after which a tap counts.
        Program.Run("wait 30");
        Program.Run("tap");
    }

    // Turns the first slot that shows c under the ball.
    static void Turn(char c)
    {
        // A ring of "oo.X...." gives index 2, so 'drag 90' puts that gap under the ball.
        Program.Run("drag " + 45 * Program.Ring().IndexOf(c));
    }

    // Turns a gap under the ball wherever the ring below has one, until done.
    static void Play(Func<bool> done)
    {
        for (int frame = 0; !done(); frame++)
        {
            Assert.True(frame < 5000);
            // A gap at index 0 is already under the ball, so a frame passes instead; every step
            // runs a frame, which the 5000 bound counts.
            if (Program.Ring().IndexOf('.') > 0) Turn('.'); else Program.Run("wait 1");
        }
    }

    // Falls to the first ring with a hazard and turns the hazard under the ball.
    static void Die()
    {
        Begin();
        Play(() => Program.Ring().Contains('X'));
        // A streak of three would smash the hazard, as AStreakOfThreeSmashesAHazardToo checks, so
        // the run must not be on one.
        Assert.True(Player.instance.speedUpNum < 3);
        Turn('X');
        Program.Run("wait 40");
    }

    [Fact]
    public void StartWindowTakesATapOnlyAfterTheFirstBounce()
    {
        // Before the first bounce the start window ignores taps.
        Program.Run("tap");
        Assert.False(game.isGameStart);
        Begin();
        Assert.True(game.isGameStart);
        Assert.Contains("window play", Program.Status());
    }

    [Fact]
    public void DragTurnsTheColumnSoThatTheBallMeetsAnotherSlot()
    {
        Begin();
        string ring = Program.Ring();
        int k = ring.IndexOf('.');
        Program.Run("drag " + 45 * k);
        Assert.Equal(ring.Substring(k) + ring.Substring(0, k), Program.Ring());
        Program.Run("wait 40");
        Assert.NotEqual(0, game.passTierNum);
    }

    [Fact]
    public void PassesInARowScoreLevelTimesStreak()
    {
        PlayerPrefs.SetInt("level", 2);
        // This tap runs the first frames, in which GameController.Start reads the saved level 2.
        Program.Run("tap");
        Begin();
        Play(() => game.passTierNum == 3);
        // Each pass scores level × streak: 2×1, 2×2, 2×3.
        Assert.Equal(2 + 4 + 6, GameController.score);
        Assert.Contains("\"+6\"", Program.Status());
    }

    [Fact]
    public void AStreakOfThreeSmashesTheNextRing()
    {
        Begin();
        Play(() => game.passTierNum == 3);
        Pillar ring = Pillar.pillarList[0];
        Turn('o');
        Program.Run("wait 30");
        Assert.Equal(0, ring.transform.childCount);
        Play(() => game.passTierNum == 4);
        // Four rings passed, yet the score stays 1+2+3 across the smash.
        Assert.Equal(1 + 2 + 3, GameController.score);
    }

    [Fact]
    public void AStreakOfThreeSmashesAHazardToo()
    {
        Begin();
        Play(() => game.passTierNum >= 3 && Program.Ring().Contains('X'));
        Pillar ring = Pillar.pillarList[0];
        Turn('X');
        Program.Run("wait 30");
        Assert.False(game.isGameOver);
        Assert.Equal(0, ring.transform.childCount);
    }

    [Fact]
    public void AMovingHazardTurnsAlongItsRing()
    {
        // At saved level 14 the layout holds a moving hazard; frames run without a tap.
        PlayerPrefs.SetInt("level", 14);
        Program.Run("wait 10");
        Transform hazard = Engine.objects.Select(o => o.GetComponent<Barrier>()).First(b => b != null && b.myType == BarrierType.moveDefeated).transform;
        float angle = hazard.eulerAngles.y;
        Program.Run("wait 50");
        // 50 frames × 0.02 s × 45°/s = 45°; the column stays still without drags.
        Assert.Equal(angle + 45, hazard.eulerAngles.y, 0.1);
    }

    [Fact]
    public void AHazardBelowAStreakOfThreeEndsTheRunAndATapRestartsFromZero()
    {
        Die();
        Assert.Contains("window game over +ad", Program.Status());
        Program.Run("tap");
        // A tap after a loss reloads the scene from score 0.
        Assert.Equal(0, GameController.score);
        Assert.Contains("window start", Program.Status());
    }

    [Fact]
    public void TheFinishRingWinsAndATapStartsTheNextLevel()
    {
        Begin();
        Play(() => game.isGameOver);
        Assert.Contains("window level complete texts [\"Level 1 complete\"", Program.Status());
        Assert.Equal(1, PlayerPrefs.GetInt("colorNum", 0));
        Program.Run("tap");
        Assert.Equal(2, game.level);
        Assert.Contains("window play", Program.Status());
        // A new run of the program starts at the saved level.
        GameController.score = 0;
        Program.Setup();
        Program.Run("wait 1");
        Assert.Equal(2, game.level);
    }

    [Fact]
    public void TheRingsOfALevelFollowPillarsRules()
    {
        // Each ring as it is made: its barriers' angles on the pillar, and their types.
        List<Pillar> pillars = new List<Pillar>();
        List<List<(int angle, BarrierType type)>> rings = new List<List<(int angle, BarrierType type)>>();
        Begin();
        Play(() =>
        {
            foreach (Pillar p in Pillar.pillarList.Where(p => p.transform.childCount > 0 && !pillars.Contains(p)))
            {
                pillars.Add(p);
                rings.Add(Enumerable.Range(0, p.transform.childCount).Select(i => p.transform.GetChild(i)).Select(b =>
                    (((int)MathF.Round(b.eulerAngles.y - p.transform.eulerAngles.y) % 360 + 360) % 360, b.GetComponent<Barrier>().myType)).ToList());
            }
            return game.isGameOver;
        });
        // Tiers 0 through maxBarrierTierNum, the last being the finish ring.
        Assert.Equal(GameController.maxBarrierTierNum + 1, rings.Count);
        // Tier 0 leaves slots 0 and 315 open.
        Assert.Equal(new[] { 270, 225, 180, 135, 90, 45 }, rings[0].Select(b => b.angle));
        Assert.All(rings[0], b => Assert.Equal(BarrierType.score, b.type));
        foreach (var ring in rings.Skip(1).SkipLast(1))
        {
            int[] angles = ring.Where(b => b.type == BarrierType.score).Select(b => b.angle).ToArray();
            Assert.Contains(315, angles);
            Assert.DoesNotContain(0, angles);
            for (int gap = 270; gap >= 90; gap -= 45)
            {
                // Each slot from 90 to 270 scores or has scoring slots on both sides, so no gap
                // there touches another.
                Assert.True(angles.Contains(gap) || angles.Contains(gap + 45) && angles.Contains(gap - 45));
            }
        }
        // The finish ring fills all eight slots.
        Assert.Equal(new[] { 0, 315, 270, 225, 180, 135, 90, 45 }, rings.Last().Select(b => b.angle));
        Assert.All(rings.Last(), b => Assert.Equal(BarrierType.blank, b.type));
    }

    [Fact]
    public void APassedRingDropsIntoThePoolAndALaterPillarTakesItsBarriersAgain()
    {
        Begin();
        Transform passed = Pillar.pillarList[0].transform;
        Barrier[] barriers = Enumerable.Range(0, passed.childCount).Select(i => passed.GetChild(i).GetComponent<Barrier>()).ToArray();
        Play(() => game.passTierNum == 1);
        // A passed ring's barriers hang under MemoryPool's transform.
        Assert.All(barriers, b => Assert.Equal(MemoryPool.instance.transform, b.transform.parent));
        Program.Run("wait 1");
        // One frame later the newest pillar has taken at least one back.
        Assert.Contains(barriers, b => b.transform.parent == Pillar.pillarList.Last().transform);
    }

    [Fact]
    public void TheAdButtonOnTheStartWindowSpendsAnAd()
    {
        Program.Run("wait 1");
        Program.Run("ad");
        // The click spends one of the two ads.
        Assert.Equal(1, UIController.instance.ADSNum);
        Assert.Equal("no ad button is shown", Program.Run("ad"));
    }

    [Fact]
    public void TheAdButtonOnGameOverRevivesTheBallPastTheRingThatKilledIt()
    {
        Die();
        int passes = game.passTierNum;
        Program.Run("ad");
        Program.Run("wait 40");
        Assert.False(game.isGameOver);
        // The smashed ring counts as one more pass once the ball falls through it.
        Assert.Equal(passes + 1, game.passTierNum);
    }
}
