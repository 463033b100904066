/*
 * Tests for the client's planners: when to resume a dropped session, what step the logout loop
 * takes, why a spell cast is refused, what a combat rotation presses, and how following walks a
 * tile map. They run against GameState and MapData values built by the small helpers below, with
 * no connection involved. The rotation and follow tests thread the state each call returns into
 * the next call, as a caller must.
 */
using AlteTro.Client.Core;
using AlteTro.Client.Core.Actions;
using AlteTro.Client.Core.Assets;
using AlteTro.Networking.Protocol;

namespace AlteTro.Tests.ClientCore;

public class SessionPlannerTests
{
    /// <summary>
    /// A resume is tried only for a transient reason on a drop under 60 seconds old, with a resume
    /// token and a known endpoint. The reason match ignores case ("PING_TIMEOUT"). A version
    /// mismatch reports ClientOutdated, and a drop time in the future gives up.
    /// </summary>
    [Theory]
    [InlineData("eof", "tok", true, 10, ResumeDecision.Attempt)]
    [InlineData("PING_TIMEOUT", "tok", true, 59, ResumeDecision.Attempt)]
    [InlineData("incompatible_client_version", "tok", true, 1, ResumeDecision.ClientOutdated)]
    [InlineData("logout requested", "tok", true, 1, ResumeDecision.GiveUp)]
    [InlineData("eof", null, true, 1, ResumeDecision.GiveUp)]
    [InlineData("eof", "tok", false, 1, ResumeDecision.GiveUp)]
    [InlineData("read_error", "tok", true, 60, ResumeDecision.GiveUp)]
    [InlineData("read_error", "tok", true, -1, ResumeDecision.GiveUp)]
    public void Resume_is_attempted_only_for_a_recent_transient_drop(string reason, string? token, bool endpointKnown, int secondsAgo, ResumeDecision expected)
    {
        // A fixed clock keeps the drop-age arithmetic exact.
        var now = DateTimeOffset.UnixEpoch.AddHours(1);
        Assert.Equal(expected, ResumePlanner.Decide(reason, token, endpointKnown, now.AddSeconds(-secondsAgo), now));
    }

    /// <summary>
    /// An untried logout sends even 120 seconds in. A reconnect or settle in progress waits below
    /// 60 seconds and gives up at 60. With nothing pending the loop gives up at once.
    /// </summary>
    [Theory]
    [InlineData(true, false, false, 120, LogoutStep.Send)]
    [InlineData(false, true, false, 59, LogoutStep.Wait)]
    [InlineData(false, false, true, 1, LogoutStep.Wait)]
    [InlineData(false, true, false, 60, LogoutStep.GiveUp)]
    [InlineData(false, false, false, 1, LogoutStep.GiveUp)]
    public void Logout_loop_sends_once_waits_then_gives_up(bool untried, bool reconnecting, bool settling, int elapsedSeconds, LogoutStep expected)
        => Assert.Equal(expected, LogoutPlanner.Decide(untried, reconnecting, settling, TimeSpan.FromSeconds(elapsedSeconds)));

    /// <summary>
    /// Builds a logged-in state with 100 MP and one ChooseTarget spell in slot 5, whose lock,
    /// cooldown and cast lines can be set.
    /// </summary>
    private static GameState WithSpell(AbilityLock lockReason = AbilityLock.None, uint cooldownMs = 0, uint castLines = 0)
    {
        var state = new GameState { LoggedIn = true, CharacterId = 1, CurrentMp = 100 };
        state.Spells[5] = new AbilitySlot
        {
            AbilityId = 5, Name = "spark", Sprite = 1, Lock = lockReason, CooldownRemainingMs = cooldownMs,
            TargetType = SpellTargetType.ChooseTarget, CastLines = castLines,
        };
        return state;
    }

    /// <summary>
    /// The rows fix the order of the checks: login first, then an unknown id (6), then the target
    /// type, then the lock. In the Locked row the 500 ms cooldown is also set, so a lock must be
    /// reported ahead of a cooldown. A null required type skips the target check.
    /// </summary>
    [Theory]
    [InlineData(false, 5u, AbilityLock.None, 0u, null, SpellCastRefusal.NotLoggedIn)]
    [InlineData(true, 6u, AbilityLock.None, 0u, null, SpellCastRefusal.UnknownSpell)]
    [InlineData(true, 5u, AbilityLock.None, 0u, SpellTargetType.NoTarget, SpellCastRefusal.WrongTargetType)]
    [InlineData(true, 5u, AbilityLock.Level, 500u, null, SpellCastRefusal.Locked)]
    [InlineData(true, 5u, AbilityLock.None, 500u, null, SpellCastRefusal.OnCooldown)]
    [InlineData(true, 5u, AbilityLock.None, 0u, SpellTargetType.ChooseTarget, SpellCastRefusal.None)]
    public void Spell_cast_plan_reports_the_first_refusal(bool loggedIn, uint abilityId, AbilityLock lockReason, uint cooldownMs, SpellTargetType? required, SpellCastRefusal expected)
    {
        var state = WithSpell(lockReason, cooldownMs);
        state.LoggedIn = loggedIn;
        var plan = SpellCastPlanner.Plan(state, abilityId, required);
        Assert.Equal(expected, plan.Refusal);
        // Allowed must be true exactly when no refusal was found.
        Assert.Equal(expected == SpellCastRefusal.None, plan.Allowed);
    }

    [Fact]
    public void Combat_policy_begins_a_chant_then_resolves_it_when_the_lines_have_elapsed()
    {
        var state = WithSpell(castLines: 2);
        state.VisibleEntities[9] = new VisibleEntity { Serial = 9, Name = "rat" };
        // The rotation holds a single entry, spell 5 aimed at the enemy.
        var policy = new CombatPolicy(new RotationDefinition([new RotationEntry(5, IsSpell: true, Rank: 1, TargetSelector.Enemy)]));

        // The first decision assails and begins a two-line chant on target 9, and returns the
        // policy state that records the chant.
        var (next, presses) = policy.Decide(PolicyState.Initial, state, enemySerial: 9, nowMs: 1000);
        Assert.Equal(new Press[] { new AssailPress(), new BeginChantPress(5, 2, 9) }, presses);

        (_, presses) = policy.Decide(next, state, 9, 2500);
        Assert.DoesNotContain(presses, p => p is UseSpellPress or AssailPress);
        (_, presses) = policy.Decide(next, state, 9, 3000);
        Assert.Equal(new UseSpellPress(5, 9), presses[0]);
    }

    /// <summary>
    /// Walls are stored row-major at y times width plus x. The three tile layers share one array of
    /// zeros, and the last flag layer is all false.
    /// </summary>
    private static MapData Map(int width, int height, params (int X, int Y)[] walls)
    {
        var wall = new bool[width * height];
        foreach (var (x, y) in walls) wall[y * width + x] = true;
        var none = new ushort[width * height];
        return new MapData(width, height, none, none, none, wall, new bool[width * height]);
    }

    /// <summary>
    /// The target is an Aisling with serial 9 on map 3; the player's own position is left at its
    /// default.
    /// </summary>
    private static GameState Following(int targetX, int targetY, Direction facing = Direction.South)
    {
        var state = new GameState { CharacterId = 1, MapId = 3, Facing = facing };
        state.VisibleEntities[9] = new VisibleEntity { Serial = 9, Name = "friend", X = targetX, Y = targetY, Type = EntityType.Aisling };
        return state;
    }

    [Fact]
    public void Follow_walks_around_a_wall_and_reports_an_unreachable_target()
    {
        // Decide is expected to write the current map id, 3, into the ref argument.
        uint? mapId = null;
        // Wall at x=1 from y=0..1: the way to (2,0) goes down and round.
        var decision = FollowPlanner.Decide(Map(3, 3, (1, 0), (1, 1)), Following(2, 0), 9, assail: false, ref mapId);
        Assert.Equal((FollowActionKind.Walk, Direction.South), (decision.Kind, decision.Direction));
        Assert.Equal(3u, mapId);

        var map = Map(3, 3, (1, 0), (1, 1));
        // The path leaves out the start cell and ends on the goal. With column 1 blocked in rows 0
        // and 1 it goes down to row 2 and back up, six steps.
        var path = Pathfinding.FindPath(map, 0, 0, 2, 0, (x, y) => Pathfinding.WallBlocks(map, new GameState(), x, y));
        Assert.Equal(new[] { (0, 1), (0, 2), (1, 2), (2, 2), (2, 1), (2, 0) }, path);

        // A third wall at (1,2) closes column 1 from top to bottom, so no path exists.
        var walledOff = FollowPlanner.Decide(Map(3, 3, (1, 0), (1, 1), (1, 2)), Following(2, 0), 9, false, ref mapId);
        Assert.Equal(FollowActionKind.Unreachable, walledOff.Kind);
    }

    /// <summary>
    /// The target stands one tile east. Facing south gives a Turn to the east first; facing east
    /// allows the assail.
    /// </summary>
    [Theory]
    [InlineData(Direction.South, FollowActionKind.Turn)]
    [InlineData(Direction.East, FollowActionKind.Assail)]
    public void Follow_turns_toward_an_adjacent_target_before_assailing(Direction facing, FollowActionKind expected)
    {
        uint? mapId = null;
        var decision = FollowPlanner.Decide(Map(3, 3), Following(1, 0, facing), 9, assail: true, ref mapId);
        Assert.Equal((expected, Direction.East), (decision.Kind, decision.Direction));
    }
}
