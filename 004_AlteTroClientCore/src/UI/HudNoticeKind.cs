/*
 * HUD notice kinds: help, quest completion, achievement unlock.
 */
namespace AlteTro.Client.Core.UI;

public enum HudNoticeKind
{
    Help,
    QuestComplete,
    AchievementUnlocked,
}
