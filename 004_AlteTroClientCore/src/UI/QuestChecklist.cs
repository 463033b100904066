namespace AlteTro.Client.Core.UI;

public static class QuestChecklist
{
    public static IReadOnlyList<QuestChecklistRow> For(
        QuestStepSnapshot step, IEnumerable<InventorySlot> inventory)
    {
        ArgumentNullException.ThrowIfNull(step);

        // NOTHING DECLARED OR COUNTING — NO EXTRA LINE IS MANUFACTURED.
        if (step.State == QuestStepState.Excluded)
        {
            return Array.Empty<QuestChecklistRow>();
        }

        // A STEP WITH NO ITEMS THAT DOES NOT COUNT GETS NO ROWS.
        if (step.Items.Count == 0 && step.Counting is false)
        {
            return Array.Empty<QuestChecklistRow>();
        }

        bool active = step.State == QuestStepState.Active;
        bool done = step.State == QuestStepState.Done;

        // THE INVENTORY IS READ ONLY FOR AN ACTIVE STEP. ON ANY OTHER STEP, HELD PROGRESS STAYS 0.
        Dictionary<(HudRefKind Kind, uint Id), long>? held = active ? Held(inventory) : null;
        List<QuestChecklistRow> rows = new(step.Items.Count + 1);

        // TURN-INS FIRST, ITEMS THAT ARE ONLY TO BE HELD AFTER THEM.
        foreach (QuestObjectiveItemSnapshot item in
            step.Items.OrderByDescending(static item => item.Consumed))
        {
            // A QUANTITY OF 5 GIVES A TARGET OF 5.
            int target = (int)item.Quantity;
            int progress = held is null ? 0 : Count(held, item.Reference);

            // A DONE STEP SHOWS ITS PROGRESS AS FULL, WHATEVER IS HELD. A ROW COUNTS AS MET ONLY
            // ON A DONE STEP, OR ON AN ACTIVE STEP ONCE PROGRESS REACHES THE TARGET.
            rows.Add(new QuestChecklistRow(
                item.Consumed ? QuestChecklistKind.Turnin : QuestChecklistKind.Have,
                item.Name,
                item.Sprite,
                target,
                done ? target : progress,
                done || (active && progress >= target),
                active));
        }

        // RECORD PROGRESS — HELD NOTHING; THE NUMBER IS WHAT THE SERVER SAYS.
        if (step.Counting)
        {
            // ALWAYS THE LAST ROW, AFTER EVERY ITEM ROW.
            rows.Add(new QuestChecklistRow(
                QuestChecklistKind.Slay,
                step.Quarry,
                Sprite: 0,
                step.Target,
                done ? step.Target : step.Progress,
                done || (active && step.Progress >= step.Target),
                active));
        }

        return rows;
    }

    /// <summary>
    /// HELD AMOUNTS BY OBJECT — THE COUNTS OF EVERY SLOT CARRYING THE SAME OBJECT ARE
    /// ADDED UP.
    /// </summary>
    private static Dictionary<(HudRefKind Kind, uint Id), long> Held(IEnumerable<InventorySlot> inventory)
    {
        Dictionary<(HudRefKind Kind, uint Id), long> held = new();

        // A NULL INVENTORY COUNTS AS EMPTY, SO EVERY ITEM SHOWS 0 HELD.
        foreach (InventorySlot slot in inventory ?? Array.Empty<InventorySlot>())
        {
            PanelRefSnapshot? reference = slot.Reference;

            // A SLOT WITHOUT A REFERENCE CANNOT MATCH ANY ITEM, SO IT IS SKIPPED.
            if (reference is null)
            {
                continue;
            }

            (HudRefKind Kind, uint Id) key = (reference.Kind, reference.Id);
            // THE SUM IS A LONG. TWO SLOTS HOLDING 3 AND 5 OF THE SAME OBJECT GIVE 8.
            held[key] = held.GetValueOrDefault(key) + slot.Count;
        }

        return held;
    }

    /// <summary>
    /// THE HELD TOTAL SATURATED INTO AN INT, SO A HUGE TOTAL CANNOT OVERFLOW INTO A
    /// NEGATIVE NUMBER.
    /// </summary>
    private static int Count(Dictionary<(HudRefKind Kind, uint Id), long> held, PanelRefSnapshot? reference)
    {
        // AN ITEM WITHOUT A REFERENCE COUNTS AS 0 HELD. A HELD TOTAL OF 3,000,000,000 BECOMES
        // 2,147,483,647.
        return reference is null
            ? 0
            : (int)Math.Min(
                int.MaxValue, held.GetValueOrDefault((reference.Kind, reference.Id)));
    }
}
