namespace AlteTro.Client.Core;

/// <summary>
/// Advances active effect, body, emote and death-fade animations based on
/// elapsed time.
///
/// Effect animations are removed once they pass their last frame. Body
/// overlays are cleared after their last step. Emote overlays cycle their
/// frames until their duration ends.
/// </summary>
public static class AnimationSystem
{
    /// <summary>
    /// A zero or negative delta does nothing, so time never runs backward. Effects and death fades
    /// are skipped when empty, but body and emote overlays always walk every visible entity.
    /// </summary>
    public static void Advance(GameState state, float deltaMs)
    {
        if (deltaMs <= 0f)
        {
            return;
        }

        if (state.ActiveAnimations.Count > 0)
        {
            AdvanceEffectAnimations(state, deltaMs);
        }

        AdvanceBodyOverlays(state, deltaMs);
        AdvanceEmoteOverlays(state, deltaMs);

        if (state.DyingEntities.Count > 0)
        {
            AdvanceDeathFades(state, deltaMs);
        }
    }

    /// <summary>
    /// Advance the death-fade timer for recently removed entities. Once the
    /// timer reaches the 400 ms fade duration, the entry is evicted.
    /// </summary>
    private static void AdvanceDeathFades(GameState state, float deltaMs)
    {
        // Capture keys first — we're about to mutate the collection, and
        // removing inside iteration breaks the enumerator.
        List<uint>? expired = null;
        foreach (var (serial, dying) in state.DyingEntities)
        {
            dying.ElapsedMs += deltaMs;
            // Elapsed time adds up across ticks, so the entry is evicted on the first tick that
            // reaches 400 ms in total.
            if (dying.ElapsedMs >= 400f)
            {
                (expired ??= []).Add(serial);
            }
        }
        // The list is only created once something expires, so a tick where nothing expires
        // allocates nothing.
        if (expired is null)
        {
            return;
        }
        foreach (uint serial in expired)
        {
            state.DyingEntities.Remove(serial);
        }
    }

    private static void AdvanceEffectAnimations(GameState state, float deltaMs)
    {
        // Walking backward lets RemoveAt(i) run without shifting entries that have not been
        // visited yet.
        for (int i = state.ActiveAnimations.Count - 1; i >= 0; i--)
        {
            EffectAnimation anim = state.ActiveAnimations[i];

            // No frames or no frame interval — skip the frame advance entirely.
            if (anim.FrameCount == 0 || anim.FrameIntervalMs <= 0)
            {
                continue;
            }

            anim.ElapsedMs += deltaMs;

            // A large delta can advance several frames, and the remainder carries over. For
            // example, with a 100 ms interval, 30 ms elapsed and a 250 ms delta, the total is 280
            // ms: two frames advance and 80 ms is left.
            while (anim.ElapsedMs >= anim.FrameIntervalMs)
            {
                anim.CurrentFrame++;
                anim.ElapsedMs -= anim.FrameIntervalMs;
            }

            // With FrameCount 4, the animation is removed on the tick CurrentFrame reaches 4, so
            // frame 3 is the last one drawn.
            if (anim.CurrentFrame >= anim.FrameCount)
            {
                state.ActiveAnimations.RemoveAt(i);
            }
        }
    }

    private static void AdvanceBodyOverlays(GameState state, float deltaMs)
    {
        foreach (VisibleEntity entity in state.VisibleEntities.Values)
        {
            AlteTro.Client.Core.Assets.BodyAnimationOverlay? overlay = entity.ActiveBodyAnimation;
            if (overlay is null || overlay.FrameCount == 0)
            {
                continue;
            }

            // A body-animation override supplies its own step cadence; otherwise
            // the overlay speed gives Speed*10 ms per step, with 150 ms as the fallback.
            float msPerStep;
            if (overlay.FrameIntervalMsOverride is { } fixedStep)
            {
                msPerStep = fixedStep;
            }
            else if (overlay.Speed > 0)
            {
                // For example, Speed 20 gives 200 ms per step.
                msPerStep = overlay.Speed * 10f;
            }
            else
            {
                msPerStep = 150f;
            }
            overlay.ElapsedMs += deltaMs;

            while (overlay.ElapsedMs >= msPerStep)
            {
                overlay.CurrentFrame++;
                overlay.ElapsedMs -= msPerStep;
            }

            // The end is tested against TotalSteps, not FrameCount.
            if (overlay.CurrentFrame >= overlay.TotalSteps)
            {
                entity.ActiveBodyAnimation = null;
            }
        }
    }

    private static void AdvanceEmoteOverlays(GameState state, float deltaMs)
    {
        foreach (VisibleEntity entity in state.VisibleEntities.Values)
        {
            AlteTro.Client.Core.Assets.EmoteOverlay? overlay = entity.ActiveEmote;
            if (overlay is null)
            {
                continue;
            }

            overlay.ElapsedMs += deltaMs;

            // The duration check runs before the frame update, so an expired emote is cleared
            // without setting a final frame.
            if (overlay.ElapsedMs >= overlay.DurationMs)
            {
                entity.ActiveEmote = null;
                continue;
            }

            // Emote overlays cycle their frames through the full duration.
            if (overlay.FrameCount > 1)
            {
                float frameDurationMs = overlay.DurationMs / overlay.FrameCount;
                // For example, DurationMs 1000 and FrameCount 4 give 250 ms per frame, and
                // ElapsedMs 600 gives step 2, so the frame is StartFrame + 2. The modulo keeps the
                // step within 0 to FrameCount - 1.
                int loopStep = (int)(overlay.ElapsedMs / frameDurationMs) % overlay.FrameCount;
                overlay.CurrentFrame = overlay.StartFrame + loopStep;
            }
        }
    }
}
