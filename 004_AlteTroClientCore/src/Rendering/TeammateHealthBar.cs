namespace AlteTro.Client.Core.Rendering;

/// <param name="Serial">Entity serial</param>
/// <param name="CurrentHp">Current hp</param>
/// <param name="MaxHp">Max hp</param>
/// <param name="Barrier">current barrier value</param>
public readonly record struct TeammateHealthBar(uint Serial, uint CurrentHp, uint MaxHp, uint Barrier);
