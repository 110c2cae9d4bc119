/*
 * Checks the plinko: where saved and new balls start, the flight path, what each contact zone does
 * to a ball, the score and the HP, the empty-plinko tip, the enemy field layout and the shooting
 * queue. The Ball helper adds a ball straight to the waiting queue, and host commands send
 * contacts that name a ball and a zone. EnemyFind reads the enemy field box by box.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class PlinkoTests : GameTest
{
    static Ball Ball(int level)
    {
        BallMgr.ins.AddBall(level, "", Vector3.zero);
        // The new ball is taken as the last in the waiting queue.
        return BallMgr.ins.waitBall.Last();
    }

    [Fact]
    public void SavedBallsWaitAtTheLaunchPointAndNewOnesFlyThere()
    {
        Play();
        SyGameBallData.AddBall(2);
        Run("quit");
        Play();
        Ball saved = Balls().Single();
        Vector3 start = Find("Plinko/StartPoint").transform.position;
        // A saved ball is placed at the start point, up to half a unit to either side, as a solid
        // body.
        Assert.InRange(saved.transform.position.x, start.x - 0.5f, start.x + 0.5f);
        Assert.Equal(start.y, saved.transform.position.y);
        Assert.False(saved.GetComponent<Collider2D>().isTrigger);

        Balls(1, 1);
        Run("drag Board/LeftBoxList/L2 Board/LeftBoxList/L1", "wait 0.6");
        Ball flying = Balls().Last();
        // A ball from a merge flies as a trigger with no gravity and grows during the flight, then
        // lands near the start point at normal scale as a solid falling body.
        Assert.True(flying.GetComponent<Collider2D>().isTrigger);
        Assert.Equal(0, flying.GetComponent<Rigidbody2D>().gravityScale);
        Run("wait 0.4");
        Assert.InRange(flying.transform.localScale.x, 1f, 2.1f);
        Assert.InRange(flying.transform.position.y, Box("L1").position.y, start.y);
        Run("wait 0.5");
        // The path stops one point short of its end.
        Assert.InRange(flying.transform.position.y, start.y - 30, start.y);
        Assert.Equal(Vector3.one, flying.transform.localScale);
        Assert.Equal(1, flying.GetComponent<Rigidbody2D>().gravityScale);
        Assert.False(flying.GetComponent<Collider2D>().isTrigger);
    }

    [Fact]
    public void BezierPathSagsBelowItsEnds()
    {
        List<Vector3> path = BezierPath.CreateBezierPoints(new List<Vector3> { new Vector3(0, 0), new Vector3(5, -6), new Vector3(10, 0) }, 60);
        Assert.Equal(60, path.Count);
        Assert.Equal(Vector3.zero, path[0]);
        // Worked point: at t = 0.5 the quadratic curve gives 0.25·(0,0) + 0.5·(5,-6) + 0.25·(10,0)
        // = (5,-3), which matches index i standing for t = i/60, so the last point at t = 59/60
        // falls short of (10,0).
        Assert.Equal(new Vector3(5, -3), path[30]);
    }

    [Fact]
    public void EnemyHitsScoreAndTheRewardZoneEndsTheBall()
    {
        Play();
        SyGameBallData.AddBall(2);
        Ball ball = Ball(2);
        Enemy enemy = Find("Enemy").GetComponent<Enemy>();
        int score = enemy.Score;
        Run("contact Plinko/Balls/Ball Enemy");
        // A hit takes the ball level, 2, off the enemy score and adds between 1 and 5 to both
        // score and gold.
        Assert.Equal(score - 2, enemy.Score);
        Assert.Contains("hit", enemy.GetComponent<Animator>().Triggers);
        Assert.InRange(SyGameBasicData.NowScore, 1, 5);
        Assert.InRange(SyGameBasicData.PlayerGold, 1, 5);

        Run("contact Plinko/Balls/Ball Plinko/RewardScore", "wait 0.1");
        // The reward zone destroys the ball, removes it from the saved list, pays 100 from a red
        // box (3 to 2 left) and shows a tip with the ball level and the score.
        Assert.True(ball == null);
        Assert.Empty(SyGameBallData.BallList);
        Assert.Equal("+100", Text("UIMgr/GetCost/Coin"));
        Assert.Equal(2, SyGameGetCostData.RedBoxNum);
        Assert.Equal("2级球 +" + SyGameBasicData.NowScore, News());
    }

    [Fact]
    public void RewardZoneGivesTheBigRewardOnceTheRedBoxesRunOut()
    {
        Play();
        SyGameGetCostData.RedBoxNum = 0;
        Ball(1);
        Run("contact Ball RewardScore");
        // With no red boxes left, the zone pays 500, refills the count to 3 and shows the daoju5
        // sprite.
        Assert.Equal("+500", Text("UIMgr/GetCost/Coin"));
        Assert.Equal(3, SyGameGetCostData.RedBoxNum);
        Assert.Equal("daoju5", Find("Plinko/RewardScore").GetComponent<UnityEngine.UI.Image>().sprite.name);
    }

    [Fact]
    public void GoldZonesAddHPWithFlyingIcons()
    {
        Play();
        Ball(1);
        Run("contact Ball MiddleGold", "wait 0.2");
        // The middle gold zone adds 3 HP to the starting 10 and sends three icons that are gone
        // after half a second.
        Assert.Equal(13, SyGameBasicData.PlayerHP);
        Assert.Empty(Balls());
        Assert.Equal(3, Find("HPReward").transform.childCount);
        Assert.Equal("+3", Text("Plinko/MiddleGold/RedBoxNews"));
        Run("wait 0.5");
        Assert.Equal(0, Find("HPReward").transform.childCount);
    }

    [Fact]
    public void FinishStopsTheBallAndStuckBallsAreNudged()
    {
        Play();
        Ball ball = Ball(1);
        Rigidbody2D body = ball.GetComponent<Rigidbody2D>();
        body.velocity = new Vector2(0, -3);
        Run("contact Ball Finish");
        Assert.Equal(Vector2.zero, body.velocity);

        // Fifteen stay contacts leave the ball alone, and the sixteenth pushes it.
        Run(Enumerable.Repeat("stay Ball Enemy", 15).ToArray());
        Assert.Equal(Vector2.zero, body.force);
        Run("stay Ball Enemy");
        Assert.NotEqual(Vector2.zero, body.force);

        Run("contact Ball Zone");
        Assert.True(ball.imgItem.GetComponent<TrailRenderer>().enabled);
        // The Zone contact turns the trail on, and the Null contact destroys the ball.
        Run("contact Ball Null", "wait 0.1");
        Assert.True(ball == null);
    }

    [Fact]
    public void AnEmptyPlinkoShowsATipWithARepeatingSound()
    {
        Play();
        Run("wait 2.1");
        Assert.NotNull(Find("Plinko/NullBallTips"));
        // After two seconds with no ball, the tip shows and its sound repeats; adding a ball
        // removes both.
        Assert.True(BallMgr.ins.IsInvoking("playNullBallTipsSound"));

        Ball(1);
        Run("wait 2.1");
        Assert.Null(Find("Plinko/NullBallTips"));
        Assert.False(BallMgr.ins.IsInvoking("playNullBallTipsSound"));
    }

    [Fact]
    public void EnemyFieldKeepsItsBlocksApartAndRespawnsBrokenOnes()
    {
        Play();
        MapMgr map = MapMgr.ins;
        // The field has 28 boxes, four to a row, holding MaxEneny enemies scored 5 to 10.
        Assert.Equal(28, map.MapBoxIDs.Count);
        Assert.Equal(SyGameBasicData.MaxEneny, map.EnemyNum);
        AssertApart(map);
        Assert.All(map.GetComponentsInChildren(), e => Assert.InRange(e.Score, 5, 10));

        Enemy enemy = Find("Enemy").GetComponent<Enemy>();
        Ball(30);
        // A level-30 ball breaks the enemy and counts one block mission, and the field refills to
        // EnemyNum with the blocks still apart.
        Run("contact Ball Enemy", "wait 1.1");
        Assert.True(enemy == null);
        Assert.Equal(1, SyGameMissonData.GetNum("消除方块"));
        Assert.Equal(map.GetComponentsInChildren().Length, map.EnemyNum);
        AssertApart(map);

        // A block with a break animation and no gold animation breaks the same way.
        enemy = Find("Enemy").GetComponent<Enemy>();
        enemy.GoldDragonBones = null;
        Ball(30);
        Run("contact Ball Enemy", "wait 1.1");
        Assert.True(enemy == null);
        Assert.Equal(2, SyGameMissonData.GetNum("消除方块"));
    }

    static void AssertApart(MapMgr map)
    {
        // The last EnemyNum IDs are the occupied boxes: each one needs an enemy, and none may have
        // an occupied box below it (id + 4) or to its right (id + 1), except in the last column,
        // where id % 4 is 3.
        HashSet<int> taken = new HashSet<int>(map.MapBoxIDs.Skip(28 - map.EnemyNum));
        foreach (int id in taken)
        {
            Assert.NotNull(map.transform.GetChild(id).GetComponentInChildren());
            Assert.DoesNotContain(id + 4, taken);
            if (id % 4 < 3) Assert.DoesNotContain(id + 1, taken);
        }
    }

    [Fact]
    public void ShotBallsLeaveTheQueueAndRecoveredOnesAreSortedBack()
    {
        Play();
        Ball first = Ball(1), second = Ball(2);
        // Shooting takes the first ball off the queue, and the recovered ball is placed after the
        // second ball rather than back at the front.
        first.idleTime = 5;
        second.idleTime = 1;
        BallMgr.ins.ShootBall("");
        Assert.Equal(new[] { second }, BallMgr.ins.waitBall);
        BallMgr.ins.RecoveryBall(first);
        Run("wait 0.1");
        Assert.Equal(new[] { second, first }, BallMgr.ins.waitBall);
    }
}

static class EnemyFind
{
    public static Enemy[] GetComponentsInChildren(this MapMgr map)
    {
        // Collects the enemy from each box that has one.
        return map.transform.Cast<Transform>().Select(b => b.GetComponentInChildren()).Where(e => e != null).ToArray();
    }

    public static Enemy GetComponentInChildren(this Transform box)
    {
        // Unity's bool test on the child's GameObject treats a destroyed child as empty, so a
        // broken enemy is not counted.
        return box.childCount == 0 || !box.GetChild(0).gameObject ? null : box.GetChild(0).GetComponent<Enemy>();
    }
}
