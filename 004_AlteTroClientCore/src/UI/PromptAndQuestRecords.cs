/*
 * Immutable records that carry prompt, progress-notice and quest data, each compared by value
 * through generated record equality.
 */
using System.Collections.Generic;

namespace AlteTro.Client.Core.UI
{
    public readonly record struct ProgressNoticeView(string Header, string Banner, string Done, string Bright, bool Centred, bool Splash);

    public sealed record QuantityPrompt(string Title, string Question, string Detail, string Note, uint Max, string ConfirmLabel);

    public sealed record QuestChecklistRow(QuestChecklistKind Kind, string Name, uint Sprite, int Required, int Held, bool Satisfied, bool Counted);

    /// <summary>
    /// Equality compares the Quests list by reference, so bands holding equal quests in different
    /// lists are unequal.
    /// </summary>
    public sealed record QuestLogBand(QuestBand Band, IReadOnlyList<QuestSnapshot> Quests);
}
