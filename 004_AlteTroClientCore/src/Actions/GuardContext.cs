namespace AlteTro.Client.Core.Actions;

// The execution guard's inputs: the last press time and target, the current enemy, and now.
public readonly record struct GuardContext(
    long? LastPressMs,
    uint? LastPressTarget,
    uint  EnemySerial,
    long  NowMs);
