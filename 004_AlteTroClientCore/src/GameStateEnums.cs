namespace AlteTro.Client.Core;

/// <summary>Attack/defense element; the reducer maps wire values 0..9 in this order.</summary>
public enum Element { None, Fire, Water, Wind, Earth, Light, Dark, Random, Neutral, Pure }

/// <summary>Client twin of the wire PanelKind panes the HUD shows.</summary>
public enum HudPanel { None, Skills, Spells, Favorites, FavoritesCtrl, FavoritesAlt }

/// <summary>Client twin of the wire PanelRefKind.</summary>
public enum HudRefKind { None, Skill, Spell, Item, Equipment, Emote }

public enum StatusIndicatorKind { Timer, Counter, Objective, Text }

/// <summary>Area lighting; the reducer casts the wire's lighting_mode number to it.</summary>
public enum AreaLightingMode { Default, Dark }

public enum AreaWeatherMode { Off, Stormy }

public enum QuestRewardKind { Unspecified, Item, Other, Gold, Experience, Health, Mana, Legend, Spell, Skill, Cost, OneTime, Stipend }

public enum QuestEntryStatus { Unspecified, NotStarted, Active, Completed }

public enum QuestEntryCategory { Unspecified, Main, Side, Repeatable }

public enum QuestStepState { Unspecified, Locked, Active, Done, Excluded }
