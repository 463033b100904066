namespace AlteTro.Client.Core;

/// <summary>Whether a Session's connection is still live.</summary>
public enum SessionState { Open, Closed }

/// <summary>Traffic-light rating of the measured round trip.</summary>
public enum ConnectionQualityLevel { Green, Yellow, Red }
