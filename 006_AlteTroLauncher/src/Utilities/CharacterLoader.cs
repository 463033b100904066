/*
 * Fetches the signed-in account's characters and achievement progress in one GraphQL query and
 * turns them into display items. The reply is deserialized into private envelope classes whose
 * JsonPropertyName attributes map the server's keys, including "aislings" for the character list.
 * Characters are kept only when they report a map position and convert successfully. Achievements
 * are flattened, have their timestamps parsed, and are sorted by display order. Any exception is
 * logged and swallowed, so the caller gets both collections back, possibly empty or partly filled.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Text.Json.Serialization;
using System.Threading.Tasks;
using AlteTro.Launcher.Models;
using AlteTro.Launcher.Observables;

namespace AlteTro.Launcher.Utilities
{
    public static class CharacterLoader
    {
        public static async Task<(ObservableCollection<CharacterItem> Characters, List<AchievementItem> Achievements)>
       LoadCharactersAndAchievementsAsync()
        {
            var characters = new ObservableCollection<CharacterItem>();
            var achievements = new List<AchievementItem>();

            try
            {
                var data = await GraphqlClient.QueryAsync<CharacterEnvelope>(characterQuery);
                if (data?.Data?.Self != null)
                {
                    if (data.Data.Self.Characters != null)
                    {
                        foreach (var model in data.Data.Self.Characters)
                        {
                            // A character without a location or position is skipped entirely, as
                            // is one for which CharacterItem.FromModel returns null.
                            if (model?.Location?.Position != null)
                            {
                                var ci = CharacterItem.FromModel(model);
                                if (ci != null) characters.Add(ci);
                            }
                        }
                    }

                    if (data.Data.Self.AchievementProgress != null)
                    {
                        foreach (var progress in data.Data.Self.AchievementProgress)
                        {
                            // CompletedAt stays null for a null or empty string (an unfinished
                            // achievement), while an empty LastUpdated becomes DateTime.MinValue.
                            // A timestamp that fails to parse throws and ends the whole load
                            // through the catch below.
                            var item = new AchievementItem
                            {
                                Id = progress.Achievement.Id,
                                Name = progress.Achievement.Name,
                                Description = progress.Achievement.Description,
                                DisplayOrder = progress.Achievement.DisplayOrder,
                                CurrentProgress = progress.CurrentProgress,
                                TotalProgress = progress.TotalProgress,
                                CompletedAt = !string.IsNullOrEmpty(progress.CompletedAt) ? DateTime.Parse(progress.CompletedAt) : null,
                                LastUpdated = !string.IsNullOrEmpty(progress.LastUpdated) ? DateTime.Parse(progress.LastUpdated) : DateTime.MinValue
                            };
                            achievements.Add(item);
                        }

                        // OrderBy is stable, so entries sharing a DisplayOrder keep the server's
                        // order. For example, orders 3, 1, 3 become 1, 3, 3, with the two 3s in
                        // arrival order. The sort is not reached if the loop throws.
                        achievements = achievements.OrderBy(a => a.DisplayOrder).ToList();
                    }
                }
            }
            catch (Exception ex)
            {
                // Because the exception is swallowed, items added before the failure are still
                // returned. An empty result therefore does not by itself mean the account has no
                // characters.
                App.Logger.Log("Error loading characters and achievements: " + ex.Message, AlteTro.Launcher.Services.LogLevel.Error);
            }

            return (characters, achievements);
        }

        /// <summary>
        /// Private reply shape for characterQuery. The nullable levels let a missing data or self
        /// object deserialize to null, which the checks above test for.
        /// </summary>
        private class CharacterEnvelope
        {
            [JsonPropertyName("data")]
            public DataEnvelope? Data { get; set; }

            public class DataEnvelope
            {
                [JsonPropertyName("self")]
                public SelfEnvelope? Self { get; set; }

                public class SelfEnvelope
                {
                    [JsonPropertyName("aislings")]
                    public List<Character>? Characters { get; set; }

                    [JsonPropertyName("achievementProgress")]
                    public List<AchievementProgressData>? AchievementProgress { get; set; }
                }
            }
        }

        private class AchievementData
        {
            [JsonPropertyName("id")]
            public int Id { get; set; }

            [JsonPropertyName("name")]
            public required string Name { get; set; }

            [JsonPropertyName("description")]
            public string? Description { get; set; }

            [JsonPropertyName("displayOrder")]
            public int DisplayOrder { get; set; }
        }

        private class AchievementProgressData
        {
            [JsonPropertyName("achievement")]
            public required AchievementData Achievement { get; set; }

            [JsonPropertyName("currentProgress")]
            public int CurrentProgress { get; set; }

            [JsonPropertyName("totalProgress")]
            public int TotalProgress { get; set; }

            [JsonPropertyName("completedAt")]
            public string? CompletedAt { get; set; }

            [JsonPropertyName("lastUpdated")]
            public required string LastUpdated { get; set; }
        }

        /// <summary>
        /// The selection must stay in step with the envelope classes and the character model. A
        /// field dropped from the query deserializes to its default instead of failing, so omitting
        /// position here would cause every character to be skipped.
        /// </summary>
        private const string characterQuery = @"
        query GetCharacterList {
            self {
                aislings {
                    name
                    class
                    level
                    location {
                        name
                        position {
                            x
                            y
                        }
                    }
                }
                achievementProgress {
                    achievement {
                        id
                        name
                        description
                        displayOrder
                    }
                    currentProgress
                    totalProgress
                    completedAt
                    lastUpdated
                }
            }
        }";
    }
}
