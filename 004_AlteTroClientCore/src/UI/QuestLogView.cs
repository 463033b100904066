namespace AlteTro.Client.Core.UI;

public static class QuestLogView
{
    public static IReadOnlyList<QuestLogBand> Arrange(IEnumerable<QuestSnapshot>? quests)
    {
        // THE LIST IS BUILT ONCE BECAUSE EACH BAND FILTERS IT AGAIN. A NULL INPUT GIVES AN EMPTY
        // LOG.
        List<QuestSnapshot> all = quests?.ToList() ?? new List<QuestSnapshot>();

        List<QuestLogBand> bands =
        [
            new QuestLogBand(QuestBand.Active, Ordered(all, QuestBand.Active)),
            new QuestLogBand(QuestBand.Available, Ordered(all, QuestBand.Available)),
            new QuestLogBand(QuestBand.Repeatable, Ordered(all, QuestBand.Repeatable)),
            new QuestLogBand(QuestBand.Completed, Ordered(all, QuestBand.Completed)),
        ];

        // THE BAND ORDER IS FIXED AS ACTIVE, AVAILABLE, REPEATABLE, COMPLETED. EMPTY BANDS ARE
        // DROPPED, SO NO QUESTS GIVES NO BANDS.
        return [.. bands.Where(band => band.Quests.Count > 0)];
    }

    /// <summary>
    /// AN ACTIVE QUEST IS ALWAYS ACTIVE. A REPEATABLE QUEST THAT IS NOT STARTED OR IS
    /// COMPLETED BELONGS TO THE REPEATABLE BAND, WHATEVER ITS STATUS SAYS.
    /// </summary>
    public static QuestBand BandOf(QuestSnapshot quest)
    {
        // THIS TEST MUST COME BEFORE THE STATUS SWITCH. WITHOUT IT, A FINISHED REPEATABLE QUEST
        // WOULD LAND IN COMPLETED. AN ACTIVE REPEATABLE QUEST STILL PASSES THROUGH TO ACTIVE.
        if (quest.Repeatable
            && quest.Status is QuestEntryStatus.NotStarted or QuestEntryStatus.Completed)
        {
            return QuestBand.Repeatable;
        }

        // ANY STATUS OTHER THAN ACTIVE OR COMPLETED IS SHOWN AS AVAILABLE.
        return quest.Status switch
        {
            QuestEntryStatus.Active => QuestBand.Active,
            QuestEntryStatus.Completed => QuestBand.Completed,
            _ => QuestBand.Available,
        };
    }

    /// <summary>
    /// A COMPLETED QUEST IS DIMMED AND AN ACTIVE ONE NEVER; ANY OTHER IS DIMMED WHILE IT
    /// CARRIES AN AVAILABILITY TIME OR A REASON IT CANNOT BE STARTED.
    /// </summary>
    public static bool Dimmed(QuestSnapshot quest)
    {
        return BandOf(quest) switch
        {
            QuestBand.Active => false,
            QuestBand.Completed => true,
            _ => quest.AvailableAtUnixMs != 0 || !string.IsNullOrWhiteSpace(quest.Unavailable),
        };
    }

    /// <summary>
    /// THE REPEAT HINT RIDES ON EVERY REPEATABLE QUEST THAT IS NOT IN PROGRESS.
    /// </summary>
    public static bool ShowsRepeatHint(QuestSnapshot quest)
    {
        // THIS CHECKS THE STATUS, NOT THE BAND. A REPEATABLE QUEST WITH ANY NON-ACTIVE STATUS
        // SHOWS THE HINT, EVEN IF IT SITS IN THE AVAILABLE BAND.
        return quest.Repeatable && quest.Status != QuestEntryStatus.Active;
    }

    /// <summary>
    /// THE ACTIVE STEP'S RUNNING NUMBER WHEN THAT STEP COUNTS; EMPTY OTHERWISE.
    /// </summary>
    public static string TrailingFor(QuestSnapshot quest)
    {
        QuestStepSnapshot? step = quest.ActiveStep;

        // A PROGRESS OF 3 AGAINST A TARGET OF 10 GIVES "3 / 10". A NULL STEP GIVES AN EMPTY
        // STRING.
        return step is { Counting: true }
            ? $"{step.Progress} / {step.Target}"
            : string.Empty;
    }

    /// <summary>
    /// TRUE FOR A QUEST OF THE MAIN-STORY CATEGORY.
    /// </summary>
    public static bool IsMainStory(QuestSnapshot quest)
    {
        return quest.Category == QuestEntryCategory.Main;
    }

    /// <summary>
    /// REPEATABLE: STARTABLE FIRST, THEN BY AVAILABILITY TIME, THEN BY NAME. COMPLETED:
    /// NEWEST-FINISHED FIRST, THEN BY NAME. ACTIVE AND AVAILABLE: BY CATEGORY, THEN BY NAME.
    /// </summary>
    private static IReadOnlyList<QuestSnapshot> Ordered(List<QuestSnapshot> all, QuestBand band)
    {
        // EACH QUEST LANDS IN EXACTLY ONE BAND, BECAUSE BANDOF RETURNS ONE BAND PER QUEST.
        IEnumerable<QuestSnapshot> inBand = all.Where(quest => BandOf(quest) == band);

        return band switch
        {
            QuestBand.Repeatable => inBand
                .OrderBy(quest => string.IsNullOrWhiteSpace(quest.Unavailable) ? 0 : 1)
                .ThenBy(quest => quest.AvailableAtUnixMs)
                .ThenBy(quest => quest.Name, StringComparer.CurrentCultureIgnoreCase)
                .ToList(),
            QuestBand.Completed => inBand
                .OrderByDescending(quest => quest.LastEndedAtUnixMs)
                .ThenBy(quest => quest.Name, StringComparer.CurrentCultureIgnoreCase)
                .ToList(),
            _ => inBand
                .OrderBy(quest => CategoryRank(quest.Category))
                .ThenBy(quest => quest.Name, StringComparer.CurrentCultureIgnoreCase)
                .ToList(),
        };
    }

    /// <summary>
    /// MAIN COMES FIRST. UNKNOWN CATEGORIES SORT AFTER REPEATABLE.
    /// </summary>
    private static int CategoryRank(QuestEntryCategory category)
    {
        return category switch
        {
            QuestEntryCategory.Main => 0,
            QuestEntryCategory.Side => 1,
            QuestEntryCategory.Repeatable => 2,
            _ => 3,
        };
    }
}
