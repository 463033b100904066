/*
 * Animates a health-style bar toward target fractions. Set records the targets, and each Advance
 * call moves Body and Rail exponentially toward them, while Trail lingers behind a falling Body.
 * Callers invoke Advance every frame and keep animating while it returns true.
 */
namespace AlteTro.Client.Core.Rendering;

public sealed class VitalBarMotion
{
    private const float FillRate = 14.0f;
    private const float TrailRate = 4.0f;
    private const float TrailHoldSeconds = 0.4f;
    private const float Epsilon = 0.002f;

    private float _targetBody;
    private float _targetRail;
    private float _hold;
    private bool _seeded;

    public float Body { get; private set; }
    public float Rail { get; private set; }
    public float Trail { get; private set; }
    public bool TrailVisible => Trail > Body + Epsilon;
    public bool Settled => _hold <= 0f && Body == _targetBody && Rail == _targetRail && !TrailVisible;

    public void Set(float body, float rail)
    {
        body = Math.Clamp(body, 0f, 1f);
        rail = Math.Clamp(rail, 0f, 1f);
        // The first Set after construction or Reset snaps all values to the target without
        // animating.
        if (!_seeded)
        {
            _seeded = true;
            Body = _targetBody = body;
            Rail = _targetRail = rail;
            Trail = body;
            return;
        }

        // Only a drop larger than Epsilon restarts the trail hold, so rises and tiny jitter do not
        // freeze the trail.
        if (body < _targetBody - Epsilon)
        {
            _hold = TrailHoldSeconds;
        }

        _targetBody = body;
        _targetRail = rail;
    }

    public void Reset()
    {
        _seeded = false;
        _hold = 0f;
    }

    public bool Advance(float seconds)
    {
        if (seconds <= 0f)
        {
            return !Settled;
        }

        Body = Approach(Body, _targetBody, FillRate, seconds);
        Rail = Approach(Rail, _targetRail, FillRate, seconds);
        if (_hold > 0f)
        {
            _hold = Math.Max(0f, _hold - seconds);
            Trail = Math.Max(Trail, Body);
        }
        else
        {
            Trail = Math.Max(Approach(Trail, Body, TrailRate, seconds), Body);
            if (Trail - Body < Epsilon)
            {
                Trail = Body;
            }
        }

        return !Settled;
    }

    private static float Approach(float current, float target, float rate, float seconds)
    {
        if (Math.Abs(target - current) < Epsilon)
        {
            return target;
        }

        // The smoothing does not depend on frame rate: with rate 14 and 0.1 s, 1 - e^-1.4 ≈ 0.75
        // of the gap is closed.
        float next = current + (target - current) * (1f - MathF.Exp(-rate * seconds));
        return Math.Abs(target - next) < Epsilon ? target : next;
    }
}
