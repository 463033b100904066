/*
 * Declares the client's small action outcome and state enums. None has explicit values, so each
 * member is numbered by declaration position from 0, and reordering changes those integers.
 */
namespace AlteTro.Client.Core.Actions;

/// <summary>Why a spell cast is refused locally; None allows it.</summary>
public enum SpellCastRefusal { None, NotLoggedIn, UnknownSpell, WrongTargetType, Locked, OnCooldown, MemberOwnedSpell }

public enum AutopilotKind { PathWalk, Follow }

public enum FollowActionKind { Stop, Unreachable, Hold, Turn, Assail, Walk }

public enum RosterDeathState { Alive, Dead, Skulled }

public enum ResumeOutcome { NoToken, Accepted, Rejected, Timeout }

public enum ResumeHandoffOutcome { TransportFailed, Rejected, Resumed }

public enum ResumeDecision { Attempt, ClientOutdated, GiveUp }

public enum RequestSnapshotOutcome { Accepted, Rejected, Timeout }
