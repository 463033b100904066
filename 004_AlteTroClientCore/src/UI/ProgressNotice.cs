namespace AlteTro.Client.Core.UI;

public static class ProgressNotice
{
    /// <summary>
    /// THE FIXED SPLASH BANNER FOR FINISHING A QUEST. NEVER TAKEN FROM THE SERVER.
    /// </summary>
    public const string QuestBanner = "QUEST COMPLETE";

    /// <summary>
    /// THE FIXED SPLASH BANNER FOR EARNING AN ACHIEVEMENT. NEVER TAKEN FROM THE
    /// SERVER (same as <see cref="QuestBanner"/>).
    /// </summary>
    public const string AchievementBanner = "ACHIEVEMENT UNLOCKED";

    /// <summary>
    /// FORMAT ONE NOTICE. QUEST COMPLETE and ACHIEVEMENT UNLOCKED become an uncentred splash
    /// carrying the fixed banner and the notice body; every other notice is a centred line
    /// with its body and detail.
    /// </summary>
    public static ProgressNoticeView For(LiveHudNotice note)
    {
        // ONLY THESE TWO KINDS GET THE SPLASH LAYOUT; EVERY OTHER KIND FALLS THROUGH TO THE
        // CENTRED LINE BELOW.
        bool achievement = note.Kind == HudNoticeKind.AchievementUnlocked;

        if (achievement || note.Kind == HudNoticeKind.QuestComplete)
        {
            // THE FIXED BANNER TAKES THE BODY'S SLOT. THE NOTICE BODY MOVES INTO THE DETAIL SLOT,
            // AND THE NOTICE'S OWN DETAIL IS NOT SHOWN.
            return new ProgressNoticeView(
                note.Header,
                achievement ? AchievementBanner : QuestBanner,
                string.Empty,
                note.Body,
                Centred: false,
                Splash: true);
        }

        // NO BANNER HERE, SO THE SECOND SLOT IS EMPTY.
        return new ProgressNoticeView(
            note.Header, string.Empty, note.Body, note.Detail, Centred: true, Splash: false);
    }
}
